/// <summary>
/// Shows and hides this popup with a vertical scale tween. Opening stretches the height from 0.1 to
/// full over 0.15 seconds and activates the object. Closing runs the same tween in reverse, and the
/// object is deactivated only when OnFinishScale later sees that the last tween was a closing one.
/// m_bPlayingTween is set when any tween starts and cleared in OnFinishScale, so CheckBackKey does
/// not start a second close while a tween is running. Button clicks are routed by the clicked
/// object's name.
/// </summary>
public class AchivePopup : UnityEngine.MonoBehaviour {
    private bool bIsOpenAni;
    private bool m_bPlayingTween;
    public TweenScale tweenOpen;
    public void OpenPopup() {
        PlayOpenTween(true);
        this.gameObject.SetActive(true);
    }
    public void ClosePopup() {
        this.gameObject.SetActive(false);
    }
    private void PlayOpenTween(bool bIsOpen) {
        m_bPlayingTween = true;
        tweenOpen.duration = 0.15f;
        if (bIsOpen) {
            tweenOpen.from = new UnityEngine.Vector3(1f, 0.1f, 1f);
            tweenOpen.to = new UnityEngine.Vector3(1f, 1f, 1f);
        } else {
            tweenOpen.from = new UnityEngine.Vector3(1f, 1f, 1f);
            tweenOpen.to = new UnityEngine.Vector3(1f, 0.1f, 1f);
        }
        bIsOpenAni = bIsOpen;
        // Rewinds the tween to its new from value so it replays even after an earlier run has
        // finished.
        tweenOpen.ResetToBeginning();
        tweenOpen.enabled = true;
    }
    public void OnClickBtn(UnityEngine.GameObject go) {
        switch (go.name) {
            case "4_Close_Btn":
                PlayOpenTween(false);
                break;
            case "7_Ahcive_Btn":
                GameManager.Instance.ShowAchivement();
                break;
            case "7_Ranking_Btn":
                GameManager.Instance.ShowLeaderboard();
                break;
        }
    }
    public void OnFinishScale() {
        if (!bIsOpenAni)
            ClosePopup();
        m_bPlayingTween = false;
    }
    public bool CheckBackKey() {
        if (this.gameObject.activeSelf == true) {
            if (m_bPlayingTween == false)
                PlayOpenTween(false);
            // Returns true while the popup is visible even if a tween is running, so the back key
            // is still consumed.
            return true;
        }
        return false;
    }
}
