/*
 * Makes sure the config manager, the game controller and a sound object named "SoundFX" exist,
 * instantiating their prefabs when no instance is found.
 */
using UnityEngine;

public class BBControllerCreator : MonoBehaviour {
	public GameObject gameControllerPrefab;
	public GameObject configControllerPrefab;
	public GameObject soundFXPrefab;
	
	void Awake() {
		// Settings controller
		if (BBConfigManager.instance == null) {
			Instantiate( configControllerPrefab );
		}
		if (BBGameController.instance == null) {
			Instantiate( gameControllerPrefab );	
			
			GameObject gob = Instantiate( soundFXPrefab ) as GameObject;
			gob.name = "SoundFX";	
		}
	}
}
