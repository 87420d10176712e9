/*
 * Popup base that opens and closes with a short vertical scale tween and handles the back key.
 * Opening activates the object at once. Closing plays the tween from full height down, and the
 * object is hidden only when OnFinishScale runs after that closing tween.
 */
using UnityEngine;

public class UI_PoupupBase : MonoBehaviour {

	private bool bIsOpenAni = false;
	private bool m_bPlayingTween = false;

	public bool m_bMaskBackKey = false;

	public TweenScale tweenOpen = null;


	public void OpenPopup()
	{
		PlayOpenTween (true);
		gameObject.SetActive (true);
	}

	public void ClosePopup()
	{
		gameObject.SetActive (false);
	}

	public void PlayOpenTween(bool bIsOpen)
	{
		m_bPlayingTween = true;

		tweenOpen.duration = 0.15f;

		if ( bIsOpen )
		{
			tweenOpen.from = new Vector3(1f , 0.1f, 1f);
			tweenOpen.to = new Vector3(1f , 1f, 1f);
		}
		else
		{
			tweenOpen.from = new Vector3(1f , 1f, 1f);
			tweenOpen.to = new Vector3(1f , 0.1f, 1f);
		}

		bIsOpenAni = bIsOpen;

		tweenOpen.ResetToBeginning ();
		tweenOpen.enabled = true;
	}

	public void OnFinishScale()
	{
		if ( !bIsOpenAni )
		{
			m_bMaskBackKey = false;
			ClosePopup();
		}

		m_bPlayingTween = false;
	}

	/// <summary>
	/// Returns true while the popup is active, consuming the back key; a press during a running
	/// tween starts nothing new.
	/// </summary>
	public bool CheckBackKey()
	{
		if ( gameObject.activeSelf == true )
		{
			// A masked popup swallows the key without starting the close tween.
			if ( m_bMaskBackKey == true )
				return true;

			if ( m_bPlayingTween != true )
				PlayOpenTween(false);

			return true;	
		}

		return false;
	}
}
