/*
 * Plays one of three mouth-up animation states on the attached Animator, and each call restarts
 * its state from the beginning.
 */
using UnityEngine;

public class MouthUpEffect : MonoBehaviour
{
    private Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlayAnimationDefault()
    {
        if (animator != null)
        {
            // Layer 0 and normalized time 0 make the state restart even when it is already
            // playing. Calls made before Start find a null animator and do nothing.
            animator.Play("MouthUpEffectDefault", 0, 0);
        }
    }

    public void PlayAnimationSmall()
    {
        if (animator != null)
        {
            animator.Play("MouthUpEffectSmall", 0, 0);
        }
    }

    public void PlayAnimationLarge()
    {
        if (animator != null)
        {
            animator.Play("MouthUpEffectLarge", 0, 0);
        }
    }
}
