/*
 * Restores a widget to the transform, color and alpha it had at Awake and restarts its NGUI tweens
 * each time the object is enabled, so the animation plays from the start on every show. On disable
 * it restores the same start state and rewinds and stops the tweens, so a half-finished animation
 * does not leave the object mid-pose. Only tween components on this same GameObject are collected,
 * and only once, in Awake.
 */
using UnityEngine;

public class ResetTween : MonoBehaviour {

	Vector3 mInitPosition;
	Vector3 mInitScale;
	Quaternion mInitRotation;
	
	UISprite mSprite;
	UIWidget mWidget;
	Color mInitColor;
	float mInitAlpha;
	
	TweenAlpha[] mTa;
	TweenPosition[] mTp;
	TweenColor[] mTc;
	TweenScale[] mTs;
	
	// Use this for initialization
	void Awake () 
	{
		mInitPosition = transform.localPosition;
		mInitScale = transform.localScale;
		mInitRotation = transform.localRotation;
		
		
		mSprite = transform.GetComponent<UISprite>();
		mWidget = transform.GetComponent<UIWidget>();
		// UISprite is checked first, and because a sprite is itself an NGUI widget, the UIWidget
		// branch applies only to other widget kinds. If the object has neither, color and alpha
		// are never saved or restored.
		if(mSprite != null)
		{
			mInitColor = mSprite.color;
			mInitAlpha = mSprite.alpha;
		}
		else if(mWidget != null)
		{
			mInitColor = mWidget.color;
			mInitAlpha = mWidget.alpha;
		}
		
		mTa = transform.GetComponents<TweenAlpha>();
		mTp = transform.GetComponents<TweenPosition>();
		mTc = transform.GetComponents<TweenColor>();
		mTs = transform.GetComponents<TweenScale>();
	}
	void OnEnable()
	{
		ResetTransform();

		if(mTa!=null)
		{
			for(int i=0; i < mTa.Length; i++)
			{
				mTa[i].ResetToBeginning();
				mTa[i].enabled = true;
			}
		}
		
		if(mTp!=null)
		{
			for(int i=0; i < mTp.Length; i++)
			{
				mTp[i].ResetToBeginning();
				mTp[i].enabled = true;
			}
		}
		
		if(mTc!=null)
		{
			for(int i=0; i < mTc.Length; i++)
			{
				mTc[i].ResetToBeginning();
				mTc[i].enabled = true;
			}
		}

		if(mTs!=null)
		{
			for(int i=0; i < mTs.Length; i++)
			{
				mTs[i].ResetToBeginning();
				mTs[i].enabled = true;
			}
		}
	}

	void ResetTransform()
	{
		transform.localPosition = mInitPosition;
		transform.localScale = mInitScale;
		transform.localRotation = mInitRotation;
		
		if(mSprite != null)
		{
			mSprite.color = mInitColor;
			mSprite.alpha = mInitAlpha;
		}
		else if(mWidget != null)
		{
			mWidget.color = mInitColor;
			mWidget.alpha = mInitAlpha;
		}
	}

	void OnDisable()
	{
		ResetTransform();
		
		if(mTa!=null)
		{
			for(int i=0; i < mTa.Length; i++)
			{
				mTa[i].ResetToBeginning();
				mTa[i].enabled = false;
			}
		}

		if(mTp!=null)
		{
			for(int i=0; i < mTp.Length; i++)
			{
				mTp[i].ResetToBeginning();
				mTp[i].enabled = false;
			}
		}

		if(mTc!=null)
		{
			for(int i=0; i < mTc.Length; i++)
			{
				mTc[i].ResetToBeginning();
				mTc[i].enabled = false;
			}
		}

		if(mTs!=null)
		{
			for(int i=0; i < mTs.Length; i++)
			{
				mTs[i].ResetToBeginning();
				mTs[i].enabled = false;
			}
		}
	}
}
