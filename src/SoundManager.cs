/*
 * Persistent singleton that plays effects through a single AudioSource from a clip array indexed
 * by Sound_ID, so starting a new effect cuts off the one already playing.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
	public enum Sound_ID
	{
		Lobby = 0,
		Start,
		Buy,
		Select,
		Correct,
		Incorrect,
		Undo,
		Erase,
		Note,
		Hint1,
		Hint2,
		Allcorrect,
		Result,
		Growup,
	};
	
	private AudioSource audio;
	
	public AudioClip[] mClip;
	
	private bool m_bSoundOn;
	// Use this for initialization
	void Awake ()
	{
		SetAudio();

		DontDestroyOnLoad(this.gameObject);
	}
	
	void SetAudio()
	{
		if(audio == null)
		{
			audio = GetComponent<AudioSource>();
			audio.volume = 1.0f;
		}
	}
	
	public void SetSoundOnOff(bool bSoundOn)
	{
		m_bSoundOn = bSoundOn;
		NGUITools.soundVolume = m_bSoundOn ? 1 : 0;	
	}

	public void PlayEffect(Sound_ID id)
	{
		if(m_bSoundOn)
		{
			SetAudio();
			// mClip must follow the order of Sound_ID, because the enum's integer value is used as
			// the index.
			audio.clip = mClip[(int)id];
			audio.Play();			
		}
	}
}
