/*
 * One entry in the character selection list: it shows a lock and the required points when the
 * user's total is below the threshold for its index, otherwise the unlocked art and a selected
 * marker. Clicking an unselected entry asks the current CharPopup to switch to it.
 */
using UnityEngine;

public class CharItem : MonoBehaviour {

	public GameObject goUnLockGrp;
	public GameObject goSelected;
	
	public GameObject goLockGrp;
	public UILabel labOpenPoint;

	public CharAniManager charAni;

	public int m_iIndex = 0;
	
	public void SetInfo()
	{
		int score = DataManager.Instance.mOpenCharScore[m_iIndex];
		int myPoint = DataManager.Instance.userInfoData.totalPoint;

		if (myPoint >= score)
		{
			goLockGrp.SetActive(false);
			goUnLockGrp.SetActive(true);
			goSelected.SetActive(DataManager.Instance.userInfoData.selecteChar == m_iIndex);
		}
		else
		{
			goLockGrp.SetActive(true);
			goUnLockGrp.SetActive(false);
			labOpenPoint.text = score.ToString();
		}
	}

	public void SelectChar(bool bSelected)
	{
		// Locked entries ignore selection changes; selecting plays Happy and deselecting plays
		// Bad.
		if (goUnLockGrp.activeSelf)
		{
			goSelected.SetActive(bSelected);

			if (bSelected)
			{
				charAni.PlayAni(CharAniManager.CHAR_ANI_KIND.Happy);
			}
			else
			{
				charAni.PlayAni(CharAniManager.CHAR_ANI_KIND.Bad);
			}
		}
	}

	/// 체인지버튼을 눌렀으때
	public void OnClickSelect()
	{
		if (goSelected.activeSelf == false)
		{
			if (CharPopup.instance != null)
			{
				CharPopup.instance.ChangeChar(m_iIndex);
			}
		}
	}
}
