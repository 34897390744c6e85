/*
 * Offers a quit confirmation when touched and watches for fullscreen changes; the hooks scheduled
 * at start and on each change have empty bodies.
 */
using UnityEngine;
using System.Collections;

public class BBExitGamePrompt : MonoBehaviour {

	private bool isFullscreen;

	// Use this for initialization
	void Start () {
		Invoke("initExitTab", 0.5f);
		isFullscreen = Screen.fullScreen;
	}

	void initExitTab() {
	}
	
	
	void toggleExitTab() {
	}
	
	void Update() {
		if(Screen.fullScreen != isFullscreen) {
			Invoke("toggleExitTab", 1.0f);
			isFullscreen = Screen.fullScreen;
		}
	}
	
	void doTouchUp() {
		string thePrompt = BBConfigManager.instance.stringForKey("desktop exit prompt");
		ArrayList buttonNames = new ArrayList();
		buttonNames.Add(BBConfigManager.instance.stringForKey("desktop exit confirm"));
		buttonNames.Add(BBConfigManager.instance.stringForKey("desktop exit cancel"));
		
		// Matched to buttonNames by index: the first label goes with DoExit and the second with
		// CancelExit, both public methods on this object.
		ArrayList functionNames = new ArrayList();
		functionNames.Add("DoExit");
		functionNames.Add("CancelExit");
		
		BBPopupController.instance.popupMultiButton(thePrompt, buttonNames, functionNames, gameObject);
	}
	
	public void DoExit() {
		Application.Quit();
	}
	
	public void CancelExit() {
		
	}
}
