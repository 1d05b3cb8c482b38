/*
 * Plays a particle explosion on demand. The object destroys itself 3 seconds after Start, whether
 * or not the explosion was played.
 */
using UnityEngine;

public class ParticleExplosion : MonoBehaviour
{    
    ParticleSystem particleSys;

    // Use this for initialization
    void Start()
    {
        particleSys = this.GetComponent<ParticleSystem>();
        GameObject.Destroy(this.gameObject, 3);
    }

    public void PlayExplode()
    {
        if (particleSys == null)
        {
            particleSys = this.GetComponent<ParticleSystem>();
        }

        particleSys.Play();
        particleSys.gameObject.SetActive(true);
    }
}
