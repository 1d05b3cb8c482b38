/*
 * Controls a pooled candy pickup. When it appears it first scales up over 0.2 seconds. After that,
 * one movement mode runs each frame: emitted toward a point, flying to a snake head, or attracted
 * to a head. During unpaused play its lifetime counts down, and it shrinks in the last 0.2
 * seconds. It then goes back to the object pool, and ResetCandy restores its defaults before each
 * return.
 */
using UnityEngine;

public class Candy : MonoBehaviour
{
    public float attractSpeed;

    /// <summary>
    /// Movement states. Update checks them in the order emitted, fly, attracted, spread, so only
    /// the first one that is set moves the candy in a frame.
    /// </summary>
    public bool isLargeCandy = false;
    public bool isAttractted = false;
    public bool isSpreaded = false;
    public bool isFly = false;
    public bool isEmitted = false;

    public SnakeHead attractSnakeHead = null;
    public SnakeHead flySnakeHead = null;

    public Collider2D collider;

    /// <summary>
    /// Units per second while flying to flySnakeHead.
    /// </summary>
    float flySpeed = 350.0f;

    /// <summary>
    /// Units per second while moving to emitPosition.
    /// </summary>
    float emitSpeed = 950.0f;

    public int points = 5;
    public float duration = 10.0f;
    public float durationTick = 10.0f;

    float _energy = 0.1f;
    public float Energy
    {
        get
        {
            return _energy;
        }

        set
        {
            _energy = value;
        }
    }

    public Vector3 emitPosition = Vector3.zero;
    public float emitScale = 1;
    public int flySnakeID = -1;
    public int snakeID = -1;

    public float scaleTo = 1;

    /// <summary>
    /// Drives the 0.2-second scale-up when the candy appears. It is active from construction and is
    /// re-armed by ResetCandy.
    /// </summary>
    public TimedTask2 bornDelayTimer = new TimedTask2(true, 0.2f);

    public void ResetCandy()
    {
        points = 5;
        duration = 10;
        durationTick = 10;
        _energy = 0.1f;

        isLargeCandy = false;
        isAttractted = false;
        isSpreaded = false;
        isFly = false;
        isEmitted = false;
        emitPosition = Vector3.zero;
        emitScale = 1;

        attractSnakeHead = null;
        flySnakeHead = null;
        flySnakeID = -1;

        scaleTo = 1;

        bornDelayTimer.SetActive(true);

        this.transform.localScale = new Vector3(1, 1, 1);
    }

    public void SetAttractSpeed(float _speed)
    {
        attractSpeed = _speed;
    }

    /// <summary>
    /// Sets both values, so the countdown restarts at the full lifetime.
    /// </summary>
    public void SetDuration(float _second)
    {
        duration = _second;
        durationTick = duration;
    }

    // Use this for initialization
    void Start()
    {
        collider = this.GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // The born animation blocks all movement until it finishes.
        if (bornDelayTimer.GetActive())
        {
            BornAnimation();
        }
        else if (isEmitted)
        {
            EmitMove();
        }
        else if (isFly)
        {
            FlyMove();
        }
        else if (isAttractted)
        {
            AttractMove();
        }
        else if (isSpreaded)
        {
            SpreadMove();
        }

        // Lifetime only counts down while a level is being played and not paused.
        if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
        { 
            if (!LevelManager.Instance.isPaused)
            {
                CandyDuration();
            }            
        }
        
    }

    public void CandyDuration()
    {
        durationTick -= Time.deltaTime;
        // In the last 0.2 seconds the scale shrinks linearly. For example, with scaleTo 2 and 0.1
        // seconds left, the ratio is 0.5 and the scale is 1.
        if (durationTick > 0 && durationTick <= 0.2f)
        {
            float ratio = durationTick / 0.2f;
            float scaleRate = ratio * scaleTo;
            transform.localScale = new Vector3(scaleRate, scaleRate, 1);
        }
        else if (durationTick <= 0)
        {
            // The candy is reset before it is pooled, so the next fetch starts from default
            // values.
            durationTick = 0;
            ResetCandy();
            ObjectManager.Instance.PushObjectToPool(this.gameObject);
        }        
    }

    public void EmitMove()
    {
        // Distance is compared squared to avoid a square root; the candy has arrived once it is
        // within 1 unit of emitPosition.
        float diffsqrMagnitude = (emitPosition - transform.position).sqrMagnitude;

        if (diffsqrMagnitude > 1.0f)
        {
            var step = emitSpeed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(this.transform.position, emitPosition, step);
            if (transform.localScale.x < emitScale)
            {
                // Grows 10% a frame while below emitScale. The exact emitScale is set on arrival,
                // since the growth can overshoot it.
                this.transform.localScale = new Vector3(this.transform.localScale.x * 1.1f, this.transform.localScale.y * 1.1f, 1);
            }
        }
        else
        {
            isEmitted = false;
            if (collider == null)
            {
                collider = this.GetComponent<CircleCollider2D>();
            }
            // On arrival the collider stops being a trigger. OnTriggerEnter2D only acts while
            // isEmitted, so only a wall hit before arrival sends the candy back to the pool.
            collider.isTrigger = false;

            this.transform.localScale = new Vector3(emitScale, emitScale, 1);
        }
    }

    public void AttractMove()
    {
        if (attractSnakeHead == null)
        {
            return;
        }

        float diffsqrMagnitude = (attractSnakeHead.transform.position - transform.position).sqrMagnitude;
        // Squared threshold made of the head collider radius times the head's x scale, plus
        // mouthRadius, plus a 50-unit margin. For example, radius 10, scale 2 and mouth 20 give
        // (20 + 20 + 50)² = 8100.
        float criteria = Mathf.Pow((attractSnakeHead.circleCollider2D.radius * attractSnakeHead.transform.localScale.x) + attractSnakeHead.mouthRadius + 50, 2); //secure move

        var step = attractSpeed * Time.deltaTime;
        if (diffsqrMagnitude > criteria)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, attractSnakeHead.transform.position, step);
        }
        else
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, attractSnakeHead.transform.position, step);
            // Within that range the candy also shrinks 2% per frame while it keeps moving toward
            // the head.
            this.transform.localScale = new Vector3(this.transform.localScale.x * 0.98f, this.transform.localScale.y * 0.98f, 1);
        }
    }

    public void SpreadMove()
    {

    }

    public void FlyMove()
    {
        // The fly ends if the target head is null, its snakeID differs from the recorded
        // flySnakeID, or its object is inactive.
        if (flySnakeHead == null)
        {
            isFly = false;
            return;
        }

        if (flySnakeID != flySnakeHead.snakeID)
        {
            isFly = false;
            return;
        }

        if (!flySnakeHead.gameObject.activeSelf)
        {
            isFly = false;
            return;
        }

        float diffsqrMagnitude = (flySnakeHead.transform.position - transform.position).sqrMagnitude;
        
        // 10000 is 100 units squared. Beyond 100 units the candy only moves. Between 2 and 100
        // units it also shrinks 10% per frame until its scale is about 0.2. Within 2 units the fly
        // ends.
        if (diffsqrMagnitude > 10000)
        {
            var step = flySpeed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(this.transform.position, flySnakeHead.transform.position, step);
        }
        else if (diffsqrMagnitude > 4 && diffsqrMagnitude <= 10000)
        {
            var step = flySpeed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(this.transform.position, flySnakeHead.transform.position, step);
            if (transform.localScale.x > 0.2f)
            {
                this.transform.localScale = new Vector3(this.transform.localScale.x * 0.9f, this.transform.localScale.y * 0.9f, 1);
            }
        }
        else
        {
            isFly = false;
            flySnakeHead = null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("CustomWall") && isEmitted)
        {            
            ResetCandy();
            ObjectManager.Instance.PushObjectToPool(this.gameObject);
        }
    }

    /// <summary>
    /// Pushes the candy away from objects on WallLayer within 100 units. Each wall adds a 100-unit
    /// vector pointing from its centre toward the candy. The candy then moves toward the summed
    /// point at attractSpeed.
    /// </summary>
    public void CheckWall()
    {
        Vector3 dirToMove = Vector3.zero;
        Collider2D[] results;

        float radius = 100.0f;
        int wallLayer = LayerMask.NameToLayer("WallLayer");
        int layerMask = 1 << wallLayer;
        results = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius, layerMask);

        int outerWallCount = 0;
        foreach (var col in results)
        {
            float d = 100.0f;
            Vector3 dxy = (transform.position - col.transform.position).normalized * d;
            dirToMove += dxy;
            outerWallCount++;
        }

        if (outerWallCount != 0)
        {
            Vector3 newPos = transform.position + dirToMove;
            var step = attractSpeed * Time.deltaTime;
            this.transform.position = Vector3.MoveTowards(this.transform.position, newPos, step);
        }        
    }

    public void BornAnimation()
    {
        // Scale follows the elapsed share of the timer; at 0.1 of 0.2 seconds with scaleTo 1, the
        // scale is 0.5. The scale is set before this frame's time is added, so the first frame
        // shows scale 0.
        float ratio = bornDelayTimer.GetTime() / bornDelayTimer.GetDuration();
        float scaleRate = ratio * scaleTo;
        transform.localScale = new Vector3(scaleRate, scaleRate, 1);

        bornDelayTimer.AddTime();
        if (bornDelayTimer.IsTimeUp())
        {
            // The timer is reset and turned off so ResetCandy can re-arm it from zero, and the
            // final scale is set exactly to scaleTo.
            bornDelayTimer.Reset();
            bornDelayTimer.SetActive(false);
            transform.localScale = new Vector3(scaleTo, scaleTo, 1);
        }
        
    }
}
