/*
 * Shows a modal message box whose visible button group and title mark depend on a
 * PopupManager.ButtonType, then reports the user's choice to PopupManager after a closing scale
 * tween ends. Opening and closing share one TweenScale, and its finish callback OnFinishScale uses
 * bIsOpenAni to tell which direction just played, hiding the popup only after a close. Clicks and
 * the back key first record the answer (a yes/no flag, or a kind number for the select-game
 * layout) and then start the close tween. The answer is therefore delivered by ClosePopup when the
 * animation finishes, not on the click itself.
 */
using UnityEngine;

public class CommonPopup : MonoBehaviour {

	public GameObject goBtn_OK;
	public GameObject goBtn_Cancel;
	public GameObject goBtn_Yes_No;
	public GameObject goBtn_OK_Cancel;
	public GameObject goBtn_SelectGame;

	public UILabel labTitle;
	public UILabel labMessage;

	/// <summary>
	/// True while the open or close tween runs, during which CheckBackKey still consumes the back
	/// key but does not start a second close.
	/// </summary>
	private bool bPlayingAni;
	private bool bIsOpenAni;
	public TweenScale tweenOpen; // 팝업open 시 애니메이션 

	private PopupManager.ButtonType mButtonType;

	private bool m_bClickedYes;
	private bool m_bSelectPopup;
	private int m_iClickBtnKind; // 0:닫기, 1:리셋, 2:새로시작,

	public void OpenPopup()
	{
		bPlayingAni = false;

		gameObject.SetActive(true);

		PlayOpenAni(true);
	}

	void PlayOpenAni(bool bOpen)
	{
		bIsOpenAni = bOpen;
		bPlayingAni = true;
	
		if(bOpen)
		{
			// Opening grows the popup vertically from a near-flat Y scale of 0.01 to full size
			// over 0.2 seconds, and closing flattens it to 0 over 0.15 seconds.
			tweenOpen.from = new Vector3(1.0f, 0.01f, 1.0f);
			tweenOpen.to = Vector3.one;
			tweenOpen.duration = 0.2f;
		}
		else
		{
			tweenOpen.from = Vector3.one;
			tweenOpen.to = new Vector3(1.0f, 0.0f, 1.0f);
			tweenOpen.duration = 0.15f;
		}
		// Rewinds the reused tween so it starts from the newly set from value.
		tweenOpen.ResetToBeginning();
		tweenOpen.enabled = true;

	}

	public void OpenPopup(string msg, PopupManager.ButtonType btnType)
    {
		// All five groups are hidden first so only the one matching btnType shows; NONE and TIMER
		// match no branch, leaving no buttons and the previous title text.
		goBtn_OK.SetActive(false);
		goBtn_Cancel.SetActive(false);
		goBtn_Yes_No.SetActive(false);
		goBtn_OK_Cancel.SetActive(false);
		goBtn_SelectGame.SetActive(false);

		mButtonType = btnType;

		if(btnType == PopupManager.ButtonType.OK)
		{
			goBtn_OK.SetActive(true);
			labTitle.text = "!";
		}
		else if(btnType == PopupManager.ButtonType.CANCEL)
		{
			goBtn_Cancel.SetActive(true);
			labTitle.text = "!";
		}
		else if(btnType == PopupManager.ButtonType.YESNO)
		{
			goBtn_Yes_No.SetActive(true);
			labTitle.text = "?";
		}
		else if(btnType == PopupManager.ButtonType.OKCANCEL)
		{
			goBtn_OK_Cancel.SetActive(true);
			labTitle.text = "?";
		}
		else if(btnType == PopupManager.ButtonType.SELECTGAME)
		{
			goBtn_SelectGame.SetActive(true);
			labTitle.text = "?";
		}

		labMessage.text = msg;

        OpenPopup();
    }

    public void ClosePopup()
    {
		gameObject.SetActive(false);

		// The select-game layout reports its button kind, and every other layout reports the
		// yes/no flag, each through the matching HandlePopup overload.
		if(mButtonType == PopupManager.ButtonType.SELECTGAME)
		{
			PopupManager.Instance.HandlePopup(m_iClickBtnKind);
		}
		else
		{
			PopupManager.Instance.HandlePopup(m_bClickedYes);
		}
    }
	public void ClickButton(bool bYes)
	{
		m_bClickedYes = bYes;
		// Resetting the kind to 0 means a close from the select-game layout reports 0 unless Reset
		// or New was pressed.
		m_iClickBtnKind = 0;

		PlayOpenAni(false);
	}

	private void ClickSelectButton(int kind)
	{
		m_iClickBtnKind = kind;
		m_bClickedYes = true;

		PlayOpenAni(false);
	}
	
	public void OnClickBtn(GameObject go)
	{
		switch(go.name)
		{
			case "4_Close_Btn" :
				ClickButton(false);
				break;

			case "5_Btn_Ok" :
				ClickButton(true);
				break;

			case "5_Btn_Cancel" :
				ClickButton(false);
				break;

			case "5_Btn_Yes" :
				ClickButton(true);
				break;

			case "5_Btn_No" :
				ClickButton(false);
				break;

			case "5_Btn_Reset" :
				ClickSelectButton(1);
				break;

			case "5_Btn_New" :
				ClickSelectButton(2);
				break;
		}
	}


	public void OnFinishScale() // 애니메이션 끝난후 Close
	{
		if(!bIsOpenAni)
			ClosePopup();
		
		bPlayingAni = false;
	}

	public bool CheckBackKey()
    {
        if (gameObject.activeSelf)
        {
			if(!bPlayingAni)
				ClickButton(false);

            return true;
        }

        return false;
    }
}
