using UnityEngine;

public class ParticleMaker : MonoBehaviour
{
    int particleNumber = 10; //the particle(note) number in screen

    // Use this for initialization
    void Start()
    {
        // Spawns a fixed ten background particles once; none are added later.
        for (int i = 0; i < particleNumber; i++)
        {
            CreateParticle(); //create particle
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CreateParticle()
    {
        // The pooled EFFECTPARTICLE object's mainBehaviour must be a Particle, or this cast
        // throws.
        Particle particle = (Particle)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTPARTICLE).mainBehaviour;
        // Parented under the UI particle box before randomising, so the position is set in that
        // box's space.
        particle.transform.SetParent(UIManager.Instance.ParticleBox.transform);
        particle.RandomColor();
        particle.RandomScale();
        particle.RandomPosition();
        particle.RandomDestination();
        particle.RandomDuration();
    }

}
