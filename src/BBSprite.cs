using UnityEngine;

/// <summary>
/// The drawn quad of a BBSpriteController: a child object whose renderer shows the image. Its scale
/// and position are fractions of the controller's size, so a crop narrows it inside the controller.
/// </summary>
public class BBSprite : MonoBehaviour {

	/// <summary>
	/// Keeps part of the image; each value is the fraction kept up to that edge, measured from the
	/// opposite one: 1,1,1,1 keeps all of it, a right of 0.5 keeps the left half.
	/// </summary>
	public void cropSprite(float top, float right, float bottom, float left) {
		transform.localScale = new Vector3(right + left - 1f, top + bottom - 1f, 1f);
		transform.localPosition = new Vector3((right - left) / 2f, (top - bottom) / 2f, 0f);
	}
}
