/*
 * Fades the publisher logo in, holds it, and fades it out, then turns itself off and activates the
 * studio logo. The work is done by a three-state machine in Update: 1 fades in, 2 holds, and 3
 * fades out.
 */
using UnityEngine;

public class PublisherLogoFade : MonoBehaviour
{
	#region component
	private SpriteRenderer sr;
	private Color color;
	private int state;
	private float lasttime;
	#endregion

	#region MonoBehavior functions
	void Awake ()
    {
		state = 1;
	}

	// Use this for initialization
	void Start()
	{
		sr = GetComponent<SpriteRenderer>();
		// Keeps the sprite's RGB but sets alpha to zero, so the fade-in starts from invisible.
		color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
		sr.color = color;
	}

	// Update is called once per frame
	void Update()
	{
		if (state == 1) //fade// in
		{
			// Alpha rises 0.02 per frame, which takes about 50 frames. The clamp makes the exact
			// ==1 test reachable despite float rounding.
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
			// The hold time comes from LoadingManager's publisherDuration.
			if (Time.time - lasttime > LoadingManager.Instance.publisherDuration)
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
				// Turning this object off stops its Update, so the handoff happens once.
				gameObject.SetActive(false);
				LoadingManager.Instance.studioLogo.SetActive(true);
			}
		}
	}
	#endregion
}
