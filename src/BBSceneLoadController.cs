using UnityEngine;

/// <summary>
/// Loads a scene through the engine's background level loading.
/// </summary>
public class BBSceneLoadController : MonoBehaviour {

	public void loadLevelInBackground(string sceneName) {
		Application.LoadLevelAsync(sceneName);
	}
}
