using UnityEngine;

/// <summary>
/// An image from the atlas. Its world size is pixelWidth and pixelHeight times scaleFactor, kept in
/// the transform's scale; the drawn quad is the child sprite.
/// </summary>
public class BBSpriteController : MonoBehaviour {

	public string atlasKey;
	public float pixelWidth;
	public float pixelHeight;
	public float scaleFactor = 1;
	public Color spriteColor = Color.white;
	public BBSprite sprite;

	void Awake() {
		if (sprite != null) return;
		GameObject quad = new GameObject("sprite");
		quad.AddComponent(typeof(MeshRenderer));
		quad.transform.parent = transform;
		quad.transform.localPosition = Vector3.zero;
		quad.transform.localScale = Vector3.one;
		sprite = (BBSprite)quad.AddComponent(typeof(BBSprite));
	}

	void Start() {
		updateMe();
	}

	public void setAtlasKey(string key) {
		atlasKey = key;
		updateMe();
	}

	public void show() {
		if (sprite != null) sprite.renderer.enabled = true;
	}

	public void hide() {
		if (sprite != null) sprite.renderer.enabled = false;
	}

	public void updateMe() {
		Vector3 size = transform.localScale;
		size.x = pixelWidth * scaleFactor;
		size.y = pixelHeight * scaleFactor;
		transform.localScale = size;
		if (sprite != null) sprite.renderer.material.color = spriteColor;
	}

	public void updateSpriteColor(Color newColor) {
		spriteColor = newColor;
		updateMe();
	}

	/// <summary>
	/// Removes the drawn quad; the object itself stays.
	/// </summary>
	public void deleteSprite() {
		if (sprite != null) Destroy(sprite.gameObject);
		sprite = null;
	}
}
