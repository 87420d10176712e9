/*
 * Routes pause-menu button clicks by GameObject name to GameManager actions: restart, difficulty
 * change, return to title, settings, help and resume.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public GameObject goWaitAD;
	public UILabel labWaitTime;
	private long m_lWaitTime;
	private bool m_bTimerOn;
	private string m_strTimeBase;

	#region Back Button

	public void OnclickBtn(GameObject go)
	{
		// Names that match no case are ignored.
		switch(go.name)
		{
		case "4_Retry_Btn" : // 재시도
			GameManager.Instance.NewGame();
			break;
		case "4_Difficult_Btn" : // 난이도 변경
			GameManager.Instance.OpenDifficultyPopup();
			break;
		case "4_Exit_Btn" : // Title로 이동
			GameManager.Instance.BackToTitle();
			break;
		case "3_Setting_Btn" : // 환경셜정
			GameManager.Instance.OpenSettingPopup();
			break;
		case "3_Help_Btn" : //도움말
			GameManager.Instance.OpenHelpPopup(false);
			break;
		case "4_Play_Btn" :
			GameManager.Instance.ResumeGame();
			break;
		}
	}
	#endregion
}
