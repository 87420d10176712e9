/*
 * Closes this popup on its close button; other buttons do nothing.
 */
using UnityEngine;

public class MorePopup : UI_PoupupBase
{
	public void OnClickBtn(GameObject go)
	{
		switch(go.name)
		{
			case "4_Close_Btn":
				PlayOpenTween(false);
				break;
		}
	}
}
