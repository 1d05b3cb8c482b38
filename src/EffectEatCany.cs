/*
 * Configures and plays a pooled particle burst whose lifetime, size and emission rate grow with an
 * energy value. SetDuration asks ObjectManager to return the object to the pool after the given
 * number of seconds. Each method fetches the ParticleSystem itself if Start has not run yet.
 */
using UnityEngine;

public class EffectEatCany : MonoBehaviour
{
    private ParticleSystem particleSys;
    
    void Start ()
    {
        particleSys = this.GetComponent<ParticleSystem>();
    }
    public void Play()
    {
        if(particleSys == null)
        {
            particleSys = this.GetComponent<ParticleSystem>();
        }
        particleSys.Play();
        particleSys.gameObject.SetActive(true);
    }
    public void SetDuration(float _second)
    {
        // Remove object to the pool
        ObjectManager.Instance.PushObjectToPool(this.gameObject, _second);
    }
    /// <summary>
    /// Energy up to 0.1 gives 0.5s, size 8 and 30 per second; up to 0.2 gives 1.0, 12 and 80;
    /// anything above 0.2, for example 0.7, gives 1.5, 16 and 130.
    /// </summary>
    public void SetParticleSystemType(float _energy)
    {
        float lifeTime = 0.5f;
        float size = 8f;
        float amount = 30f;

        if(_energy <= 0.1f)
        {
            lifeTime = 0.5f;
            size = 8.0f;
            amount = 30.0f;
        }
        else if(_energy <= 0.2f)
        {
            lifeTime = 1.0f;
            size = 12.0f;
            amount = 80.0f;
        }
        else if(_energy <= 0.4f)
        {
            lifeTime = 1.5f;
            size = 16.0f;
            amount = 130.0f;
        }
        else
        {
            lifeTime = 1.5f;
            size = 16.0f;
            amount = 130.0f;
        }

        if (particleSys == null)
        {
            particleSys = this.GetComponent<ParticleSystem>();
        }

        // Unity particle modules are structs that write through to the system, so setting their
        // properties changes it without assigning them back.
        var main = particleSys.main;
        // Each particle gets a random lifetime between 0 and lifeTime and a random size between 3
        // and size.
        main.startLifetime = new ParticleSystem.MinMaxCurve(0f, lifeTime);
        main.startSize = new ParticleSystem.MinMaxCurve(3f, size);
        var emission = particleSys.emission;
        emission.rateOverTime = amount;

    }
}
