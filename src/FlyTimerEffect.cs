/*
 * While isFly is set and the level is not paused, flies a clock sprite toward a point left of the
 * clock icon and shrinks it on the way. On arrival it resets its scale and returns itself to the
 * pool. It then plays the clock text animation, adds 20 seconds to the player's remaining time,
 * capped at the level's time limit, and plays a sound.
 */
using UnityEngine;
public class FlyTimerEffect : MonoBehaviour
{
    public bool isFly = false;
    public Vector3 destination = Vector3.zero;
    private float speed = 1300;
    /// <summary>
    /// Scale lost per second on x and y while flying.
    /// </summary>
    private float scaleSpeed = 0.3f;

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(isFly)
        {
            Movement();
        }
	}
    public void Movement()
    {
        if(LevelManager.Instance.isPaused)
        {
            return;
        }

        // The target is 75 left of the clock icon at the same height, and it is recomputed every
        // frame so it follows the icon.
        destination = Camera.main.ScreenToWorldPoint(new Vector3(
            UIManager.Instance.toolBarIconClock_Progress.transform.position.x - 75, 
            UIManager.Instance.toolBarIconClock_Progress.transform.position.y, 
            UIManager.Instance.toolBarIconClock_Progress.transform.position.z));
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, destination, step);

        // Scalse the effect
        if (transform.localScale.x > 0.5f)
        {
            // From scale 1, shrinking at 0.3 per second reaches 0.5 after about 1.7 seconds of
            // flight; z is forced to 1, and the final frame can dip slightly below 0.5.
            float scalestep = scaleSpeed * Time.deltaTime;
            transform.localScale = new Vector3(transform.localScale.x - scalestep, transform.localScale.y - scalestep, 1);
        }
        
        // If this effect has arrived at the destination
        if (transform.position == destination)
        {
            this.isFly = false;
            this.destination = Vector3.zero;
            // Restores full size before pooling so that a reused effect starts at scale 1.
            transform.localScale = new Vector3(1, 1, 1);
            // Remove it from the object pools
            ObjectManager.Instance.PushObjectToPool(this.gameObject);

            // Animation Effect to the text
            UIManager.Instance.toolBarIconClock_TextController.Play("TextScaleEffectLarge", 0, 0);

            // Time +20secs
            PlayerManager.Instance.currentLeftTime += 20;
            // The bonus is capped at the level's time: 50 left plus 20 would be 70, but with a
            // limit of 60 it becomes 60.
            if (PlayerManager.Instance.currentLeftTime > LevelManager.Instance.successData.Time)
            {
                PlayerManager.Instance.currentLeftTime = LevelManager.Instance.successData.Time;
            }

            // Play Sound
            SoundManager.Instance.PlayClockFlyEnd();

        }
    }
}
