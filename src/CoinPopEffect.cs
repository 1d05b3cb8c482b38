/*
 * Plays a coin pop animation, and from about 0.42 seconds after Play it moves the object upward
 * every frame.
 */
using UnityEngine;

public class CoinPopEffect : MonoBehaviour
{
    private Animator animator;
    private float startTime;
    private float popSpeed = 240.0f;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if( Time.time > startTime + 0.42f)
        {
            // Scaling by deltaTime gives a rise of 240 units per second whatever the frame rate,
            // and nothing here stops the rise.
            float offset = Time.deltaTime * popSpeed;
            transform.position = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
        }
    }

    public void Play()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        startTime = Time.time;
        animator.Play("CoinPopEffect");

    }

}
