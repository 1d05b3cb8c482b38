/*
 * Moves a UI element to a destination, keeps it there for a timed duration, then slides it down
 * and returns it to the object pool. Update drives both stages: arriving with isDisapear unset
 * activates the timer, the timer running out calls Disappear, and arriving after Disappear pools
 * the object. Movement begins only once isMove is set true, and destination is zero until it is
 * set.
 */
using UnityEngine;

public class Mouse : MonoBehaviour
{
    private float moveSpeed = 200.0f;       // 이동 속도
    TimedTask2 durationTimer = new TimedTask2(false, 3f);

    private Vector2 destination = Vector2.zero;
    public bool isMove;
    private RectTransform rectTransform;

    private bool isDisapear;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        if( durationTimer.GetActive() )
        {
            durationTimer.AddTime();
            if( durationTimer.IsTimeUp() )
            {
                durationTimer.Reset();
                durationTimer.SetActive(false);

                Disappear();

            }
        }

        if (isMove)
        {
            float speed = moveSpeed * Time.deltaTime;
            rectTransform.anchoredPosition = Vector2.MoveTowards(rectTransform.anchoredPosition, destination, speed);

            // MoveTowards lands exactly on the target within a single step, so this equality check
            // does detect arrival.
            if( rectTransform.anchoredPosition == destination )
            {
                isMove = false;
                if( isDisapear )
                {
                    isDisapear = false;
                    ObjectManager.Instance.PushObjectToPool(gameObject);
                }
                else
                {
                    durationTimer.SetActive(true);
                }
            }
        }
    }

    public void Disappear()
    {
        isDisapear = true;

        // The exit target is 35 units below the current spot.
        destination = new Vector2(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y - 35.0f);
        isMove = true;

    }


    public void SetDestination(Vector2 _v2)
    {
        destination = _v2;
    }

    public void SetDuration(float _seconds)
    {
        durationTimer.SetDuration(_seconds);
        ObjectManager.Instance.PushObjectToPool(gameObject, _seconds + 4.0f );

    }




}
