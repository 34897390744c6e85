using UnityEngine;

/// <summary>
/// One laid-out word: a text mesh anchored at its upper left corner, so the layout places it by
/// the top left of its line.
/// </summary>
public class BBLayoutWord : MonoBehaviour {
	
	public TextMesh textMesh;
	
	void Awake () {
		if (textMesh == null) {
			textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		}
	}
	
	public void setWord(string word, float scale)
	{
		textMesh.text = word;
		transform.localScale = new Vector3(scale, scale, scale);
	}
	
	public float wordWidth()
	{
		return gameObject.renderer.bounds.size.x;
	}
	
	public float wordHeight()
	{
		return gameObject.renderer.bounds.size.y;
	}
}
