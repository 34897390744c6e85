using UnityEngine;

public class BBDynamicTexture : MonoBehaviour {

	public Color color1 = Color.blue;
	public Color color2 = Color.red;
	private Texture2D pixTex;
	
	// Use this for initialization
	void Start () {
		changeDiceColor(color1, color2);
	}
	
	// Update is called once per frame
	void Update () {
		// Refills the one texture every frame from the colour fields; the parameters a and b are
		// not read.
		changeDiceColor(color1, color2);

		transform.Rotate(Vector3.one*25.0f*Time.deltaTime);
	}
	
	void changeDiceColor(Color a, Color b) {
		
		// A 2x2 point-filtered texture gives two flat colour halves with no blending.
		if(pixTex == null) {
			pixTex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
		}
		pixTex.SetPixel(0, 0, color1);
		pixTex.SetPixel(0, 1, color1);
		pixTex.SetPixel(1, 0, color2);
		pixTex.SetPixel(1, 1, color2);
		pixTex.Apply();
		pixTex.filterMode = FilterMode.Point;
		pixTex.wrapMode = TextureWrapMode.Clamp;
		renderer.material.mainTexture = pixTex;
	}
}
