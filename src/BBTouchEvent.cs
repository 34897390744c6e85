using UnityEngine;

/// <summary>
/// One step of a touch: the object it began on, the touch's serial number, where it is and its phase.
/// </summary>
public class BBTouchEvent {
	public GameObject touchedObject;
	public int touchIndex;
	public Vector2 screenPosition;
	public TouchPhase phase;
}
