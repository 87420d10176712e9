/*
 * Plays named clips on the character's Animation component. Happy and Bad reactions go back to
 * idle after their finish callback has been called twice; Idle and Cong have no follow-up.
 */
using UnityEngine;

public class CharAniManager : MonoBehaviour {

	public enum CHAR_ANI_KIND
	{
		Idle = 0,
		Bad,
		Happy,
		Cong
	};

	Animation ani;

	int m_iAniEndCount;
	/// <summary>
	/// Finish callbacks needed before a reaction falls back to idle; each PlayAni call resets the
	/// count.
	/// </summary>
	int m_iAniLoopCount = 2;

	// Use this for initialization
	void Awake () {
		m_iAniEndCount = 0;
	}

	/// 애니메이션 실행
	public void PlayAni(CHAR_ANI_KIND aniKind)
	{
		if(ani == null)
			ani = GetComponent<Animation>();

		if (aniKind == CHAR_ANI_KIND.Idle)
		{
			ani.Play("char_idle");
		}
		else if (aniKind == CHAR_ANI_KIND.Bad)
		{
			ani.Play("char_bad");
		}
		else if (aniKind == CHAR_ANI_KIND.Happy)
		{
			ani.Play("char_happy");
		}
		else if (aniKind == CHAR_ANI_KIND.Cong)
		{
			ani.Play("char_congs");
		}
			
		m_iAniEndCount = 0;
	}

	public void OnFinishAniIdle()
	{
	}

	public void OnFinishAniHappy()
	{
		m_iAniEndCount++;
		if (m_iAniEndCount >= m_iAniLoopCount)
		{
			this.PlayAni(CHAR_ANI_KIND.Idle);
		}
	}

	public void OnFinishAniCong()
	{
	}

	public void OnFinishAniBad()
	{
		m_iAniEndCount++;
		if (m_iAniEndCount >= m_iAniLoopCount)
		{
			this.PlayAni(CHAR_ANI_KIND.Idle);
		}
	}
}
