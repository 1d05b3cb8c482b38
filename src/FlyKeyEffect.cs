/*
 * While isFly is set and the level is not paused, moves a key sprite each frame toward a slot
 * under the clock icon, chosen by id. On arrival it pops UIManager's flyKeyEffectStack and returns
 * itself to the pool. It then takes a key icon from the pool, places it in the key container at
 * the slot for the same id, pushes that icon onto keyIconImageStack and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyKeyEffect : MonoBehaviour
{
    /// <summary>
    /// 1-based slot number; both the flight target and the final icon position shift by 30 for each
    /// step of id.
    /// </summary>
    public int id = 0;
    public bool isFly = false;
    public Vector3 destination = Vector3.zero;
    private float speed = 1300;
   

   /// <summary>
   /// Clears the flight state; Unity also calls a method with this name in the editor when the
   /// component is reset.
   /// </summary>
   public void Reset()
    {
        this.isFly = false;
        this.destination = Vector3.zero;
        id = 0;
    }
    
     void Start ()
    {
    }
    // Update is called once per frame
    void Update ()
    {
        if(isFly)
        {
            Movement();
        }
	}
    public void Movement()
    {
        // While paused the key stays still, and its target is not recomputed.
        if (LevelManager.Instance.isPaused)
        {
            return;
        }

        // The target is recomputed every frame from the icon's position: id 1 lands 75 left of the
        // icon and 65 below it, and id 3 lands 15 left of it.
        destination = Camera.main.ScreenToWorldPoint(new Vector3(UIManager.Instance.toolBarIconClock_Progress.transform.position.x - 75 + (id-1) * 30, UIManager.Instance.toolBarIconClock_Progress.transform.position.y - 65, UIManager.Instance.toolBarIconClock_Progress.transform.position.z));

        // At 1300 units per second, MoveTowards never overshoots, so the exact equality test below
        // is eventually met.
        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, destination, step);
        if (transform.position == destination)
        {
            this.isFly = false;
            this.destination = Vector3.zero;

            // remove it from the stack
            UIManager.Instance.flyKeyEffectStack.Pop();

            // remove the flying key
            ObjectManager.Instance.PushObjectToPool(this.gameObject);

            // Create a key icon
            Image keyIcon = (Image)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTKEYICON).mainBehaviour;
            keyIcon.transform.SetParent(UIManager.Instance.keyIconContainer.transform);
            // Icon slots sit at x = 20 + (id-1)*30, so id 1 is at 20 and id 2 is at 50.
            keyIcon.rectTransform.anchoredPosition = new Vector2(20 + (id-1) * 30, 0);
            UIManager.Instance.keyIconImageStack.Push(keyIcon);

            // Play Sound
            SoundManager.Instance.PlayKeyFlyEnd();
        }
    }
}
