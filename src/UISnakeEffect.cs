/*
 * Plays a snake eye animation repeatedly: Update ticks a timer each frame and, once it is up,
 * resets it and triggers a blink that sets a new random wait.
 */
using UnityEngine;

public class UISnakeEffect : MonoBehaviour
{
    private Animator animator;
    private TimedTask2 waitTimer = new TimedTask2(true, 3);
    void Start()
    {
        animator = GetComponent<Animator>();
    }
    private void Update()
    {
        if (waitTimer.GetActive())
        {
            waitTimer.AddTime();
            if (waitTimer.IsTimeUp())
            {
                waitTimer.Reset();
                EyeBlinking();
            }
        }
    }
    public void EyeBlinking()
    {
        // A random wait between 3 and 5 keeps blinks irregular.
        waitTimer.SetDuration(Random.Range(3f, 5f));
        if (animator == null)
        {
            // Covers calls that arrive before Start has cached the Animator.
            animator = GetComponent<Animator>();
        }
        // Normalized time 0 restarts the clip from its beginning.
        animator.Play("SnakeEye", animator.GetLayerIndex("New Layer"), 0f);
    }
}
