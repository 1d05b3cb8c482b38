/*
 * Controls one snake, player or computer-driven, as a head object that owns a list of pooled body
 * segments. Each frame Update runs SnakeControl, which turns surplus or missing energy into at
 * most one added or removed segment per frame. It then eases spacing, scale and, for the player,
 * camera size toward their targets, steers the head, pushes the new position onto headPath and
 * places every segment along that path. FixedUpdate separately tests distance hits against other
 * snakes' segments and against power-ups, while trigger contacts handle heads, candy and any other
 * collider. SnakeDie hands off death effects and candy, then ResetSnakeHead, SnakeBodyDead and the
 * object pool release everything for reuse, and a reset snake starts shielded by bubbleTimer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnakeHead : MonoBehaviour
{
	/// <summary>
	/// Key for relive bookkeeping: PushSnakeData passes it to AdjustEnemyReliveDelay and pushes it
	/// onto GameManager's reliveSnakeStack; ResetSnakeHead puts it back to -1.
	/// </summary>
	public int id = -1;
    /// <summary>
    /// Current heading in the XY plane; Start sets it to +x and Movement rotates it toward
    /// destination by at most the turn allowed this frame.
    /// </summary>
    public Vector3 headDirection;
	/// <summary>
	/// World-space steering target; for the player Movement overwrites it from the mouse each frame
	/// in play-level state, for other snakes it keeps whatever was assigned to it, and its z is
	/// zeroed before use.
	/// </summary>
	public Vector3 destination;

	public bool isPlayer;

	public Vector3 startPosition = Vector3.zero;
	public string skinID = "1";
	public SKINSIZE skinSize = SKINSIZE.Small;

	public bool canGrow;

	/// <summary>
	/// Only read for non-player snakes: when true, SnakeDie queues this snake's id for relive
	/// through PushSnakeData.
	/// </summary>
	public bool relive;
	public float reliveDelay = 0.1f;
	public float reliveDelayDelta;
	public int startSegments = -1;

	public float energy;
	public float growRate = 0.1f;
	public int maxLength = 50;

	public bool canHide;

	public int teamID = -1;

    /// <summary>
    /// Any of the three boss flags makes SnakeDie play the boss death sound instead of the normal
    /// one.
    /// </summary>
    public bool bSmallBoss;
    public bool bMiddleBoss;
    public bool bLargeBoss;

    public PowerUpAbility powerUpAbility = new PowerUpAbility();
	public HatchCandyAbility hatchCandyAbility = new HatchCandyAbility();

	public float bombSpeed;
	public Vector3 bombDest = Vector3.zero;

	public RectTransform mapPointRectTransform;

	public int snakeID;

	public bool canRevenge;
	public SnakeHead revengeSnakeHead;

	/// <summary>
	/// While active, CheckMouthUpEffect replays the mouth animation and absorb sound each time this
	/// timer runs out, so it repeats until deactivated.
	/// </summary>
	public TimedTask2 mouthUpEffectTimer = new TimedTask2(false, 2.0f);

	/// <summary>
	/// First blink comes after the initial duration of 5; after each blink BlinkingEye draws a new
	/// duration from Random.Range(5, 10).
	/// </summary>
	private TimedTask2 blinkingEyeTimer = new TimedTask2(true, 5.0f);

    /// <summary>
    /// Looked up in Awake from the child named "Point light"; SetLight and ChangeLight do nothing
    /// while it is null.
    /// </summary>
    public Light light;
	public LIGHTCOLOR lightColor;
	public int fireFly;
	/// <summary>
	/// Set by EatOneStrongMagnet; together with strongMagnetNumber it enables and widens the
	/// power-up pull in AttractPowerUps.
	/// </summary>
	public bool hasStrongMagnet;
	public int strongMagnetNumber;

	//world member
	public float lineSpeed = 130.0f;
	public float angleSpeed = 450.0f;

	/// <summary>
	/// Trail of head positions with the newest at First; Movement adds one point per moved frame
	/// and CalcBodyPosition drops every node beyond the one the tail was placed on, so the path
	/// stays about as long as the body.
	/// </summary>
	public LinkedList<Vector3> headPath = new LinkedList<Vector3>();
	/// <summary>
	/// Segments ordered from the head to the tail: segment i follows at (i + 1) * snakeSize along
	/// headPath and only the last one has isTail set.
	/// </summary>
	public List<SnakeBody> bodyList = new List<SnakeBody>();

	/// <summary>
	/// Reused result buffer for Physics2D.OverlapCircleNonAlloc in AttractCandy; at most 512
	/// overlapping candies are seen per call.
	/// </summary>
	private Collider2D[] colliders = new Collider2D[512];
	public Dictionary<Collider2D, int> colliderDict = new Dictionary<Collider2D, int>();

	private TimedTask2 hatchCandyTimer = new TimedTask2(false, 1.0f);

	public CircleCollider2D circleCollider2D;
	/// <summary>
	/// Compared against ConfigManager's snakeMouthRadiusMedia in CheckMouthUpEffect to pick the
	/// small or large animation; AttractCandy computes its own local radius and does not read this
	/// field.
	/// </summary>
	public float mouthRadius;

	public float lightValue = 200.0f;
	public float lightFadeSpeed = 5.0f;

	private Color colorWhite = new Color32(255, 255, 255, 255);
	private Color colorRed = new Color32(255, 127, 127, 255);
	private Color colorGreen = new Color32(127, 255, 128, 255);
	private Color colorBlue = new Color32(127, 142, 255, 255);

	/// <summary>
	/// When set, SnakeControl skips movement, segment placement, the bubble countdown and the
	/// play-level timers, but still runs growth, ranking, fading and attraction.
	/// </summary>
	public bool isStop;

	/// <summary>
	/// Guards GrowUp from restarting the segment pulse while one wave is still travelling down the
	/// body.
	/// </summary>
	private bool oneGrowScaleAnimation;
	/// <summary>
	/// True while GrowScaleAnimation is stepping frames on the current segment; it goes false
	/// during the short delay between segments.
	/// </summary>
	private bool isGrowScaleAnimation;
	private int growScaleAnimationBodyID;
	private TimedTask2 growScaleAnimationDelayTimer = new TimedTask2(false, 0.01f);

	private Transform bubbleTransform;
	/// <summary>
	/// While active the snake is shielded: FixedUpdate skips collision checks, trigger hits with
	/// heads and candy are ignored, candy and power-ups are not attracted, and other snakes skip
	/// this snake's segments. ResetSnakeHead turns it on, so every reused snake starts shielded.
	/// </summary>
	public TimedTask2 bubbleTimer = new TimedTask2(true, 1.5f);

	//grow
	public float snakeSize = 12;
	public float snakeSizeTo = 12;

	/// <summary>
	/// Scale actually applied to the head and all segments; GrowScale moves it toward snakeScaleTo
	/// at ConfigManager.scaleSpeed per second.
	/// </summary>
	private float currentScale = 0.5f;
	public float snakeScaleTo = 1.0f;

	/// <summary>
	/// Target orthographic size that GrowCameraZoom eases the main camera toward, used only for the
	/// player.
	/// </summary>
	public float cameraZoomSizeTo = 384;

	/// <summary>
	/// currentEnergy is the live value changed by eating and by CalcSpeedUpEnergy, while lastEnergy
	/// trails it in steps of 8 percent, and each step adds or removes one segment in CalcGrow.
	/// </summary>
	public float currentEnergy = 10;
	public float lastEnergy = 10;
	private float energyPerBody = 0.6f;

	/// <summary>
	/// Checked against StateDead by RevengeLockPlayer to drop or refuse a revenge target.
	/// </summary>
	public STATETYPE snakeState = STATETYPE.StateDead;

	/// <summary>
	/// Set by ResetSnakeHead so the first SnakeControl call after a reset skips moving the head and
	/// placing segments.
	/// </summary>
	public bool firstFrame = true;

	/// <summary>
	/// Each time this timer runs out, CalcSnakeFade moves every alpha by its fade step; the steps
	/// flip sign at 0 and 1, so the body keeps fading out and back in while canHide is set.
	/// </summary>
	private TimedTask2 bodyFadeTimer = new TimedTask2(true, 0.03f);
	private float bodyFadeStep = 0.01f;

	/// <summary>
	/// Frame counter for the segment pulse: it climbs 1 to growScaleAnimationFrameNumber, then
	/// counts back down to 0, with growScaleAnimationUpDown holding the direction.
	/// </summary>
	private int growScaleAnimationFrameID = 1;
	private int growScaleAnimationUpDown = 1;
	private int growScaleAnimationFrameNumber = 4;
	/// <summary>
	/// Per-frame scale gain of the pulse; at frame 4 a segment is drawn at currentScale * (1 + 4 *
	/// 0.09), about 1.36 times normal.
	/// </summary>
	private float growScaleAnimationScaleRate = 0.09f;

	public SpriteRenderer sr;

	public bool bEggFirst;
	private int lastLargeCandyID = -1;
	private int largeCandyIndex;
	private int largeCandyIndexTick = 1;
	private TimedTask2 largeCandySoundTimer = new TimedTask2(false, 0.08f);
	private bool isPlayingLargeCandySound;

	public int magnetNumber;

	/// <summary>
	/// When not NONE, SnakeDie spawns this item through GameLogic.CreateSnakeDeadItem.
	/// </summary>
	public OBJECTTYPE deadItem;
	/// <summary>
	/// Counts candies emitted during the current spread; CheckSpreadCandy stops at 15.
	/// </summary>
	public int emitCandyNumber;

	/// <summary>
	/// changeSkinTimer and growDownTimer are created in Start, so ChangeSkinInFly and
	/// CalcSpeedUpEnergy need Start to have run first.
	/// </summary>
	public TimedTask2 changeSkinTimer;
	private TimedTask2 growDownTimer;

    public MouthUpEffect mouthUpEffect;
    public BossParticleEffect bossParticleEffect;
    public EmitIndicatorEffect emitIndicatorEffect;
    public BlinkingEffect blinkingEffect;

    public TimedTask2 spreadCandyTimer = new TimedTask2(false, 1.0f);

    /// <summary>
    /// When true, boosting at lineSpeedHigh does not drain energy in CalcSpeedUpEnergy.
    /// </summary>
    public	bool	hasPowerUpsSpeedUp;

    /// <summary>
    /// Full reset before pooling or reuse: head state first, then every segment is returned to the
    /// pool and the list emptied.
    /// </summary>
    public	void	ResetSnake()
    {
    	ResetSnakeHead();
    	ResetSnakeBody();
    }

    /// <summary>
    /// Puts the head back to its idle defaults so a pooled object can be reused as a new snake.
    /// Speeds, sizes and the target scale become zero, so callers must set them again before the
    /// snake moves or grows. It returns every attached effect and the map marker to the pool,
    /// unlinks the player camera, drops AI attack state and clears headPath, but leaves bodyList
    /// alone.
    /// </summary>
    public	void	ResetSnakeHead()
    {
    	id = -1;
    	skinID = "1";
    	skinSize = SKINSIZE.Small;
    	reliveDelay = 0.1f;
    	reliveDelayDelta = 0;
    	energy = 0;
    	growRate = 0.1f;
    	maxLength = 50;
        bSmallBoss = false;
        bMiddleBoss = false;
        bLargeBoss = false;

    	powerUpAbility.Reset();
        
        hatchCandyAbility.Reset();

        Color spriteRendererUniformColor = new Color(1, 1, 1, 1);

        this.transform.position = Vector3.zero;

        startSegments = -1;
        startPosition = Vector3.zero;

		firstFrame = true;

		relive = false;
    	canHide = false;
    	canGrow = false;
    	canRevenge = false;
    	isStop = false;
    	revengeSnakeHead = null;

    	// With both speeds at zero a reset snake turns and moves nowhere until its speeds are
    	// assigned again.
    	lineSpeed = 0;
    	angleSpeed = 0;

    	snakeSize = 0;
		snakeSizeTo = 0;

		// currentScale becomes 0.5 and snakeScaleTo 0 while the transform shows scale one, so the
		// next GrowScale call steps currentScale toward whatever snakeScaleTo holds by then and
		// writes that to the transform.
		this.transform.localScale = Vector3.one;
		snakeScaleTo = 0;

		snakeState = STATETYPE.StateDead;

    	currentEnergy = 10;
		lastEnergy = 10;

        hasPowerUpsSpeedUp = false;

        // Restores the base mouth radius that CheckMouthUpEffect compares against.
        this.mouthRadius = ConfigManager.Instance.snakeMouthRadius;
        if (this.sr != null)
        {
        	this.sr.color = spriteRendererUniformColor;
        }
        this.spreadCandyTimer.SetDuration(1.0f);
        this.spreadCandyTimer.SetActive(false);
        this.mouthUpEffectTimer.SetActive(false);

        bEggFirst = false;
        this.lastLargeCandyID = -1;
        largeCandyIndex = 0;
        magnetNumber = 0;

        this.deadItem = OBJECTTYPE.NONE;

        this.lightValue = 200.0f;
        this.lightFadeSpeed = 5.0f;
        this.lightColor = LIGHTCOLOR.White;

		fireFly = 0;
		hasStrongMagnet = false;
		strongMagnetNumber = 0;

		growScaleAnimationDelayTimer.SetActive(false);
		oneGrowScaleAnimation = false;
		isGrowScaleAnimation = false;
		currentScale = 0.5f;
		growScaleAnimationBodyID = 0;
		growScaleAnimationFrameID = 1;
		growScaleAnimationUpDown = 1;

		bubbleTimer.SetActive(true);
		bubbleTimer.Reset();
		// Looked up on demand because a reset can run on an object whose Start has not assigned
		// this reference yet.
		if (this.bubbleTransform == null)
		{
			this.bubbleTransform = this.transform.Find("HeadBubble");
		}
		// Every reused snake starts with the small bubble shown at scale 0.5, matching the reset
		// currentScale, while bubbleTimer runs.
		this.bubbleTransform.gameObject.SetActive(true);
		this.bubbleTransform.GetComponent<SpriteRenderer>().sprite = ObjectManager.Instance.HeadBubble_s;
		this.bubbleTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);

        // Effects are returned to the pool and the references cleared so a reused head carries
        // none of them.
        if (this.mouthUpEffect != null)
        {
            this.mouthUpEffect.PlayAnimationDefault();
            ObjectManager.Instance.PushObjectToPool(this.mouthUpEffect.gameObject);
            this.mouthUpEffect = null;
        }
        if (this.bossParticleEffect != null)
        {
            this.bossParticleEffect.StopParticle();
            // Parent is cleared before pooling so the pooled effect is no longer a child of this
            // head.
            this.bossParticleEffect.transform.SetParent(null);
            ObjectManager.Instance.PushObjectToPool(this.bossParticleEffect.gameObject);
            this.bossParticleEffect = null;
        }
        if (this.emitIndicatorEffect != null)
        {
            this.emitIndicatorEffect.transform.SetParent(null);
            ObjectManager.Instance.PushObjectToPool(this.emitIndicatorEffect.gameObject);
            this.emitIndicatorEffect = null;

            // The emit counter is cleared only when an indicator existed.
            this.emitCandyNumber = 0;
        }
        if (this.blinkingEffect != null)
        {
            this.blinkingEffect.OpenEye();

            this.blinkingEffect.transform.SetParent(null);
            ObjectManager.Instance.PushObjectToPool(this.blinkingEffect.gameObject);
            this.blinkingEffect = null;
        }
        if (this.mapPointRectTransform != null)
        {
        	ObjectManager.Instance.PushObjectToPool(this.mapPointRectTransform.gameObject);
        	this.mapPointRectTransform = null;
        }
        // isPlayer still holds the old role here, so the camera unlink and AI attack exit must
        // happen before it is cleared below; callers must set isPlayer again after every reset.
        if (isPlayer)
        {
        	Camera.main.GetComponent<CameraLookat>().player = null;
        }
        else
        {
        	AIControl ai = this.GetComponent<AIControl>();
        	if (ai != null)
        	{
        		if (ai.GetFSMSys().CurrentStateType == STATETYPE.StateAttack)
        		{
        			ai.GetFSMSys().ChangeState(STATETYPE.StateWander);
        		}
        	}
        }
        this.isPlayer = false;

        colliderDict.Clear();

        // Any AI component has its states cleared and is disabled, so computer snakes must be
        // re-enabled after reuse.
        AIControl aiControl = this.GetComponent<AIControl>();
        if (aiControl != null)
        {
        	aiControl.ClearStates();
        	aiControl.Disable();
        }

        // Emptying the path means CalcBodyPosition does nothing until Movement has added at least
        // two new points.
        this.headPath.Clear();
    }

    /// <summary>
    /// Tints each segment white, since fading may have changed its alpha, resets it and returns it
    /// to the pool, leaving bodyList empty.
    /// </summary>
    public	void	ResetSnakeBody()
    {
		foreach (SnakeBody body in this.bodyList)
		{
			if (body.sr != null)
			{
				body.sr.color = Color.white;
			}
			body.Reset();
			ObjectManager.Instance.PushObjectToPool(body.gameObject);
		}
		this.bodyList.Clear();
	}

	/// <summary>
	/// Shows or hides the head light and sets its colour and strength; for example SetLight(true,
	/// LIGHTCOLOR.Red) keeps the default 200, which ChangeLight turns into z -200 and range 2000.
	/// </summary>
	public void SetLight(bool _enable, LIGHTCOLOR _color, float _range = 200.0f)
	{
		if (this.light == null)
		{
			return;
		}

		this.light.gameObject.SetActive(_enable);

		this.lightValue = _range;
		this.lightColor = _color;
		this.ChangeLight();
	}

    /// <summary>
    /// Needs a child named "Point light" with a Light component; Awake runs before Start and before
    /// any reset, so the light is ready for SetLight.
    /// </summary>
    void Awake()
    {
        this.light = this.transform.Find("Point light").GetComponent<Light>();
    }

    // Use this for initialization
    void Start ()
    {
        this.headDirection = new Vector3(1, 0, 0);

		growDownTimer = new TimedTask2(true, 0.1f);
		changeSkinTimer = new TimedTask2(false, 0.03f);

		this.mouthRadius = ConfigManager.Instance.snakeMouthRadius;

		this.circleCollider2D = this.GetComponent<CircleCollider2D>();

		bubbleTransform = this.transform.Find("HeadBubble");
	}
	
	// Update is called once per frame
	void Update ()
    {
		SnakeControl();
	}

    void FixedUpdate()
    {
		// No collision checks at all while the spawn bubble is up.
		if (bubbleTimer.GetActive())
		{
            return;
		}

		CollisionDetection();
    }

    /// <summary>
    /// Per-frame driver; the whole call is skipped while the level is paused. Growth and easing
    /// come first so the segment count and spacing are settled before the head moves and segments
    /// are placed.
    /// </summary>
    public	void SnakeControl()
    {
		if (LevelManager.Instance.isPaused)
		{
			return;
		}

		this.CalcGrow();
		this.GrowFollowDistance();
		this.GrowScale();
        if (isPlayer)
        {
			this.GrowCameraZoom();
		}
        this.ChangeSkin();

		this.RevengeLockPlayer();

		// The first call after a reset only clears the flag, so nothing moves on that frame.
		if (firstFrame)
		{
			firstFrame = false;
		}
		else
		{
	        if (!isStop)
	        {
	            // Movement adds the new head point before CalcBodyPosition, so segments are placed
	            // against this frame's path.
	            this.Movement();
	            this.CalcBodyPosition();

                // The bubble counts down only while the snake is moving and not stopped.
                if (bubbleTimer.GetActive())
	            {
	            	this.BubbleDuration();
	            }

	            if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
	            {
		            this.CheckSpreadCandy();
	             	this.CheckMouthUpEffect();

		            // Player light only fades in scenes whose BackgroundID is 2, the same scenes
		            // where fireflies change the light.
		            if (LevelManager.Instance.sceneData.BackgroundID == 2)
		            {
		            	this.PlayerLightFade();
		            }

		            this.HatchCandy();

		            if (growScaleAnimationDelayTimer.GetActive())
		            {
						this.GrowScaleAnimationDelay();
		            }
		            if (isGrowScaleAnimation)
		            {
		            	this.GrowScaleAnimation();
		            }
	            }
	        }

	        // Ranking, win checks and blinking run for the player even when isStop is set.
	        if (isPlayer && StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
	        {
				this.CalcPlayerData();
				this.LevelComplete();

                this.BlinkingEye();
	        }
        }

		if (this.canHide)
		{
			this.HideBody();
		}

		// Candy and power-up pull is off while the bubble shield is active.
		if (!bubbleTimer.GetActive())
		{
            this.AttractCandy();
        	this.AttractPowerUps();
        }

        this.ChangeSkinInFly();

        this.UserInput();
    }

    /// <summary>
    /// Each time changeSkinTimer runs out one stale segment gets the new skin, so a skin change
    /// ripples from head to tail instead of happening at once.
    /// </summary>
    public void ChangeSkinInFly()
    {
    	if (this.changeSkinTimer.GetActive())
    	{
    		this.changeSkinTimer.AddTime();
    		if (this.changeSkinTimer.IsTimeUp())
    		{
    			this.changeSkinTimer.Reset();
    			this.ChangeBodySegmentSkin();
    		}
    	}
	}

    /// <summary>
    /// Updates the first segment whose skinID differs from the head's and returns. For three stale
    /// segments, three ticks update indices 0, 1 and 2, and the third turns the timer off because
    /// it was the last; a call that finds nothing stale also turns it off.
    /// </summary>
    public void ChangeBodySegmentSkin()
    {
    	int bodyCount = this.bodyList.Count;
    	for (int id = 0; id < bodyCount; id++)
    	{
    		SnakeBody snakeBody = this.bodyList[id];
    		if (snakeBody.skinID != this.skinID)
			{
				// The segment's index is passed, so each position can get its own sprite from the
				// skin.
				snakeBody.sr.sprite = SkinManager.Instance.GetBodySprite(this.skinID, id, this.skinSize);
				snakeBody.skinID = this.skinID;

				if (id == bodyCount - 1)
				{
					this.changeSkinTimer.SetActive(false);
				}
				return ;
			}
    	}
    	this.changeSkinTimer.SetActive(false);
    }

    /// <summary>
    /// Called every frame for the player: Adventure and Challenge finish once candy points are
    /// enough, TimeTrial once time is up, and any other mode never finishes here.
    /// </summary>
    public void LevelComplete()
    {
    	if (PlayerManager.Instance.gameMode == GameMode.Adventure)
		{
			if (GameManager.Instance.IsCandyPointsEnough())
			{
				UIManager.Instance.ChangeToCutSceneSuccess();
			}
		}
		else if (PlayerManager.Instance.gameMode == GameMode.TimeTrial)
		{
			if (GameManager.Instance.IsTimeUp())
			{
				UIManager.Instance.ChangeToCutSceneSuccess();
			}
		}
		else if (PlayerManager.Instance.gameMode == GameMode.Challenge)
		{
			if (GameManager.Instance.IsCandyPointsEnough())
			{
				UIManager.Instance.ChangeToCutSceneSuccess();
			}
		}
    }

	public void SetSkinID(string _skinID)
	{
		this.skinID = _skinID;
	}

	/// <summary>
	/// While the player boosts at lineSpeedHigh without the speed-up power and canGrow is set, each
	/// growDownTimer tick of 0.1 removes 0.012 energy if there are more than 6 segments. With
	/// lastEnergy 10 a shrink needs a deficit above 0.8, about 67 ticks.
	/// </summary>
	public void CalcSpeedUpEnergy()
	{
		if (this.lineSpeed == ConfigManager.Instance.lineSpeedHigh & !this.hasPowerUpsSpeedUp &
			canGrow && growDownTimer.GetActive())
		{
			growDownTimer.AddTime();
			if (growDownTimer.IsTimeUp())
			{
				growDownTimer.Reset();
				if (this.bodyList.Count > 6)
				{
					this.currentEnergy -= 0.012f;
				}
			}
		}
    }

    /// <summary>
    /// Alternative steering that lerps the transform's right axis toward the target and moves along
    /// it; it does not update headDirection.
    /// </summary>
    public void Movement2()
    {
    	if (this.isPlayer && StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
    	{
			destination = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			destination.z = 0;
		}

		Vector3 dir = destination - this.transform.position;

		this.transform.right = Vector3.Lerp(this.transform.right, dir, Time.deltaTime * angleSpeed).normalized;
		Vector3 velocity = this.transform.right * (Time.deltaTime * lineSpeed);
		this.transform.position += velocity;
        this.headPath.AddFirst(this.transform.position);
    }

    /// <summary>
    /// Turns headDirection toward destination by at most angleSpeed * deltaTime degrees, capped at
    /// the remaining angle so it never overshoots. Example: heading (1, 0), target straight above,
    /// angleSpeed 450, deltaTime 0.02 gives a 9 degree left turn. The head then moves lineSpeed *
    /// deltaTime along the new heading and the point is recorded in headPath.
    /// </summary>
    public void Movement()
	{
		if (isPlayer && !ConfigManager.Instance.isMarketVideoMode &&
            StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
		{
			destination = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		// Zeroing z keeps the angle and cross product in the XY plane, since ScreenToWorldPoint
		// returns the camera's z.
		destination = VectorTool.ZeroZAxis(destination);
        Vector3 dir = destination - this.transform.position;

        float angleToTarget = Vector2.Angle(this.headDirection, dir);
        // Sign of the cross product's z picks the turn direction; Mathf.Sign returns 1 for zero,
        // so a target dead ahead or directly behind turns counter-clockwise.
        float cross = Mathf.Sign(Vector3.Cross(this.headDirection, dir).z);
        float turnAngle = 0;
        // With allSnakeSpeedDown, computer snakes use ConfigManager's base speeds instead of their
        // own, while the player keeps its own.
        if (LevelManager.Instance.allSnakeSpeedDown && !this.isPlayer)
        {
        	turnAngle = cross * Time.deltaTime * ConfigManager.Instance.angleSpeed;
        }
        else
        {
        	turnAngle = cross * Time.deltaTime * this.angleSpeed;
        }
        if (Mathf.Abs(turnAngle) > angleToTarget)
        {
            turnAngle = cross * angleToTarget;
        }
        // headDirection and the transform rotate by the same angle so the sprite stays facing the
        // direction of travel.
        this.headDirection = Quaternion.Euler(0, 0, turnAngle) * this.headDirection;

        this.transform.Rotate(Vector3.forward, turnAngle);

        Vector3 velocity = Vector3.zero;
        if (LevelManager.Instance.allSnakeSpeedDown && !this.isPlayer)
        {
        	velocity = this.headDirection.normalized * (Time.deltaTime * ConfigManager.Instance.lineSpeed);
        }
        else
        {
        	velocity = this.headDirection.normalized * (Time.deltaTime * this.lineSpeed);
        }

        this.transform.position += velocity;
        this.headPath.AddFirst(this.transform.position);

        // The emit indicator is placed in screen space above the head and sized by body length.
        if (this.emitIndicatorEffect != null)
        {
            // Scale is 0.5 at 9 segments and gains 0.0122 per extra segment, so 50 segments give
            // 0.5 + 41 * 0.0122, about 1.0.
            float emitEffectScale = 0.5f + (this.bodyList.Count - 9) * 0.0122f;
            float bodyRadius = this.sr.sprite.rect.width / 2 * this.transform.localScale.x;
            float gapRatio = 41 * emitEffectScale;
            float gap = 25;
            // Height above the head is the head's scaled radius, plus 41 times the indicator
            // scale, plus a fixed 25 world units.
            float indicatorHeight = bodyRadius + gapRatio + gap;
            Vector3 emitEffectPosition = new Vector3(this.transform.position.x,
                                                          this.transform.position.y + indicatorHeight, this.transform.position.z);
            this.emitIndicatorEffect.transform.position = Camera.main.WorldToScreenPoint(emitEffectPosition);
            this.emitIndicatorEffect.transform.localScale = new Vector3(emitEffectScale, emitEffectScale, 1.0f);
        }
    }

    void UserInput()
    {
    }

    /// <summary>
    /// Boost speeds are applied only to the player in play-level state outside market video mode;
    /// nothing here restores the normal speeds.
    /// </summary>
    public void HighSpeed()
    {
    	if (isPlayer && !ConfigManager.Instance.isMarketVideoMode && StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
    	{
			lineSpeed = ConfigManager.Instance.lineSpeedHigh;
			angleSpeed = ConfigManager.Instance.angleSpeedHigh;
		}
    }

    /// <summary>
    /// Marks nearby candy as attracted to this head. Each magnet adds half the previous bonus, 35,
    /// 17.5, 8.75, so two magnets extend the mouth by 52.5 and the total approaches 70. The search
    /// circle is the scaled collider radius plus the configured mouth radius plus that bonus.
    /// </summary>
    public void AttractCandy()
    {
    	float extendMouthRadius = 0;
    	for (int i = 0; i < this.magnetNumber; i++)
		{
			extendMouthRadius += 35.0f * Mathf.Pow(0.5f, i);
		}

		float mouthRadiusTemp = ConfigManager.Instance.snakeMouthRadius + extendMouthRadius;
		float mouthRadius = this.circleCollider2D.radius * this.transform.localScale.x + mouthRadiusTemp;

		int candyLayer = LayerMask.NameToLayer("CandyLayer");
		int largeCandyLayer = LayerMask.NameToLayer("LargeCandyLayer");
		// Only the candy and large-candy layers are searched, so every hit should carry an
		// ExtendGameObject whose mainBehaviour is a Candy; anything else would fail the cast
		// below.
		int mask = 1 << candyLayer | 1 << largeCandyLayer;
		int numFound = Physics2D.OverlapCircleNonAlloc(this.transform.position, mouthRadius, this.colliders, mask);

		for (int i = 0; i < numFound; i++)
		{
			Collider2D col = this.colliders[i];
			ExtendGameObject eGO = col.GetComponent<ExtendGameObject>();
			Candy candy = (Candy)eGO.mainBehaviour;
			// Candy just emitted, or still in its born delay, is left alone.
			if (candy.isEmitted)
			{
				continue;
			}
			if (candy.bornDelayTimer.GetActive())
			{
				continue;
			}
			candy.isAttractted = true;
            // Pull speed grows with the mouth radius but never drops below 400.
            candy.SetAttractSpeed(Mathf.Max(mouthRadiusTemp * 8, 400));
			candy.attractSnakeHead = this;
		}
    }

    /// <summary>
    /// Same radius formula as AttractCandy but counted with strongMagnetNumber; the actual pull is
    /// done by SensorSystem.AttrackCandyPowerUps, and only after a strong magnet was eaten.
    /// </summary>
    public void AttractPowerUps()
    {
    	if (!this.hasStrongMagnet)
    	{
    		return;
    	}

    	float extendMouthRadius = 0;
    	for (int i = 0; i < this.strongMagnetNumber; i++)
		{
			extendMouthRadius += 35.0f * Mathf.Pow(0.5f, i);
		}

		float mouthRadiusTemp = ConfigManager.Instance.snakeMouthRadius + extendMouthRadius;
		float mouthRadius = this.circleCollider2D.radius * this.transform.localScale.x + mouthRadiusTemp;

        SensorSystem.AttrackCandyPowerUps(this, mouthRadius);
    }

	/// <summary>
	/// Trigger contacts are handled in order: another snake head, then candy, and any other
	/// collider that reaches the end kills this snake as a wall hit. Nothing happens outside
	/// play-level state or on an inactive object.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
        if (!this.gameObject.activeSelf)
		{
			return;
		}

		if (StateManager.Instance.GetGameStateSystem().CurrentStateType != GAMESTATETYPE.GameStatePlayLevel)
		{
			return;
		}

		//hit head
		if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
		{
			SnakeHead head = other.GetComponent<SnakeHead>();
			if (head != null)
			{
				// A shielded head on either side cancels the head-on kill.
				if (this.bubbleTimer.GetActive() || head.bubbleTimer.GetActive())
				{
					return;
				}
				// In team mode heads of the same team pass through each other; teamID -1 never
				// counts as a team.
				if (LevelManager.Instance.sceneData.IsTeamMode &&
					head.teamID == this.teamID && this.teamID != -1)
				{
					return;
				}
				// Only this snake dies here; the other head gets its own trigger call.
				this.SnakeDie(head, "by head");
				return;
			}
		}

		//hit candy
		Candy candy = other.GetComponent<Candy>();
		if (candy != null)
		{
			// Candy touched while shielded returns without eating, so it cannot fall through to
			// the wall case.
			if (bubbleTimer.GetActive())
			{
				return;
			}
			GameLogic.SnakeHitCandy(candy, this);
			return;
		}

		//hit wall
		if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel)
		{
			this.SnakeDie(null, "by wall");
			return;
		}
	}

	/// <summary>
	/// Moves lastEnergy toward currentEnergy by at most 8 percent of lastEnergy per call, growing
	/// or shrinking one segment per step. Example: lastEnergy 10, currentEnergy 12 gives delta 2
	/// &gt; 0.8, so lastEnergy becomes 10.8 with one new segment; next frame 1.2 &gt; 0.864 gives
	/// 11.664 and another; then 0.336 is too small.
	/// </summary>
	public void CalcGrow()
	{
		//如果身体 > 100 那么能量不增加
		if (this.bodyList.Count > 100 && this.currentEnergy > this.lastEnergy)
		{
			this.currentEnergy = this.lastEnergy;
		}
		// Below 6 segments energy is not allowed to fall under lastEnergy, so the snake never
		// shrinks from there.
		if (this.bodyList.Count < 6 && this.currentEnergy < this.lastEnergy)
		{
			this.currentEnergy = this.lastEnergy;
		}

		float bigDelta = this.currentEnergy - this.lastEnergy;
		float bigGrowUpValue = this.lastEnergy * 0.08f;
		float bigGrowDownValue = this.lastEnergy * 0.08f;

		if (bigDelta > bigGrowUpValue)
		{
			this.lastEnergy += bigGrowUpValue;
			this.GrowUp();
		}
		else if (bigDelta < 0 && Mathf.Abs(bigDelta) > bigGrowDownValue)
		{
			this.lastEnergy -= bigGrowDownValue;
			this.GrowDown();
		}
	}

	/// <summary>
	/// One growth step: scale target times 1.025, one new tail segment, spacing times 1.023, camera
	/// target times 1.002, and for the player a small speed gain.
	/// </summary>
	public void GrowUp()
	{
		this.SetScaleTo(this.snakeScaleTo * 1.025f);
		this.GrowLength(true);
		if (!this.oneGrowScaleAnimation)
		{
			this.StartGrowScaleAnimation();
		}

		this.SetSizeTo(this.snakeSizeTo * 1.023f);
        this.SetCameraZoomSizeTo(this.cameraZoomSizeTo * 1.002f);
        if (isPlayer)
    	{
    		this.AddSpeed();
    	}
	}

	/// <summary>
	/// One shrink step, mirroring GrowUp: the scale and spacing targets shrink and the tail segment
	/// is removed if at least two remain. Below 6 segments lineSpeed falls back to the configured
	/// base, and the camera target never goes below normalCameraSize.
	/// </summary>
	public void GrowDown()
	{
		this.SetScaleTo(this.snakeScaleTo *0.975f);
		this.GrowLength(false);
		if (this.bodyList.Count < 6)
		{
        	this.lineSpeed = ConfigManager.Instance.lineSpeed;
		}

		this.SetSizeTo(this.snakeSizeTo*0.977f);
		float cameraSizeTemp = Mathf.Max(this.cameraZoomSizeTo * 0.998f, ConfigManager.Instance.normalCameraSize);
		this.SetCameraZoomSizeTo(cameraSizeTemp);
	}

	/// <summary>
	/// Sets the target that GrowFollowDistance eases toward, larger in GrowUp and smaller in
	/// GrowDown.
	/// </summary>
	public void SetSizeTo(float _sizeTo)
    {
        this.snakeSizeTo = _sizeTo;
    }

	/// <summary>
	/// Sets the target that GrowScale eases toward, larger in GrowUp and smaller in GrowDown.
	/// </summary>
	public void SetScaleTo(float _scaleTo)
    {
        this.snakeScaleTo = _scaleTo;
    }

	/// <summary>
	/// Only GrowCameraZoom reads this, and only for the player.
	/// </summary>
	public void SetCameraZoomSizeTo(float _sizeTo)
	{
		this.cameraZoomSizeTo = _sizeTo;
	}

    /// <summary>
    /// Kills this snake. For the player it flags death, starts the relive timer, records the relive
    /// length and marks the map. It then spawns effects, candy and any dead item and plays the
    /// death sound. Last it resets the head, releases the segments, removes the snake from
    /// allSnakesList and pools the object. Every isPlayer check and use of headPath must stay
    /// before ResetSnakeHead, which clears both.
    /// </summary>
    public void SnakeDie(SnakeHead _killedBySnakeHead = null, string _byWhat = "none")
	{
		if (isPlayer)
		{
			PlayerManager.Instance.isPlayerDead = true;


			GameStatePlayLevel playLevelState = (GameStatePlayLevel)StateManager.Instance.GetGameStateSystem().GetState(GAMESTATETYPE.GameStatePlayLevel);
			playLevelState.relivePlayerTimer.SetActive(true);

			// The relive delay changes by reliveDelayDelta on each death and is floored at 0.
			LevelManager.Instance.player.reliveDelay += LevelManager.Instance.player.reliveDelayDelta;
			if (LevelManager.Instance.player.reliveDelay <= 0)
			{
				LevelManager.Instance.player.reliveDelay = 0;
			}

			//centipede
			if (this.canGrow)
			{
				// Relive length is 75 percent of the body, rounded up, before level 17 and 85
				// percent from then on, never below player.segments; for example 21 segments gives
				// ceil(15.75) = 16.
				int reliveLengthTemp = 9;
				if (PlayerManager.Instance.currentLevelID < 17)
				{
					reliveLengthTemp = Mathf.CeilToInt(this.bodyList.Count * 0.75f);
				}
				else
				{
					reliveLengthTemp = Mathf.CeilToInt(this.bodyList.Count * 0.85f);
				}
				if (reliveLengthTemp < LevelManager.Instance.player.segments)
				{
					reliveLengthTemp = LevelManager.Instance.player.segments;
				}
				LevelManager.Instance.player.reliveLength = reliveLengthTemp;
			}

			// The first death creates the red cross marker on the map; later deaths reuse it and
			// restart its display timer.
			if (UIManager.Instance.mapRedCrossRectTransform == null)
			{
				PlayerManager.Instance.lastPlayerDeadPosition = this.transform.position;

				UIManager.Instance.showRedCrossTimer.SetActive(true);
				ExtendGameObject eGOTemp = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPREDCROSS);
				UIManager.Instance.mapRedCrossRectTransform = eGOTemp.GetComponent<RectTransform>();
				eGOTemp.transform.SetParent(UIManager.Instance.toolBarMap.transform);
			}
			else
			{
				PlayerManager.Instance.lastPlayerDeadPosition = this.transform.position;

                UIManager.Instance.showRedCrossTimer.Reset();
         		UIManager.Instance.showRedCrossTimer.SetActive(true);
			}
		}
		else
		{
			if (this.relive)
			{
				this.PushSnakeData(_killedBySnakeHead);
			}
		}

		//dead effect
		if (this.bodyList.Count < 13)
		{
			GameLogic.CreateSnakeDeadParticleSys(this.transform.position, 1);
		}
		else if (this.bodyList.Count >= 13 && this.bodyList.Count < 29)
		{
			GameLogic.CreateSnakeDeadParticleSys(this.transform.position, 2);
		}
		else if (this.bodyList.Count >= 29 && this.bodyList.Count < 51)
		{
			GameLogic.CreateSnakeDeadParticleSys(this.transform.position, 3);
		}
		else
		{
			GameLogic.CreateSnakeDeadParticleSys(this.transform.position, 3);
		}

		//dead candy
		if (LevelManager.Instance.sceneData.DeadCandy)
		{
			// Dead candy is spread along headPath, which is still intact at this point.
			GameManager.Instance.SpreadDeadCandy(this.headPath, this, _killedBySnakeHead);
		}

		//dead item
		if (this.deadItem != OBJECTTYPE.NONE)
		{
			GameLogic.CreateSnakeDeadItem(this);
		}

        if (this.bSmallBoss || this.bMiddleBoss || this.bLargeBoss)
        {
            SoundManager.Instance.PlayBossDead(this.transform.position);
        }
        else
		{
			SoundManager.Instance.PlaySnakeDead(this.transform.position);
		}

		if (isPlayer)
		{
			Camera.main.GetComponent<CameraLookat>().SetCameraShake(0.1f);
		}

		this.ResetSnakeHead();
		this.SnakeBodyDead();
		ObjectManager.Instance.allSnakesList.Remove(this);
		ObjectManager.Instance.PushObjectToPool(this.gameObject);
	}

	/// <summary>
	/// Hands each segment to PrepareToDead and forgets it; unlike ResetSnakeBody, nothing is pooled
	/// here.
	/// </summary>
	public void SnakeBodyDead()
	{
		foreach (SnakeBody body in this.bodyList)
		{
			body.PrepareToDead();
		}
		this.bodyList.Clear();
	}

	/// <summary>
	/// Adjusts this enemy's relive delay, then queues its id on GameManager's reliveSnakeStack.
	/// </summary>
	public void PushSnakeData(SnakeHead _killedBySnakeHead)
	{
		LevelManager.Instance.AdjustEnemyReliveDelay(this.id);

		GameManager.Instance.reliveSnakeStack.Push(this.id);
	}

	/// <summary>
	/// Adds num tail segments one at a time; zero or negative adds none.
	/// </summary>
	public void AddBody(int num)
	{
		for (int i = 0; i < num; i++)
		{
			this.AddSnakeBody();
		}
	}

	/// <summary>
	/// Takes a segment from the pool and appends it as the new tail. It gets the sprite for its
	/// index, followDistance (count + 1) * snakeSize, for example 36 for the third segment at size
	/// 12, the head's scale, team and snake ids, and a collider radius of half its sprite width
	/// times the head's scale.
	/// </summary>
	private void AddSnakeBody()
	{
    	float currentSize = this.snakeSize;

        ExtendGameObject eGO = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.SNAKEBODY);
        // This local sr is the new segment's renderer and hides the head's sr field for the rest
        // of the method.
        SpriteRenderer sr = eGO.spriteRenderer;
		SnakeBody snakeBody = (SnakeBody)eGO.mainBehaviour;
        snakeBody.sr = sr;
		snakeBody.sr.sprite = SkinManager.Instance.GetBodySprite(this.skinID, this.bodyList.Count, this.skinSize);
		snakeBody.SetAlpha(1.0f);
		snakeBody.colliderRadius = sr.sprite.rect.width / 2;
		snakeBody.rigidBody = eGO.GetComponent<Rigidbody2D>();
		snakeBody.followDistance = (this.bodyList.Count + 1) * currentSize;
		snakeBody.isTail = true;
		snakeBody.head = this;
		snakeBody.snakeID = this.snakeID;
		snakeBody.teamID = this.teamID;
		snakeBody.transform.localScale = this.transform.localScale;

		snakeBody.colliderRadius = snakeBody.colliderRadius * this.transform.localScale.x;

		snakeBody.skinID = this.skinID;

		// Each later segment gets a lower sorting order, so it draws behind the segments in front
		// of it.
		sr.sortingOrder = -(this.bodyList.Count + 1);

		//auto fade region
		if (this.canHide)
		{
			float fadeAlpha = 1.0f;
			if (this.bodyList.Count <= 0)
			{
				// For the first segment the base is the new segment's own alpha and the head's
				// fade step, because sr here is the local renderer.
				fadeAlpha = sr.color.a - this.bodyFadeStep * 5;
				if (fadeAlpha > 1.0f)
				{
					fadeAlpha = 1.0f;
					snakeBody.bodyFadeStep = Mathf.Abs(snakeBody.bodyFadeStep);
				}
				if (fadeAlpha < 0.0f)
				{
					fadeAlpha = 0.0f;
					snakeBody.bodyFadeStep = -1 * Mathf.Abs(snakeBody.bodyFadeStep);
				}
			}
			else
			{
				fadeAlpha = this.bodyList[this.bodyList.Count - 1].sr.color.a - this.bodyList[this.bodyList.Count - 1].bodyFadeStep * 5;
				if (fadeAlpha > 1.0f)
				{
					fadeAlpha = 1.0f;
					snakeBody.bodyFadeStep = Mathf.Abs(snakeBody.bodyFadeStep);
				}
				if (fadeAlpha < 0.0f)
				{
					fadeAlpha = 0.0f;
					snakeBody.bodyFadeStep = -1 * Mathf.Abs(snakeBody.bodyFadeStep);
				}
			}

			Color fadeColor = new Color(sr.color.r, sr.color.g, sr.color.b, fadeAlpha);
			sr.color = fadeColor;
		}

		// The new segment starts on the current tail, or on the head if there is none, and
		// CalcBodyPosition moves it onto the path on the next moved frame.
		snakeBody.transform.position = this.transform.position;
		if (this.bodyList.Count > 0)
		{
			snakeBody.transform.position = this.bodyList[this.bodyList.Count - 1].transform.position;
		}

		// Only the segment added last keeps isTail, which CalcBodyPosition uses to trim headPath.
		foreach (SnakeBody body in this.bodyList)
		{
			body.isTail = false;
		}

		this.bodyList.Add(snakeBody);
	}

    /// <summary>
    /// Removes the tail segment, but never the last remaining one; the one before it becomes the
    /// tail before the old tail is pooled.
    /// </summary>
    private void RemoveSnakeBody()
    {
		if (this.bodyList.Count < 2)
		{
			return;
		}

    	this.bodyList[this.bodyList.Count - 1].isTail = false;
    	this.bodyList[this.bodyList.Count - 2].isTail = true;

    	ObjectManager.Instance.PushObjectToPool(this.bodyList[this.bodyList.Count - 1].gameObject);
        this.bodyList.RemoveAt(this.bodyList.Count - 1);
    }

    /// <summary>
    /// Eases snakeSize toward snakeSizeTo without overshooting, then rewrites every segment's
    /// followDistance as (i + 1) * snakeSize, keeping them sorted as CalcBodyPosition needs. For
    /// example after GrowUp from 12 the target is 12.276.
    /// </summary>
    public void GrowFollowDistance()
    {
    	if (this.snakeSize == this.snakeSizeTo)
    	{
    		return;
    	}

		if (this.snakeSize < this.snakeSizeTo)
		{
			this.snakeSize += ConfigManager.Instance.sizeSpeed * Time.deltaTime;
			if (this.snakeSize > this.snakeSizeTo)
			{
				this.snakeSize = this.snakeSizeTo;
			}
		}
		else
		{
			this.snakeSize -= ConfigManager.Instance.sizeSpeed * Time.deltaTime;
			if (this.snakeSize < this.snakeSizeTo)
			{
				this.snakeSize = this.snakeSizeTo;
			}
		}

		for (int i = 0; i < this.bodyList.Count; i++)
		{
			SnakeBody body = this.bodyList[i];
			body.followDistance = (i + 1) * snakeSize;
		}
    }

	/// <summary>
	/// Eases currentScale toward snakeScaleTo by at most scaleSpeed * deltaTime, with the last step
	/// landing exactly on the target so the equality check ends the easing. The result is applied
	/// to the head and every segment, and each segment's collider radius is recomputed from its
	/// sprite width.
	/// </summary>
	public void GrowScale()
	{
		if (this.currentScale == this.snakeScaleTo)
		{
			return;
		}

		float scaleStep = ConfigManager.Instance.scaleSpeed * Time.deltaTime;
		if (this.currentScale < this.snakeScaleTo)
		{
			scaleStep = Mathf.Sign(this.snakeScaleTo - this.currentScale) * scaleStep;
			if (this.currentScale + scaleStep > this.snakeScaleTo)
			{
				scaleStep = this.snakeScaleTo - this.currentScale;
			}
		}
		else
		{
			scaleStep = Mathf.Sign(this.snakeScaleTo - this.currentScale) * scaleStep;
			if (this.currentScale + scaleStep < this.snakeScaleTo)
			{
				scaleStep = this.snakeScaleTo - this.currentScale;
			}
		}

		this.currentScale += scaleStep;

		this.transform.localScale = new Vector3(this.currentScale, this.currentScale, 1);
		if (this.bossParticleEffect != null)
		{
			// The boss effect's local scale is held at one each time the head's scale changes.
			this.bossParticleEffect.transform.localScale = new Vector3(1, 1, 1);
		}
		for (int i = 0; i < this.bodyList.Count; i++)
		{
			SnakeBody body = this.bodyList[i];
			body.transform.localScale = new Vector3(this.currentScale, this.currentScale, 1);

			//collider radius
			body.colliderRadius = body.sr.sprite.rect.width / 2 * this.currentScale;
		}

		// The bubble follows the head's scale only while it is shown.
		if (this.bubbleTimer.GetActive())
		{
			if (this.bubbleTransform == null)
			{
				this.bubbleTransform = this.transform.Find("HeadBubble");
			}
			this.bubbleTransform.localScale = new Vector3(this.currentScale, this.currentScale, 1);
		}
	}

	public void GrowLength(bool _isUp)
	{
		if (_isUp)
		{
			this.AddSnakeBody();
		}
		else
		{
			this.RemoveSnakeBody();
		}
	}

    /// <summary>
    /// Eases the main camera's orthographic size toward cameraZoomSizeTo by at most cameraZoomSpeed
    /// * deltaTime; the last step is clamped to the exact target, which lets the equality check end
    /// the zoom.
    /// </summary>
    public void GrowCameraZoom()
    {
		float zoomStep = ConfigManager.Instance.cameraZoomSpeed * Time.deltaTime;
		if (Camera.main.orthographicSize == this.cameraZoomSizeTo)
		{
			return;
		}

		if (Camera.main.orthographicSize < this.cameraZoomSizeTo)
		{
			zoomStep = Mathf.Sign(this.cameraZoomSizeTo - Camera.main.orthographicSize) * zoomStep;
			if (Camera.main.orthographicSize + zoomStep > this.cameraZoomSizeTo)
			{
				zoomStep = this.cameraZoomSizeTo - Camera.main.orthographicSize;
			}
		}
		else
		{
			zoomStep = Mathf.Sign(this.cameraZoomSizeTo - Camera.main.orthographicSize) * zoomStep;
			if (Camera.main.orthographicSize + zoomStep < this.cameraZoomSizeTo)
			{
				zoomStep = this.cameraZoomSizeTo - Camera.main.orthographicSize;
			}
		}

		Camera.main.orthographicSize += zoomStep;
    }

    /// <summary>
    /// Places each body segment along the recorded head path at its followDistance, measured along
    /// the path (not in a straight line) from the newest point. The walk goes once through the path
    /// and the segments, front to back, so the segments must stay sorted by increasing
    /// followDistance.
    /// </summary>
    public void CalcBodyPosition()
    {
    	// At least two path points are needed before any segment has a span to sit on.
    	if (this.headPath.Count < 2)
    	{
    		return;
    	}

    	float walkedDistance = 0;

    	Vector3 currentPoint = this.headPath.First.Value;
		LinkedListNode<Vector3> nextPoint = this.headPath.First.Next;

		foreach (SnakeBody body in this.bodyList)
		{
			// distanceLeft is how far this segment still lies beyond currentPoint along the path.
			float distanceLeft = body.followDistance - walkedDistance;

			// If the path runs out before a segment's distance is reached, that segment and those
			// behind it keep their previous positions.
			for (;nextPoint != null; nextPoint = nextPoint.Next)
			{
				Vector3 tempPoint = nextPoint.Value;
				Vector3 tempDifference = tempPoint - currentPoint;
				float stepDistance = tempDifference.magnitude;

				// The segment falls inside this span, so it is placed by linear interpolation; for
				// example from (0, 0) to (10, 0) with 4 left gives ratio 0.4 and position (4, 0).
				if (stepDistance >= distanceLeft)
				{
					float ratio = distanceLeft / stepDistance;

					walkedDistance += stepDistance * ratio;

					tempPoint = currentPoint + tempDifference * ratio;
					body.transform.position = tempPoint;
					// The span points from the newer point toward the older one, so its reverse
					// makes the segment's right axis face toward the head.
					Vector3 tempDifferenceReverse = -1 * tempDifference;
					body.transform.right = tempDifferenceReverse.normalized;
					// If setting right left the segment's forward axis off +z, two half turns are
					// applied to restore the orientation.
					if (body.transform.forward != Vector3.forward)
					{
						body.transform.Rotate(body.transform.up, 180);
						body.transform.Rotate(body.transform.forward, 180);
					}

					// Nodes past the tail's span are not needed by any segment, so they are
					// removed here; this is what keeps headPath from growing without limit.
					if (body.isTail)
					{
						while (nextPoint.Next != null)
						{
							this.headPath.Remove(nextPoint.Next);
						}
					}

					// The next segment measures from this placed point straight to the node after
					// the current span.
					currentPoint = tempPoint;
					nextPoint = nextPoint.Next;

					break;
				}
				else
				{
					// pathNode records the last path node this segment has passed.
					body.pathNode = nextPoint;
					distanceLeft -= stepDistance;
					walkedDistance += stepDistance;
					currentPoint = tempPoint;
				}
			}
		}
    }

	/// <summary>
	/// Switches from the small to the middle skin once currentScale reaches 1.5; no other size
	/// change is made here.
	/// </summary>
	public void ChangeSkin()
	{
		if (this.currentScale >= 1.5f && this.skinSize == SKINSIZE.Small)
		{
			this.ChangeSkinSize(SKINSIZE.Middle);
		}
	}

	/// <summary>
	/// Swaps the head and body sprites to a new size while keeping the drawn width. The new scale
	/// is oldWidth * 1.5 / newWidth, so a head 100 wide at scale 1.5 moved to a 200-wide sprite
	/// gets scale 0.75. snakeScaleTo is scaled by the same width ratio, so later growth continues
	/// from the equivalent size.
	/// </summary>
	private void ChangeSkinSize(SKINSIZE _skinSize)
	{
		this.skinSize = _skinSize;

        float originSpriteWdith = this.sr.sprite.rect.width;

		this.sr.sprite = SkinManager.Instance.GetHeadSprite(this.skinID, _skinSize);
        float afterResizeSpriteWidth = this.sr.sprite.rect.width;

		this.currentScale = originSpriteWdith * 1.5f / afterResizeSpriteWidth;
		this.transform.localScale = new Vector3(this.currentScale, this.currentScale, 1);

		// Collider radius is set to half the new sprite width in local units; the transform scale
		// provides the rest.
		this.GetComponent<CircleCollider2D>().radius = this.sr.sprite.rect.width / 2;

        if (this.blinkingEffect != null)
        {
            this.blinkingEffect.GetComponent<SpriteRenderer>().sprite = UIManager.Instance.PlayerBlinkingLarge;
            this.blinkingEffect.transform.SetParent(this.transform);
            this.blinkingEffect.transform.localPosition = new Vector3(-23, -1, 0);
        }

		for (int i = 0; i < this.bodyList.Count; i++)
		{
			SnakeBody body = this.bodyList[i];

			SpriteRenderer bodySR = body.sr;

			bodySR.sprite = SkinManager.Instance.GetBodySprite(this.skinID, i, _skinSize);
			body.transform.localScale = new Vector3(this.currentScale, this.currentScale, 1);

			body.colliderRadius = bodySR.sprite.rect.width / 2 * this.currentScale;
		}

		// The bubble gets the matching sprite size and scale, and is left hidden afterwards.
		if (this.bubbleTransform == null)
		{
			this.bubbleTransform = this.transform.Find("HeadBubble");
		}
		this.bubbleTransform.gameObject.SetActive(true);
		if (_skinSize == SKINSIZE.Middle)
		{
			this.bubbleTransform.GetComponent<SpriteRenderer>().sprite = ObjectManager.Instance.HeadBubble_m;
		}
		else if (_skinSize == SKINSIZE.Small)
		{
			this.bubbleTransform.GetComponent<SpriteRenderer>().sprite = ObjectManager.Instance.HeadBubble_s;
		}
		this.bubbleTransform.localScale = new Vector3(this.currentScale, this.currentScale, 1);
		this.bubbleTransform.gameObject.SetActive(false);

		//adjust snakeScaleTo
		this.snakeScaleTo = this.snakeScaleTo * originSpriteWdith / afterResizeSpriteWidth;
	}

    /// <summary>
    /// Routes a touched power-up to the GameLogic handler for its object type; types not listed
    /// here are ignored.
    /// </summary>
    public void HitPowerUps(PowerUps _powerUps)
    {
    	OBJECTTYPE type = _powerUps.objectType;
    	if (type == OBJECTTYPE.POWERUPSCHEST)
    	{
    		GameLogic.SnakeHitPowerUpChest(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSKEY)
    	{
    		GameLogic.SnakeHitPowerUpKey(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSSPEEDUP)
    	{
    		GameLogic.SnakeHitPowerUpSpeedUp(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSGROWUP)
    	{
    		GameLogic.SnakeHitPowerUpGrowUp(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSMOUTHUP)
    	{
    		GameLogic.SnakeHitPowerUpMouthUp(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSCOIN)
    	{
    		GameLogic.SnakeHitPowerUpCoin(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSDIAMOND)
    	{
    		GameLogic.SnakeHitPowerUpDiamond(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSCOLORDIAMOND)
    	{
    		GameLogic.SnakeHitPowerUpColorDiamond(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSCHANGESKIN)
    	{
    		GameLogic.SnakeHitPowerUpChangeSkin(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSADDTIME)
    	{
    		GameLogic.SnakeHitPowerUpAddTime(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSSPREADCANDY)
    	{
    		GameLogic.SnakeHitPowerUpSpreadCandy(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSLARGECANDY)
    	{
    		GameLogic.SnakeHitPowerUpLargeCandy(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSMEDIUMCANDY)
    	{
    		GameLogic.SnakeHitPowerUpMediumCandy(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSFIREFLY)
    	{
    		GameLogic.SnakeHitPowerUpFireFly(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSLITTLEFIREFLY)
    	{
    		GameLogic.SnakeHitPowerUpLittleFireFly(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSCHANGELIGHTRATE)
    	{
    		GameLogic.SnakeHitPowerUpChangeLightRate(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSNEWSNAKE)
    	{
    		GameLogic.SnakeHitPowerUpNewSnake(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSSPEEDDOWN)
    	{
    		GameLogic.SnakeHitPowerUpSpeedDown(_powerUps, this);
    	}
    	else if (type == OBJECTTYPE.POWERUPSSTRONGMAGNET)
    	{
    		GameLogic.SnakeHitPowerUpStrongMagnet(_powerUps, this);
    	}
    }

    /// <summary>
    /// Updates the player's timers and length, then computes a rank starting at 1 and raised once
    /// for each competitor that is strictly ahead, so ties do not lower it. Team mode compares team
    /// totals from teamCountDict, which must contain the player's team; otherwise it compares
    /// currentEnergy of every other snake.
    /// </summary>
    public void CalcPlayerData()
    {
    	PlayerManager.Instance.currentLeftTime -= Time.deltaTime;
    	PlayerManager.Instance.currentSpendTime += Time.deltaTime;
    	PlayerManager.Instance.currentPlayerLength = this.bodyList.Count;

    	if (LevelManager.Instance.sceneData.IsTeamMode)
    	{
    		GameManager.Instance.CalcTeamEnergy();
    		PlayerManager.Instance.currentTeamTopNumber = 1;
    		float playerTeamCount = GameManager.Instance.teamCountDict[PlayerManager.Instance.playerSnake.teamID];
			foreach (KeyValuePair<int, float> kvp in GameManager.Instance.teamCountDict)
			{
				if (kvp.Key == PlayerManager.Instance.playerSnake.teamID)
				{
					continue;
				}
				if (kvp.Value > playerTeamCount)
				{
					PlayerManager.Instance.currentTeamTopNumber++;
				}
			}
    	}
    	else
    	{
    		PlayerManager.Instance.currentTopNumber = 1;
	    	foreach (SnakeHead snake in ObjectManager.Instance.allSnakesList)
	    	{
	    		if (snake == PlayerManager.Instance.playerSnake)
	    		{
	    			continue;
	    		}
	    		if (PlayerManager.Instance.playerSnake != null &&
	    			snake.currentEnergy > PlayerManager.Instance.playerSnake.currentEnergy)
	    		{
	    			PlayerManager.Instance.currentTopNumber++;
	    		}
	    	}
	    }
    }

    /// <summary>
    /// Every time bodyFadeTimer runs out, alphas advance one fade step through CalcSnakeFade.
    /// </summary>
    public void HideBody()
    {
		if (this.bodyFadeTimer.GetActive())
		{
			this.bodyFadeTimer.AddTime();
			if (this.bodyFadeTimer.IsTimeUp())
			{
				this.bodyFadeTimer.Reset();
				this.CalcSnakeFade();
			}
		}
    }

    /// <summary>
    /// Subtracts each renderer's fade step from its alpha, head first and then each segment. At 0
    /// or 1 the value is clamped and the step's sign is set so the alpha turns around; for example
    /// with step 0.01 alpha falls 1, 0.99 and so on to 0, then climbs back.
    /// </summary>
    public void CalcSnakeFade()
    {
    	float currentFadeAlpha = 1.0f;

		currentFadeAlpha = sr.color.a - this.bodyFadeStep;
		if (currentFadeAlpha > 1.0f)
		{
			currentFadeAlpha = 1.0f;
			bodyFadeStep = Mathf.Abs(this.bodyFadeStep);
		}
		if (currentFadeAlpha < 0.0f)
		{
			currentFadeAlpha = 0.0f;
			this.bodyFadeStep = -1 * Mathf.Abs(this.bodyFadeStep);
		}
		Color fadeColor2 = new Color(this.sr.color.r, this.sr.color.g, this.sr.color.b, currentFadeAlpha);
		this.sr.color = fadeColor2;

		foreach (SnakeBody body in this.bodyList)
		{
			currentFadeAlpha = body.sr.color.a - body.bodyFadeStep;
			if (currentFadeAlpha > 1.0f)
			{
				currentFadeAlpha = 1.0f;
				body.bodyFadeStep = Mathf.Abs(body.bodyFadeStep);
			}
			if (currentFadeAlpha < 0.0f)
			{
				currentFadeAlpha = 0.0f;
				body.bodyFadeStep = -1 * Mathf.Abs(body.bodyFadeStep);
			}
			Color fadeColor = new Color(body.sr.color.r, body.sr.color.g, body.sr.color.b, currentFadeAlpha);
			body.sr.color = fadeColor;
		}
    }

    /// <summary>
    /// With canRevenge the target is the player whenever the player is not dead, and playerSnake
    /// must exist for this check. Any target that is dead, or in team mode on this snake's team, is
    /// dropped.
    /// </summary>
    public void RevengeLockPlayer()
    {
    	if (this.canRevenge)
    	{
    		if (PlayerManager.Instance.playerSnake.snakeState != STATETYPE.StateDead)
    		{
				this.revengeSnakeHead = PlayerManager.Instance.playerSnake;
    		}
    		else
    		{
    			this.revengeSnakeHead = null;
    		}
    	}

    	if (this.revengeSnakeHead != null)
    	{
    		if (this.revengeSnakeHead.snakeState == STATETYPE.StateDead)
    		{
    			this.revengeSnakeHead = null;
    		}
		}

		if (this.revengeSnakeHead != null)
		{
    		if (LevelManager.Instance.sceneData.IsTeamMode &&
    			this.teamID == revengeSnakeHead.teamID)
    		{
    			this.revengeSnakeHead = null;
    		}
        }
	}

	/// <summary>
	/// During a spread, each tick of spreadCandyTimer emits one candy with a sound; after 15 the
	/// timer stops and the emit indicator is returned to the pool.
	/// </summary>
	public void CheckSpreadCandy()
	{
		if (this.spreadCandyTimer.GetActive())
		{
			this.spreadCandyTimer.AddTime();
			if (this.spreadCandyTimer.IsTimeUp())
			{
				this.spreadCandyTimer.Reset();
				GameManager.Instance.EmitPowerUpsCandy(this, 1);

	            SoundManager.Instance.PlayEffectSpreadCandy(this.transform.position);
	            this.emitCandyNumber++;
	            if (this.emitCandyNumber == 15)
	            {
	            	this.spreadCandyTimer.SetActive(false);

	            	if (this.emitIndicatorEffect != null)
		            {
		                this.emitIndicatorEffect.transform.SetParent(null);
		                ObjectManager.Instance.PushObjectToPool(this.emitIndicatorEffect.gameObject);
		                this.emitIndicatorEffect = null;
		                this.emitCandyNumber = 0;
		            }
	            }
			}
		}
	}

	/// <summary>
	/// Repeats the mouth animation each time the timer runs out, small when mouthRadius equals the
	/// configured medium radius and large otherwise.
	/// </summary>
	public void CheckMouthUpEffect()
	{
		if (this.mouthUpEffectTimer.GetActive())
		{
			this.mouthUpEffectTimer.AddTime();
			if (this.mouthUpEffectTimer.IsTimeUp())
			{
				this.mouthUpEffectTimer.Reset();
				if (this.mouthUpEffect != null)
				{
                    if (this.mouthRadius == ConfigManager.Instance.snakeMouthRadiusMedia)
					{
						this.mouthUpEffect.PlayAnimationSmall();
					}
					else
					{
						this.mouthUpEffect.PlayAnimationLarge();
					}
			        SoundManager.Instance.PlayEffectAbsorbCandy(this.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Needs a blinking effect attached; after each blink the wait until the next one is drawn
	/// again between 5 and 10.
	/// </summary>
	public void BlinkingEye()
	{
        if (this.blinkingEffect == null)
        {
            return;
        }

		if (this.blinkingEyeTimer.GetActive())
		{
			this.blinkingEyeTimer.AddTime();
			if (this.blinkingEyeTimer.IsTimeUp())
			{
                this.blinkingEffect.Blinking();
				this.blinkingEyeTimer.Reset();
				this.blinkingEyeTimer.SetDuration(Random.Range(5.0f, 10.0f));
			}
		}
	}

	/// <summary>
	/// Checks hits by distance instead of physics triggers: the head's radius is half its sprite
	/// width times its scale, and a hit occurs when the squared distance is below (head radius +
	/// other radius) squared. For example radii 20 and 15 hit when closer than 35, a squared
	/// distance under 1225. The first hit found ends the call, so at most one hit is handled per
	/// physics step.
	/// </summary>
	public	void	CollisionDetection()
	{
		if (!this.gameObject.activeSelf)
		{
			return;
		}

		if (StateManager.Instance.GetGameStateSystem().CurrentStateType != GAMESTATETYPE.GameStatePlayLevel)
		{
			return;
		}

		if (LevelManager.Instance.isPaused)
		{
			return;
		}

		Vector3 position = this.transform.position;
		float distance = this.sr.sprite.rect.width / 2 * this.transform.localScale.x;

		List<ExtendGameObject> bodyObjectList = ObjectManager.Instance.bodyObjectList;
		int count = bodyObjectList.Count;
		if (LevelManager.Instance.sceneData.IsTeamMode)
		{
			for (int i = 0; i < count; i++)
			{
				ExtendGameObject eGOTemp = bodyObjectList[i];
		        // Only objects in the Scened group are live in the level; segments that are dying,
		        // or whose own head is shielded, are skipped.
		        if (eGOTemp.groupName != GROUPNAME.Scened)
		        {
		            continue;
		        }
				SnakeBody snakeBody = (SnakeBody)eGOTemp.mainBehaviour;
				if (snakeBody.deadDelayTimer.GetActive())
				{
					continue;
				}

				if (snakeBody.head.bubbleTimer.GetActive())
				{
					continue;
				}
				// A snake's own segments share its snakeID and never count; in team mode
				// teammates' segments are skipped too unless the team is -1.
				if (this.snakeID != snakeBody.snakeID)
				{
					if (this.teamID != snakeBody.teamID || this.teamID == -1)
					{
						if ((snakeBody.transform.position - position).sqrMagnitude <
							Mathf.Pow(distance + snakeBody.colliderRadius, 2))
						{
							this.HitSnakeBody(snakeBody);
							return;
						}
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < count; i++)
			{
				ExtendGameObject eGOTemp = bodyObjectList[i];
		        if (eGOTemp.groupName != GROUPNAME.Scened)
		        {
		            continue;
		        }
				SnakeBody snakeBody = (SnakeBody)eGOTemp.mainBehaviour;
				if (snakeBody.deadDelayTimer.GetActive())
				{
					continue;
				}
				if (snakeBody.head.bubbleTimer.GetActive())
				{
					continue;
				}
				if (this.snakeID != snakeBody.snakeID)
				{
					if ((snakeBody.transform.position - position).sqrMagnitude <
						Mathf.Pow(distance + snakeBody.colliderRadius, 2))
					{
						this.HitSnakeBody(snakeBody);
						return;
					}
				}
			}
		}

		List<ExtendGameObject> pooledExtendObjects = ObjectManager.Instance.pooledExtendObjects;
		count = pooledExtendObjects.Count;
		for (int i = 0; i < count; i++)
		{
			ExtendGameObject eGOTemp = pooledExtendObjects[i];
            if (eGOTemp.groupName != GROUPNAME.Scened)
            {
                continue;
            }
            // Any of these power-up types is taken on first contact once its born delay has
            // passed.
            if (eGOTemp.objectType == OBJECTTYPE.POWERUPSCHANGESKIN ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSCOIN ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSCOLORDIAMOND ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSDIAMOND ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSGROWUP ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSKEY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSMOUTHUP ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSSPEEDUP ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSADDTIME ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSSPREADCANDY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSLARGECANDY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSMEDIUMCANDY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSFIREFLY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSLITTLEFIREFLY ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSCHANGELIGHTRATE ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSNEWSNAKE ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSSPEEDDOWN ||
                eGOTemp.objectType == OBJECTTYPE.POWERUPSSTRONGMAGNET)
            {
				PowerUps powerUps = (PowerUps)eGOTemp.mainBehaviour;
				if (powerUps.bornDelayTimer.GetActive())
				{
					continue;
				}
				if ((powerUps.transform.position - position).sqrMagnitude <
					Mathf.Pow(distance + powerUps.colliderRadius, 2))
				{
					this.HitPowerUps(powerUps);
					return;
				}
            }
            else if (eGOTemp.objectType == OBJECTTYPE.POWERUPSCHEST && this.isPlayer)
            {
				PowerUps powerUps = (PowerUps)eGOTemp.mainBehaviour;
				if (powerUps.bornDelayTimer.GetActive())
				{
					continue;
				}
				if (!powerUps.isHitting)
				{
					if ((powerUps.transform.position - position).sqrMagnitude <
					Mathf.Pow(distance + powerUps.colliderRadius, 2))
					{
						powerUps.isHitting = true;
						this.HitPowerUps(powerUps);
						return;
					}
				}
				else
				{
					if ((powerUps.transform.position - position).sqrMagnitude >=
					Mathf.Pow(distance + powerUps.colliderRadius, 2))
					{
						powerUps.isHitting = false;
					}
				}
            }
		}
	}

	/// <summary>
	/// The segment's own head is passed as the killer.
	/// </summary>
	public	void	HitSnakeBody(SnakeBody snakeBody)
	{
    	this.SnakeDie(snakeBody.head, "by body");
    }

    /// <summary>
    /// Only acts in scenes whose BackgroundID is 2. A firefly of the current colour adds light that
    /// shrinks linearly from 100 at value 100 to 0 at value 400, for example 250 gets +50, so the
    /// value never passes 400. A different colour switches colour and sets the value to 200.
    /// </summary>
    public void EatOneFireFly(PowerUps _powerUps)
    {
        if (LevelManager.Instance.sceneData.BackgroundID != 2)
        {
            return;
        }

        float gap = 0;

        //same color
        if (this.lightColor == _powerUps.lightColor)
        {
            if (this.lightValue <= 100)
            {
                gap = 100;
            }
            else if (this.lightValue >= 400)
            {
                gap = 0;
            }
            else
            {
                float tempValue = (this.lightValue - 100.0f) / 300.0f;
                gap = 100 * (1 - tempValue);
            }
        }
        else
        {
            this.lightColor = _powerUps.lightColor;
            this.lightValue = 100.0f;
            gap = 100;
        }

        this.lightValue += gap;
        this.ChangeLight();
    }

    /// <summary>
    /// Adds 20 light while below 400 and clamps the result to 400, so 390 becomes 400.
    /// </summary>
    public void EatOneLittleFireFly()
    {
        if (LevelManager.Instance.sceneData.BackgroundID != 2)
        {
            return;
        }

        float gap = 0;
        if (this.lightValue < 400.0f)
        {
            gap = 20.0f;
        }

        this.lightValue += gap;
        if (this.lightValue > 400.0f)
        {
            this.lightValue = 400.0f;
        }
        this.ChangeLight();
    }

    /// <summary>
    /// Maps lightValue to the light's depth and range: z = -lightValue and range = 10 * lightValue,
    /// so 200 gives z -200 and range 2000. The colour comes from lightColor, with white for any
    /// unlisted value.
    /// </summary>
    public void ChangeLight()
    {
		if (this.light == null)
		{
			return;
		}

    	float lightZ = -1 * this.lightValue;
    	this.light.transform.position = new Vector3(this.light.transform.position.x, this.light.transform.position.y, lightZ);

    	float range = 10.0f * this.lightValue;
    	this.light.range = range;

    	Color currentColor = this.colorWhite;
    	if (this.lightColor == LIGHTCOLOR.Red)
    	{
    		currentColor = this.colorRed;
    	}
    	else if (this.lightColor == LIGHTCOLOR.Green)
    	{
    		currentColor = this.colorGreen;
    	}
    	else if (this.lightColor == LIGHTCOLOR.Blue)
    	{
    		currentColor = this.colorBlue;
    	}
    	else
    	{
    		currentColor = this.colorWhite;
    	}

    	if (this.light.color != currentColor)
    	{
    		this.light.color = currentColor;
    	}
    }

    /// <summary>
    /// Only for the player with a light: dims by lightFadeSpeed per second and never below 100.
    /// </summary>
    public void PlayerLightFade()
    {
    	if (!isPlayer || this.light == null)
    	{
    		return;
    	}

    	// For example at speed 5 and deltaTime 0.02 the value drops by 0.1 per frame.
    	float lightFade = Time.deltaTime * this.lightFadeSpeed;
    	this.lightValue -= lightFade;
    	if (this.lightValue < 100.0f)
    	{
    		this.lightValue = 100.0f;
    	}
    	this.ChangeLight();
    }

    /// <summary>
    /// The timer's on state and duration are copied from hatchCandyAbility every frame, so changes
    /// to the ability apply immediately. On each tick one candy of the ability's type is spawned at
    /// the tail, which requires at least one segment while hatching is on.
    /// </summary>
    public void HatchCandy()
    {
    	this.hatchCandyTimer.SetActive(this.hatchCandyAbility.isHatchCandy);
    	this.hatchCandyTimer.SetDuration(this.hatchCandyAbility.hatchCandyDelay);

    	if (this.hatchCandyTimer.GetActive())
    	{
    		this.hatchCandyTimer.AddTime();
    		if (this.hatchCandyTimer.IsTimeUp())
    		{
    			this.hatchCandyTimer.Reset();
    			Vector3 bodyPosition = this.bodyList[bodyList.Count - 1].transform.position;
    			GameManager.Instance.GenerateCandy(this.hatchCandyAbility.hatchCandyType, 1, this.hatchCandyAbility.hatchCandyDuration, bodyPosition, true);
    		}
    	}
    }

    /// <summary>
    /// Each call multiplies the fade speed by 0.667, so 5 becomes about 3.34 and the light lasts
    /// longer.
    /// </summary>
    public void AdjustLightRate()
    {
    	this.lightFadeSpeed *= 0.667f;
    }

    /// <summary>
    /// Each strong magnet adds one to the count, which AttractPowerUps turns into extra radius.
    /// </summary>
    public void EatOneStrongMagnet()
    {
		this.hasStrongMagnet = true;
		this.strongMagnetNumber++;
    }

    /// <summary>
    /// Segments carry their own teamID, which CollisionDetection reads, so they must be updated
    /// along with the head.
    /// </summary>
    public void ChangeTeam(int _newTeamID)
    {
    	this.teamID = _newTeamID;
    	foreach(SnakeBody sb in this.bodyList)
    	{
    		sb.teamID = _newTeamID;
    	}
    }

    /// <summary>
    /// Pulses one segment at a time from head to tail. Frames run 1, 2, 3, 4, then 3, 2, 1, each
    /// drawing the segment at currentScale * (1 + frame * 0.09). Reaching frame 0 restores the
    /// segment, moves to the next and waits on the delay timer. The wave ends once the index equals
    /// the body count.
    /// </summary>
    public void GrowScaleAnimation()
    {
    	int bodyIDTemp = this.growScaleAnimationBodyID;
    	if (bodyIDTemp == this.bodyList.Count)
    	{
    		this.growScaleAnimationDelayTimer.SetActive(false);
    		this.oneGrowScaleAnimation = false;
    		this.isGrowScaleAnimation = false;
    		this.growScaleAnimationBodyID = 0;
    		this.growScaleAnimationFrameID = 1;
    		this.growScaleAnimationUpDown = 1;
    		return;
    	}

    	if (this.growScaleAnimationFrameID == 0)
    	{
    		this.isGrowScaleAnimation = false;
    		this.growScaleAnimationDelayTimer.SetActive(true);
    		this.growScaleAnimationFrameID = 1;
    		this.growScaleAnimationUpDown = 1;
    		this.growScaleAnimationBodyID++;

    		this.bodyList[bodyIDTemp].transform.localScale = new Vector3(this.currentScale, this.currentScale, 1);
    		return;
    	}

		float delta = this.currentScale * this.growScaleAnimationFrameID * this.growScaleAnimationScaleRate;
		this.bodyList[bodyIDTemp].transform.localScale = new Vector3(this.currentScale + delta, this.currentScale + delta, 1);

		// Stepping past the last frame jumps back to frame 3 and reverses direction, so the peak
		// frame is drawn once.
		this.growScaleAnimationFrameID += this.growScaleAnimationUpDown;
		if(this.growScaleAnimationFrameID == this.growScaleAnimationFrameNumber + 1)
		{
			this.growScaleAnimationFrameID = this.growScaleAnimationFrameNumber - 1;
			this.growScaleAnimationUpDown = -1;
		}
    }

    /// <summary>
    /// Starts a new wave at the first segment with no delay; GrowUp calls this only when no wave is
    /// running.
    /// </summary>
    public void StartGrowScaleAnimation()
    {
    	this.growScaleAnimationDelayTimer.SetActive(false);
    	this.oneGrowScaleAnimation = true;
    	this.isGrowScaleAnimation = true;
    	this.growScaleAnimationBodyID = 0;
    	this.growScaleAnimationFrameID = 1;
    	this.growScaleAnimationUpDown = 1;
    }

    /// <summary>
    /// Short pause between segments of the wave; when it runs out, frames resume on the next
    /// segment.
    /// </summary>
    public void GrowScaleAnimationDelay()
    {
    	this.growScaleAnimationDelayTimer.AddTime();
    	if (this.growScaleAnimationDelayTimer.IsTimeUp())
    	{
    		this.growScaleAnimationDelayTimer.Reset();
    		this.growScaleAnimationDelayTimer.SetActive(false);
    		this.isGrowScaleAnimation = true;
    	}
    }

    /// <summary>
    /// Shows the bubble and starts the shield timer, which BubbleDuration counts down while the
    /// snake moves.
    /// </summary>
    public void StartHeadBubble()
    {
    	this.bubbleTimer.SetActive(true);
    	if (this.bubbleTransform == null)
		{
			this.bubbleTransform = this.transform.Find("HeadBubble");
		}
    	this.bubbleTransform.gameObject.SetActive(true);
    }

    public void EndHeadBubble()
    {
    	this.bubbleTimer.SetActive(false);
    	if (this.bubbleTransform == null)
		{
			this.bubbleTransform = this.transform.Find("HeadBubble");
		}
    	this.bubbleTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// When the shield time is up the timer is reset and EndHeadBubble hides the bubble, so
    /// collisions and attraction start again.
    /// </summary>
    public void BubbleDuration()
    {
    	this.bubbleTimer.AddTime();
    	if (this.bubbleTimer.IsTimeUp())
    	{
    		this.bubbleTimer.Reset();
    		this.bubbleTimer.SetActive(false);

    		this.EndHeadBubble();
    	}
    }

    /// <summary>
    /// Called from GrowUp for the player, so each new segment adds 1.5 to lineSpeed and 1.8 to
    /// angleSpeed.
    /// </summary>
    public void AddSpeed()
    {
    	this.lineSpeed += 1.5f;
    	this.angleSpeed += 1.8f;
    }
}
