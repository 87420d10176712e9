/*
 * Settings popup that shows and toggles the sound and notification switches and cycles the UI
 * language. Each toggle immediately saves the new value into DataManager's setting data.
 * Notification changes are also passed to AppAnalytics, and turning sound on plays a click.
 * Opening and closing scale vertically through one TweenScale, and OnFinishScale hides the popup
 * after the closing run.
 */
using UnityEngine;

public class SettingPopup : MonoBehaviour {

	public GameObject goSoundOffBtn;
	public GameObject goNotiOffBtn;
	public UISprite sprLangFlag;

	private bool bIsOpenAni;
	private bool m_bPlayingTween;
	public TweenScale tweenOpen; // 팝업open 시 애니메이션 
	private bool m_bSoundOn;
	private bool m_bNotiOn;

	public void OpenPopup()
    {
		SetInfo();

		PlayOpenTween(true);
		
		gameObject.SetActive(true);
    }
	private void PlayOpenTween(bool bIsOpen)
	{	
		m_bPlayingTween = true;

		// Both directions last 0.15 seconds and scale Y between 0.1 and 1.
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

	private void ChangeSound(bool bOn)
	{
		m_bSoundOn = bOn;
		goSoundOffBtn.SetActive(!m_bSoundOn);

		DataManager.Instance.settingData.bSoundOn = m_bSoundOn;
		DataManager.Instance.SaveSettingData();

		if(m_bSoundOn)
			SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Select);
	}

	private void ChangeNoti(bool bOn)
	{
		m_bNotiOn = bOn;
		goNotiOffBtn.SetActive(!m_bNotiOn);

		DataManager.Instance.settingData.bNotificationOn = m_bNotiOn;
		DataManager.Instance.SaveSettingData();

		AppAnalytics.Instance.SetPushEnable(DataManager.Instance.settingData.bNotificationOn );
	}


	private void SetInfo()
	{
		m_bSoundOn = DataManager.Instance.settingData.bSoundOn;
		m_bNotiOn = DataManager.Instance.settingData.bNotificationOn;
		
		goSoundOffBtn.SetActive(!m_bSoundOn);
		goNotiOffBtn.SetActive(!m_bNotiOn);

		SetLangFlag();

	}

	private void SetLangFlag()
	{
		string key = FunnyLocalize.GetLangKey();
		sprLangFlag.spriteName = key;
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
			// Clicking the On button turns the setting off and clicking the Off button turns it
			// on; the Off button is active only while the setting is off.
			case "5_SoundOn_Btn":
				ChangeSound(false);
				break;
			case "7_SoundOff_Btn":
				ChangeSound(true);
				break;
			case "5_NotiOn_Btn":
				ChangeNoti(false);
				break;
			case "7_NotiOff_Btn":
				ChangeNoti(true);
				break;

			case "10_Lang_Btn" :
				// After the language changes, the flag sprite is renamed to the new language key
				// and local notifications are registered again.
				FunnyLocalize.NextLanguage();
				SetLangFlag();
				AppAnalytics.Instance.RegistLocalNotification();
				break;
        }
	
    }
	
	public void OnFinishScale()
	{
		if(!bIsOpenAni)
			ClosePopup();

		m_bPlayingTween = false;
	}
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
