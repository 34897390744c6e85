using UnityEngine;

public class BBFps : MonoBehaviour {
	
	public TextMesh textMesh;
	
	public float updateInterval = 0.5f;
	public string version = "x";
	
	private float accum = 0.0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private float currentFPS = 60;
	
	void Start() {
		if(textMesh == null) {
			print("FramesPerSecond needs a GUIText component!");
		}
		timeleft = updateInterval;
	}
	
	void Update() {
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous FPS, scaled by timeScale.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update the FPS
		if(timeleft <= 0.0) {
			// Average per-frame FPS over the interval; at 60 FPS this shows 60.
			currentFPS= accum/frames;
			textMesh.text = version + ":" + currentFPS.ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
