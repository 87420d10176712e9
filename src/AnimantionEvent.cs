/// <summary>
/// When the result animation ends, GameManager opens the character popup.
/// </summary>
public class AnimantionEvent : UnityEngine.MonoBehaviour {

    public void OnFinishResultAni() {
        GameManager.Instance.ShowOpenCharPopup();
    }
}
