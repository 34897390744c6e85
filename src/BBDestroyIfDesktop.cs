/*
 * Component whose only method, an empty Start, performs no action.
 */
using UnityEngine;

public class BBDestroyIfDesktop : MonoBehaviour {
	
	void Start () {
	}
}
