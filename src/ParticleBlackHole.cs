/*
 * Keeps a black-hole particle effect on the player snake during the success cut scene and score
 * states, and stops and hides it in any other state.
 */
using UnityEngine;

public class ParticleBlackHole : MonoBehaviour
{
    ParticleSystem particleSys;

    // Use this for initialization
    void Start()
    {
        particleSys = this.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateCutSceneSuccess
            || StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStateScore)
        {
            if (PlayerManager.Instance.playerSnake != null)
            {
                this.transform.position = PlayerManager.Instance.playerSnake.transform.position;
            }            
        }
        else
        {
            // Deactivating the object also stops this Update, so once stopped the effect stays off
            // until PlayBlackHole is called.
            StopBlackHole();

        }
    }

    public void PlayBlackHole()
    {
        // Fetched here because Play or Stop may be called before Start has run.
        if (particleSys == null)
        {
            particleSys = this.GetComponent<ParticleSystem>();
        }

        particleSys.Play();
        particleSys.gameObject.SetActive(true);
    }

    public void StopBlackHole()
    {
        if (particleSys == null)
        {
            particleSys = this.GetComponent<ParticleSystem>();
        }
        particleSys.Stop();
        particleSys.gameObject.SetActive(false);
    }
}
