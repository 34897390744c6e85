/*
 * Links a column object to its layout page and has no behaviour.
 */
using UnityEngine;

public class BBLayoutColumn : MonoBehaviour {
	
	public BBLayoutPage page;
	
	
}
