/*
 * Fades a full-screen image between opaque and transparent. StartFadeIn sets alpha to 1 and starts
 * fadeInTimer, and StartFadeOut sets alpha to 0 and starts fadeOutTimer. While a timer is active,
 * Update steps the shared color's alpha once per frame and then snaps it to the end value when the
 * timer runs out. A finished fade-out also sets LevelManager's isPaused to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackFade : MonoBehaviour
{
    // Backgruond Image
    public Image blackImage;

    // Effect Type
    public TimedTask2 fadeInTimer = new TimedTask2(false, 1f);
    /// <summary>
    /// Both timers last one second, while the alpha step is fixed per frame; the snap when a timer
    /// ends keeps the final value exact at any frame rate.
    /// </summary>
    public TimedTask2 fadeOutTimer = new TimedTask2(false, 1f);

    // Color
    public Color color = Color.black;

	// Use this for initialization
	void Start ()
    {
        blackImage = this.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // FadeIN
        if(fadeInTimer.GetActive())
        {
            // The timer advances before the alpha step, and the image color is written on every
            // active frame.
            fadeInTimer.AddTime();
            FadeIn();
            if(fadeInTimer.IsTimeUp())
            {
                // Timer Setting
                fadeInTimer.Reset();
                fadeInTimer.SetActive(false);

                // Image Setting
                color.a = 0f;
                blackImage.color = color;
            }

        }

        // FadeOut
        if(fadeOutTimer.GetActive())
        {
            fadeOutTimer.AddTime();
            FadeOut();
            if(fadeOutTimer.IsTimeUp())
            {
                // Timer Setting
                fadeOutTimer.Reset();
                fadeOutTimer.SetActive(false);

                // Image Setting
                color.a = 1f;
                blackImage.color = color;

                // Pausing happens only after the screen is fully black, and only on the fade-out
                // path.
                LevelManager.Instance.isPaused = true;
            }
        }

    }
    public void FadeIn()
    {
        if(color.a > 0f)
        {
            // Each step changes alpha by 0.017 per frame, so a full fade takes about 59 frames, or
            // roughly one second at 60 frames per second.
            color.a -= 0.017f;
        }
        if(color.a < 0f)
        {
            color.a = 0f;
        }

        blackImage.color = color;
    }
    public void FadeOut()
    {
        if(color.a < 1f)
        {
            color.a += 0.017f;
        }
        if(color.a > 1f)
        {
            color.a = 1f;
        }

        blackImage.color = color;
    }
    public void StartFadeIn()
    {
        // The object must be active before the fade starts, or Update never runs.
        this.gameObject.SetActive(true);
        // Start may not have run yet if the object was inactive, so the Image is fetched here when
        // missing.
        if(blackImage == null)
        {
            blackImage = this.GetComponent<Image>();
        }
        color.a = 1f;
        blackImage.color = color;
        fadeInTimer.SetActive(true);
    }
    public void StartFadeOut()
    {
        this.gameObject.SetActive(true);
        if(blackImage == null)
        {
            blackImage = this.GetComponent<Image>();
        }
        color.a = 0f;
        blackImage.color = color;
        fadeOutTimer.SetActive(true);
    }
}
