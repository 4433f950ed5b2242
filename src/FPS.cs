using UnityEngine;

public class FPS : MonoBehaviour {
 
	public float updateInterval = 0.5f;
			/// <summary>
			/// These are static, so every FPS instance shares and advances the same counters.
			/// </summary>
			static	private float		accum; // FPS accumulated over the interval
			static	private int 		frames; // Frames drawn over the interval
			static	private float 		timeleft; // Left time for current interval
			static	private float		fps;

	public void OnGUI () {
		GUI.Button(new Rect(10,10,80,20), "FPS: " + fps.ToString("##0.00"));
	}

	public void Start () {
		timeleft = updateInterval;
	}

	public void Update () {
		// A paused frame (time scale zero) has no frame rate to add.
		if (Time.deltaTime == 0) return;
		timeleft -= Time.deltaTime;
		// Sums the instant frame rate scaled by timeScale; the shown value is its mean over
		// updateInterval.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
	
		if( timeleft <= 0.0 )
		{
			fps = accum/frames;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
