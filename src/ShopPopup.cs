/*
 * Shop popup that lists four in-app products with prices from IAPManager and forwards purchase and
 * restore clicks to GameManager. On open it fills the price labels and, for the unlimited-hint and
 * ad-free items, shows a mask in place of the button when DataManager says the user already owns
 * them. SetUnlimitBtn and SetAdFreeBtn are public, so that state can be refreshed while the popup
 * is open. Opening and closing share one TweenScale, and OnFinishScale hides the popup after the
 * closing run.
 */
using UnityEngine;
public class ShopPopup : MonoBehaviour {


	public UILabel[] labPrices;
	
	public GameObject goUnlimitBtn;
	public GameObject goUnlimitMask;
	public GameObject goAdFreeBtn;
	public GameObject goAdFreeMask;
	public GameObject goRestoreBtn;

	private string[] mPrice = {"$ 0.99", "$ 1.99", "$ 4.99", "$ 1.99"};

	private bool bIsOpenAni;
	private bool m_bPlayingTween;
	public TweenScale tweenOpen; // 팝업open 시 애니메이션 

	public void OpenPopup()
    {
		SetInfo();

		PlayOpenTween(true);
		
		gameObject.SetActive(true);
    }
	private void PlayOpenTween(bool bIsOpen)
	{	
		m_bPlayingTween = true;

		tweenOpen.duration = 0.15f;
		if(bIsOpen)
		{
			tweenOpen.from = new Vector3(1.0f, 0.1f, 1.0f);
			tweenOpen.to = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else
		{
			tweenOpen.from = new Vector3(1.0f, 1.0f, 1.0f);
			tweenOpen.to = new Vector3(1.0f, 0.1f, 1.0f);
		}

		bIsOpenAni = bIsOpen;
		tweenOpen.ResetToBeginning();
		tweenOpen.enabled = true;		
	}

	private void SetInfo()
	{
		// labPrices is read at indexes 0 to 3, so it needs at least four labels, in the order: 5
		// hints, 15 hints, unlimited hints, no ads.
		labPrices[0].text = IAPManager.Instance.GetPrice(IAPManager.PID_KIND.PID_hint_5);
		labPrices[1].text = IAPManager.Instance.GetPrice(IAPManager.PID_KIND.PID_hint_15);
		labPrices[2].text = IAPManager.Instance.GetPrice(IAPManager.PID_KIND.PID_hint_Unlimit);
		labPrices[3].text = IAPManager.Instance.GetPrice(IAPManager.PID_KIND.PID_no_ads);
	
		goRestoreBtn.SetActive(false);

		SetUnlimitBtn();
		SetAdFreeBtn();
	}

	public void SetUnlimitBtn()
	{
		bool bUnlimit = DataManager.Instance.userInfoData.bUnLimitHint;
		// The button and its mask are always set to opposite states, so exactly one of them shows.
		goUnlimitBtn.SetActive(!bUnlimit);
		goUnlimitMask.SetActive(bUnlimit);
	}

	public void SetAdFreeBtn()
	{
		bool bAdFree = DataManager.Instance.userInfoData.bAdFree;
		goAdFreeBtn.SetActive(!bAdFree);
		goAdFreeMask.SetActive(bAdFree);
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	public void OnClickBtn(GameObject go)
    {
        switch(go.name)
        {
			case "4_Close_Btn":
				PlayOpenTween(false);
				break;
		
			case "5_Hint_1_Btn":
				break;
        	
			case "5_Hint_5_Btn":
				GameManager.Instance.BuyItem(IAPManager.PID_KIND.PID_hint_5);
				break;
        	
			case "5_Hint_15_Btn":
				GameManager.Instance.BuyItem(IAPManager.PID_KIND.PID_hint_15);
				break;

			case "5_Hint_unlimit_Btn":
				GameManager.Instance.BuyItem(IAPManager.PID_KIND.PID_hint_Unlimit);
				break;
			case "5_ad_free_Btn":
				GameManager.Instance.BuyItem(IAPManager.PID_KIND.PID_no_ads);
				break;
			case "4_Restore_Btn":
				GameManager.Instance.RestorePurchase();
				break;
        }
	
    }
	
	public void OnFinishScale()
	{
		if(!bIsOpenAni)
			ClosePopup();

		m_bPlayingTween = false;
	}
	/// <summary>
	/// The back key is consumed whenever the popup is active, but a close starts only when no tween
	/// is running.
	/// </summary>
	public bool CheckBackKey()
    {
        if (gameObject.activeSelf)
        {
			if(!m_bPlayingTween)
				PlayOpenTween(false);
            return true;
        }

        return false;
    }
}
