/*
 * Fades a pooled sprite out along a cosine curve and then returns it to the pool. SetDuration
 * switches to the additive material, sets full alpha and starts durationTimer. Each frame, Update
 * sets alpha from the elapsed fraction and then advances the timer. When time is up, the timer is
 * stopped and the object is pushed back to ObjectManager's pool.
 */
using UnityEngine;

public class CandyPointsNumber : MonoBehaviour
{
    private SpriteRenderer sr;
    private Color color = Color.white;
    private TimedTask2 durationTimer = new TimedTask2(false, 0.5f);
	
    void Start ()
    {
        sr = this.GetComponent<SpriteRenderer>();
    }
	
    void Update ()
    {
		if(durationTimer.GetActive())
        {
            this.FadeOut();
            durationTimer.AddTime();
            if(durationTimer.IsTimeUp())
            {
                durationTimer.Reset();
                durationTimer.SetActive(false);
                this.FadeOutFinished();
            }
        }		
	}
    public void SetDuration(float _second)
    {
        if (this.sr == null)
        {
            this.sr = this.GetComponent<SpriteRenderer>();
        }
        sr.material = ConfigManager.Instance.additiveMaterial;
        // The sprite starts fully opaque, because a pooled object may come back with its last
        // alpha near zero.
        this.SetAlpha(1);
        durationTimer.SetDuration(_second);
        durationTimer.SetActive(true);
    }
    public void FadeOut()
    {
        // The elapsed fraction maps onto 0..π/2: at 0.25s of 0.5s, multi is π/4 and alpha is
        // cos(π/4) ≈ 0.71; at the full duration, alpha is 0.
        float multi = (durationTimer.GetTime() / durationTimer.GetDuration()) * (Mathf.PI / 2f);
        float alpha = Mathf.Cos(multi);
        this.SetAlpha(alpha);
    }
    public void FadeOutFinished()
    {
        ObjectManager.Instance.PushObjectToPool(this.gameObject);
    }
    public void SetAlpha(float _alpha)
    {
        // Values outside 0..1 are ignored and the previous alpha stays; this happens when elapsed
        // time passes the duration, which makes the cosine negative.
        if(_alpha < 0 || _alpha > 1)
        {
            return;
        }
        if (this.sr == null)
        {
            this.sr = this.GetComponent<SpriteRenderer>();
        }

        // Copies the sprite's current RGB so that only the alpha changes.
        this.color.r = sr.color.r;
        this.color.g = sr.color.g;
        this.color.b = sr.color.b;
        this.color.a = _alpha;
        this.sr.color = this.color;
    }
}
