/*
 * Fades the studio logo in, holds it for a fixed 3 seconds, and fades it out using the same
 * three-state machine as the publisher logo. At the end it disables itself, shows the loading
 * screen, and starts the scene load.
 */
using UnityEngine;

public class StudioLogoFade : MonoBehaviour
{
	#region component
	private SpriteRenderer sr;
	private Color color;
	private int state;
	private float lasttime;
	#endregion

	#region MonoBehavior functions
	void Awake()
	{
		state = 1;
	}

	// Use this for initialization
	void Start()
	{
		sr = GetComponent<SpriteRenderer>();
		color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
		sr.color = color;
	}

	// Update is called once per frame
	void Update()
	{
		if (state == 1) //fade// in
		{
			// Alpha rises 0.02 per frame, which takes about 50 frames. It is clamped so that the
			// exact equality test can succeed.
			if (color.a < 1)
				color.a += 0.02f;
			if (color.a > 1)
				color.a = 1;
			sr.color = color;
			if (color.a == 1)
			{
				state = 2;
				lasttime = Time.time;
			}
		}
		else if (state == 2) //gounding
		{
			if (Time.time - lasttime > 3.0f)
				state = 3;
		}
		else if (state == 3) //fade// out
		{
			if (color.a > 0)
				color.a -= 0.02f;
			if (color.a < 0)
				color.a = 0;
			sr.color = color;
			if (color.a == 0)
			{
				gameObject.SetActive(false);
				// The loading screen is activated before RunLoading starts its coroutine on the
				// loading window.
				LoadingManager.Instance.ActiveLoadingScreen(true);
				LoadingManager.Instance.loadingWindow.GetComponent<LoadingWindow>().RunLoading();
			}
		}
	}
	#endregion
}
