/*
 * Drives a UI particle that drifts toward a random on-screen point at 15 units per second and
 * picks a new point each time it arrives. When its life runs out, it re-rolls its color, scale,
 * position, destination and a new 6–12 second life. duration starts at 0, so the first Update
 * re-rolls everything at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Particle : MonoBehaviour
{
    private Image image;
    private RectTransform rectTransform;

    /// <summary>
    /// Remaining seconds before the next full re-roll.
    /// </summary>
    private float duration;

    private float halfWidth;
    private float halfHeight;
    /// <summary>
    /// Movement speed in anchored units per second.
    /// </summary>
    private float moveSpeed = 15;
    /// <summary>
    /// Starts at zero, so the first frame moves toward the origin before the first re-roll replaces
    /// it.
    /// </summary>
    private Vector2 destination = Vector2.zero;

    // Use this for initialization
    void Start ()
    {
        this.image = GetComponent<Image>();
        this.rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update ()
    {
        // Update the destination
        float moveStep = moveSpeed * Time.deltaTime;
        this.rectTransform.anchoredPosition = Vector2.MoveTowards(this.rectTransform.anchoredPosition, this.destination, moveStep);
        if(this.rectTransform.anchoredPosition == this.destination)
        {
            this.RandomDestination();
        }

        // refresh
        duration -= Time.deltaTime;
        // Re-rolling starts only after duration goes negative, so it restarts the drift from a new
        // spot.
        if (duration < 0)
        {
            // Color
            RandomColor();
            // Scale
            RandomScale();
            // Position & Destination
            RandomPosition();
            RandomDestination();

            // Context Info
            this.RandomDuration();
        }

    }
    public void RandomColor()
    {
        if (this.image == null)
        {
            this.image = GetComponent<Image>();
        }
        // Integer values 0–99 are possible, and 0–50 is 51 of them, so the green tint is chosen
        // 51% of the time; both colors have alpha 105 of 255.
        if (Random.Range(0, 100) <= 50)
        {
            image.color = new Color32(200, 232, 93, 105);
        }
        else
        {
            image.color = new Color32(255, 246, 205, 105);
        }
    }
    public void RandomScale()
    {
        if (this.rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        // Same 51% split: full size or half size.
        if (Random.Range(0, 100) <= 50)
        {
            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            rectTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        }
    }
    public void RandomPosition()
    {
        // Half-extents are read again on each call so screen resizes take effect: on a 1920-wide
        // screen, x falls in −960..960.
        this.halfWidth = Screen.width * 0.5f;
        this.halfHeight = Screen.height * 0.5f;

        if (this.rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        this.rectTransform.anchoredPosition = new Vector2(Random.Range(-1f * halfWidth, halfWidth), Random.Range(-1f * halfHeight, halfHeight));
    }
    public void RandomDestination()
    {
        this.halfWidth = Screen.width * 0.5f;
        this.halfHeight = Screen.height * 0.5f;

        this.destination = new Vector2(Random.Range(-1f * halfWidth, halfWidth), Random.Range(-1f * halfHeight, halfHeight));
        
    }
    public void RandomDuration()
    {
        // Each life lasts between 6 and 12 seconds.
        this.duration = Random.Range(6f, 12f);
    }
}
