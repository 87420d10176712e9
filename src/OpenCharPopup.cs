/*
 * Shows a celebration popup for one character: only the goCharacters entry at the given index is
 * shown and plays its Cong animation, and all others are hidden. It scales open and closed through
 * one TweenScale and hides itself in OnFinishScale only after the closing run. Every open or close
 * plays the Growup sound.
 */
using UnityEngine;

public class OpenCharPopup : MonoBehaviour {

	public GameObject[] goCharacters;

	private bool bPlayingAni;
	private bool bIsOpenAni;
	public TweenScale tweenOpen; // 팝업open 시 애니메이션 

	public void OpenPopup(int openCharIndex)
    {
		// An index outside the array leaves every character hidden.
		for(int i=0; i< goCharacters.Length; i++)
		{
			if(i == openCharIndex)
			{
				goCharacters[i].SetActive(true);
				goCharacters[i].GetComponent<CharAniManager>().PlayAni(CharAniManager.CHAR_ANI_KIND.Cong);	
			}
			else
			{
				goCharacters[i].SetActive(false);
			}
		}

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
		tweenOpen.ResetToBeginning();
		tweenOpen.enabled = true;

		SoundManager.Instance.PlayEffect(SoundManager.Sound_ID.Growup);

	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	public void OnClickOK()
    {
        PlayOpenAni(false);
    }
	public void OnClickBtn(GameObject go)
	{
		switch(go.name)
		{
			case "4_Close_Btn" :
			case "5_Btn_Ok":
				PlayOpenAni(false);
				break;
		}
	}

    public void OnFinishScale()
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
				PlayOpenAni(false);
            return true;
        }

        return false;
    }
}
