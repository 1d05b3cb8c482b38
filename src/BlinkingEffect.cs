/*
 * Switches the attached Animator between a blinking state and a default open-eye state whenever
 * either method is called.
 */
using UnityEngine;

public class BlinkingEffect : MonoBehaviour
{
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Blinking()
    {
        // The Animator is fetched here as well, so a call that arrives before Start has run still
        // works.
        if( animator == null )
        {
            animator = GetComponent<Animator>();
        }

        animator.Play("PlayerBlinkingEffect");
    }
    public void OpenEye()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        animator.Play("PlayerBlinkingDefault");
    }

}
