/*
 * Spawns pooled mice at random intervals and at random spots. waitTimer is built active, and Start
 * gives it a first duration of 3–5 seconds. Each time it runs out, CreateMouse takes a white or
 * grey mouse from the pool and places it at one of four start points. CreateMouse then sends the
 * mouse 35 units up over 1–3 seconds and sets the next interval.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseMaker : MonoBehaviour
{
    private TimedTask2 waitTimer = new TimedTask2(true, 4f);

    private void Start ()
    {
        waitTimer.SetDuration(Random.Range(3f, 5f));
    }
	
	
    private void Update ()
    {        
        if(waitTimer.GetActive())
        {
            waitTimer.AddTime();
            if(waitTimer.IsTimeUp())
            {
                waitTimer.Reset();

                // Create Mouse
                CreateMouse();
            }
        }
	}

    public void CreateMouse()
    {
        // Create Mouse
        float waitDuration = UnityEngine.Random.Range(3f, 5f);
        float moveDuration = UnityEngine.Random.Range(1f, 3f);

        Mouse mouse = null;
        // The float range includes both ends, so values up to 5 pick white, which is about half
        // the time.
        float colorRate = Random.Range(0f, 10f);
        if(colorRate <= 5f)
        {
            mouse = (Mouse)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTMOUSEWHITE).mainBehaviour;
        }
        else
        {
            mouse = (Mouse)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTMOUSEGREY).mainBehaviour;
        }
        Vector2 newStartPosition = Vector2.zero;
        // The integer range excludes 40, giving 0–39: 0–10 is 11 values, 11–20 and 21–30 are 10
        // each, and 31–39 is 9, so the leftmost point is slightly favoured and the last branch
        // catches all the rest.
        int index = Random.Range(0, 40);
        if (index <= 10)
        {
            newStartPosition = new Vector2(-637, -320);
        }
        else if (index <= 20)
        {
            newStartPosition = new Vector2(-354, -370);
        }
        else if (index <= 30)
        {
            newStartPosition = new Vector2(140, -289);
        }
        else if (index <= 40)
        {
            newStartPosition = new Vector2(684, -360);
        }

        mouse.transform.SetParent(UIManager.Instance.MouseBox.transform);
        mouse.GetComponent<RectTransform>().anchoredPosition = newStartPosition;
        // The mouse rises 35 units straight up from where it starts.
        mouse.SetDestination(new Vector2(newStartPosition.x, (newStartPosition.y + 35)));
        mouse.isMove = true;
        mouse.SetDuration(moveDuration);

        // Next round time counter
        waitTimer.SetDuration(waitDuration + moveDuration);
    }
}
