/*
 * Popup for choosing a character: it fills every CharItem from saved user data, opens and closes
 * with a vertical scale tween, and saves a new choice before updating the two affected items and
 * the game. The static instance, set in Awake, lets CharItem reach it.
 */
using UnityEngine;

public class CharPopup : MonoBehaviour {

	public UILabel labPoint;
	public CharItem[] charItems;

	public static CharPopup instance;

	/// <summary>
	/// Tells OnFinishScale whether the finished tween was opening or closing; m_bPlayingTween stays
	/// set while any tween runs.
	/// </summary>
	bool bIsOpenAni = false;

	// 연속 누름 방지
	bool m_bPlayingTween = false;

	public TweenScale tweenOpen;

	void Awake()
	{
		instance = this;
	}

	public void OpenPopup()
	{
		this.SetInfo();
		this.PlayOpenTween(true);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Scales y between 0.1 and 1 over 0.15 s; a closing tween hides the object only when
	/// OnFinishScale sees bIsOpenAni false.
	/// </summary>
	private void PlayOpenTween(bool bIsOpen)
	{
		m_bPlayingTween = true;

		tweenOpen.duration = 0.15f;
		if (bIsOpen)
		{
			tweenOpen.from = new Vector3(1f, 0.1f, 1f);
			tweenOpen.to = new Vector3(1f, 1f, 1f);
		}
		else
		{
			tweenOpen.from = new Vector3(1f, 1f, 1f);
			tweenOpen.to = new Vector3(1f, 0.1f, 1f);
		}
			
		bIsOpenAni = bIsOpen;
		tweenOpen.ResetToBeginning();
		tweenOpen.enabled = true;
	}


	/// <summary>
	/// 정보 갱신
	/// </summary>
	public void SetInfo()
	{
		this.labPoint.text = DataManager.Instance.userInfoData.totalPoint.ToString();

		for (int i = 0; i < charItems.Length; i++)
		{
			charItems[i].SetInfo();
		}
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Saves before updating visuals; the previous choice must be a valid charItems index.
	/// </summary>
	public void ChangeChar(int index)
	{
		int beforeChar = DataManager.Instance.userInfoData.selecteChar;
		DataManager.Instance.userInfoData.selecteChar = index;
		DataManager.Instance.SaveUserInfo();

		this.charItems[beforeChar].SelectChar(false);
		this.charItems[index].SelectChar(true);

		GameManager.Instance.ChangeChar();
	}

	/// 버튼 이벤트
	public void OnClickBtn(GameObject go)
	{
		switch (go.name)
		{
			// 닫기 버튼
			case "4_Close_Btn":
				PlayOpenTween(false);
				break;

		}
	}

	/// ScaleTween Delegate
	public void OnFinishScale()
	{
		if (bIsOpenAni == false)
		{
			ClosePopup();
		}

		m_bPlayingTween = false;
	}

	/// <summary>
	/// Returns true when the popup is open and so handles the back key, starting the close tween
	/// unless a tween is already running.
	/// </summary>
	public bool CheckBackKey()
	{
		if (gameObject.activeSelf)
		{
			if (m_bPlayingTween == false)
			{
				PlayOpenTween(false);
			}
			return true;
		}
		return false;
	}
		
}
