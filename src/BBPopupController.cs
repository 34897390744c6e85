/*
 * Builds each popup the same way: newWindow instantiates a prefab, gives its window the delegate
 * and message, then the caller adds buttons and calls popup. The text-input popup shares this
 * path, so its prefab's window component must be a BBTextInputPopup for the cast to succeed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Opens popups from its prefabs: popupWindowPrefab holds a BBMultiButtonPopupWindow,
/// textInputPopupPrefab a BBTextInputPopup.
/// </summary>
public class BBPopupController : MonoBehaviour {

	private static BBPopupController sharedInstance = null;
	/// <summary>
	/// Found in the scene on first use and cached; when none exists it logs and returns null, and
	/// the search repeats on the next call.
	/// </summary>
	public static BBPopupController instance {
		get {
			if (sharedInstance == null) {
				sharedInstance = FindObjectOfType( typeof(BBPopupController) ) as BBPopupController;
				if (sharedInstance == null) {
					Debug.Log( "Could not locate a BBPopupController object. You have to have exactly one BBPopupController in the scene." );
				}
			}
			return sharedInstance;
		}
	}

	public GameObject popupWindowPrefab;
	public GameObject textInputPopupPrefab;

	public void popupSingleButton(string message, string buttonText, string action, GameObject theDelegate, bool offsetForPortrait) {
		BBMultiButtonPopupWindow window = newWindow(popupWindowPrefab, message, theDelegate) as BBMultiButtonPopupWindow;
		window.offsetForPortrait = offsetForPortrait;
		window.addButton(buttonText, action);
		window.popup();
	}

	public void popupTextInput(string message, string buttonText, string action, GameObject theDelegate) {
		// The as cast yields null unless the prefab's component is a BBTextInputPopup.
		BBTextInputPopup window = newWindow(textInputPopupPrefab, message, theDelegate) as BBTextInputPopup;
		window.inputAction = action;
		window.addButton(buttonText, action);
		window.popup();
	}

	/// <summary>
	/// One button per name; the button at index i sends actions[i].
	/// </summary>
	public void popupMultiButton(string message, ArrayList names, ArrayList actions, GameObject theDelegate) {
		BBMultiButtonPopupWindow window = newWindow(popupWindowPrefab, message, theDelegate) as BBMultiButtonPopupWindow;
		// actions needs at least names.Count entries, and entries that are not strings become
		// null.
		for (int i = 0; i < names.Count; i++) {
			window.addButton(names[i] as string, actions[i] as string);
		}
		window.popup();
	}

	private BBMultiButtonPopupWindow newWindow(GameObject prefab, string message, GameObject theDelegate) {
		GameObject windowObject = (GameObject)Instantiate(prefab);
		// Also matches subclasses such as BBTextInputPopup.
		BBMultiButtonPopupWindow window = (BBMultiButtonPopupWindow)windowObject.GetComponent(typeof(BBMultiButtonPopupWindow));
		window.notificationDelegate = theDelegate;
		window.popupContent = message;
		return window;
	}
}
