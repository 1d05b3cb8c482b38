/*
 * Holds the pooling group, object type and cached components of an object; MyPhysics reads
 * groupName, objectType and mainBehaviour.
 */
using UnityEngine;

public class ExtendGameObject : MonoBehaviour
{
    public GROUPNAME groupName;
    public int fetchCount;
    public bool isVisble;
    public bool isAlive;
    public OBJECTTYPE objectType;
    public MonoBehaviour mainBehaviour;
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public ParticleSystem particleSys;
}
