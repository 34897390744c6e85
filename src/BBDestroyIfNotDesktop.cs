/*
 * On start, deletes sprites in its hierarchy, then destroys its object.
 */
using UnityEngine;

public class BBDestroyIfNotDesktop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.BroadcastMessage("deleteSprite", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
