/*
 * Singleton front for the game's popups: callers pass a message or localization key plus a
 * callback, and the manager stores the callback and opens CommonPopup. There are two callback
 * slots, a bool one for ordinary layouts and an int one for the select-game layout. The popup
 * later calls the matching HandlePopup overload, which invokes and clears its own slot and also
 * clears the other. Because only one callback of each kind is held, opening a new popup replaces
 * any pending one.
 */
using UnityEngine;


public class PopupManager : MonoSingleton<PopupManager>  {

	public delegate void OnPopupReturn(bool bYes);
	public delegate void OnSelectReturn(int buttonKind);

	public enum ButtonType
	{
		NONE,
		OK,
		CANCEL,
		YESNO,
		OKCANCEL,
		TIMER,
		SELECTGAME,
	}

	private OnPopupReturn onPopupReturn;
	private OnSelectReturn onSelectReturn;

	public CommonPopup popup_common;
	public OpenCharPopup popup_open_char;


	public void ShowCommonPopup(string key, ButtonType btnType, OnPopupReturn popupReturn = null)
	{
		if(onPopupReturn != null)
			onPopupReturn = null;

		onPopupReturn = popupReturn;

		// The key is turned into display text through FunnyLocalize, whereas
		// ShowCommonPopupWithMsg shows its message as given.
		string msg = FunnyLocalize.GetString(key);
		popup_common.OpenPopup(msg, btnType);
	}
    public void ShowCommonPopupWithMsg(string message, ButtonType btnType, OnPopupReturn popupReturn = null)
    {
        if (onPopupReturn != null)
            onPopupReturn = null;
        onSelectReturn = null;
        onPopupReturn = popupReturn;
        popup_common.OpenPopup(message, btnType);
    }

    
    

	public void ShowSelectGamPopup( OnSelectReturn popupReturn = null)
	{
		if(onSelectReturn != null)
			onSelectReturn = null;

		onPopupReturn = null;
		onSelectReturn = popupReturn;

		string msg = FunnyLocalize.GetString("MSG_SELECT_GAME");
		popup_common.OpenPopup(msg, ButtonType.SELECTGAME);
	}

    public void ShowOpenCharPopup(int openCharIndex)
    {
        popup_open_char.OpenPopup(openCharIndex);
    }

    public void HandlePopup(bool bYes)
	{
		if(onPopupReturn != null)
		{
			onPopupReturn(bYes);
			onPopupReturn = null;
		}
		if(onSelectReturn != null)
			onSelectReturn = null;
	}

	public void HandlePopup(int buttonKind)
	{
		if(onSelectReturn != null)
		{
			onSelectReturn(buttonKind);
			onSelectReturn = null;
		}
		if(onPopupReturn != null)
			onPopupReturn = null;
	}
  

    public bool CheckBackKey()
    {
        // The common popup is checked first; a true result means an open popup has used the back
        // key.
        if(popup_common.CheckBackKey())
            return true;
        
        if(popup_open_char.CheckBackKey())
            return true;


        return false;
    }
}
