/*
 * Starts or stops the ParticleSystem on the same GameObject and also switches that GameObject on
 * or off with it.
 */
using UnityEngine;

public class BossParticleEffect : MonoBehaviour
{
    private ParticleSystem particleSys;
    // Use this for initialization
    void Start()
    {
        this.particleSys = this.GetComponent<ParticleSystem>();
    }
    public void PlayParticle()
    {
        // Fetches the component lazily because PlayParticle can be called before Start has run.
        if (this.particleSys == null)
        {
            this.particleSys = this.GetComponent<ParticleSystem>();
        }
        this.particleSys.Play();
        this.particleSys.gameObject.SetActive(true);
    }
    public void StopParticle()
    {
        if (this.particleSys == null)
        {
            this.particleSys = this.GetComponent<ParticleSystem>();
        }
        this.particleSys.Stop();
        // Deactivating after Stop hides the object and halts its updates until PlayParticle runs
        // again.
        this.particleSys.gameObject.SetActive(false);
    }
    
}
