using UnityEngine;

/// <summary>
/// Sets text from a config key and shrinks it until it fits maxWidth.
/// </summary>
public class BBConfigTextMesh : MonoBehaviour {
	
	public string configKey;
	public Color textColor;
	public float maxWidth;
	
	// Use this for initialization
	void Start () {
		TextMesh textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		textMesh.text = BBConfigManager.instance.stringForKey(configKey);
		
		textMesh.font.material.color = textColor;
		
		Vector3 newScale = transform.localScale;
		
		// Shrinks all axes in steps of 0.5, stopping before a step would take the scale to zero.
		while (renderer.bounds.size.x > maxWidth && newScale.x > 0.5f) {
			newScale.x -= 0.5f;
			newScale.y -= 0.5f;
			newScale.z -= 0.5f;
			transform.localScale = newScale; 
		}
	}
}
