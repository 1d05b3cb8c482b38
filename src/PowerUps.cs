/*
 * Drives one collectible item for its whole time in the scene. A spawned or reused item fades in
 * over bornDelayTimer, drifts toward random destinations, and while the game is in the play-level
 * state and unpaused, counts its lifetime down, fading out over the last second before resetting
 * itself and returning to the object pool. Once isAttractted is set with a SnakeHead, it stops
 * drifting and aging and flies toward that head instead. Fireflies with canChange also step
 * through light colors on changeTimer.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
	public OBJECTTYPE objectType;
	float speed;

	public SpriteRenderer sr = null;
	public float spriteRadius = 0f;
	public float colliderRadius;
	public bool isHitting = false;

	public int points = 0;
	public float energy = 0f;
	public bool canScale = false;
	public float scaleSize = 1.0f;
	public bool canChange = false;
	public LIGHTCOLOR lightColor;

	private bool canMove = true;
	/// <summary>
	/// Active from the start with a 5-second duration; AutoDestPosition picks a new target each
	/// time it fires, even if the old one was not reached.
	/// </summary>
	private TimedTask2 destPositionTimer = new TimedTask2(true, 5f);

	private Vector3 destPosition = Vector3.zero;
	private int id = -1;
	public string skinID = string.Empty;

	private Color color = Color.white;
	private float duration = 10f;
	/// <summary>
	/// Seconds of life left; once it reaches 0, PowerUpDuration does nothing more until SetDuration
	/// or ResetPowerUp refills it.
	/// </summary>
	private float durationTick = 10f;

	private float changeTime = 5f;
	private TimedTask2 changeTimer = new TimedTask2(false, 5f);

	public SnakeHead attractSnakeHead = null;
	public bool isAttractted = false;
	public float attractSpeed;

	public TimedTask2 bornDelayTimer = new TimedTask2(true, 1f);
	private Animator animator = null;

	public PowerUps()
	{
	}

	public void ResetPowerUp()
	{
		// Scale must be restored because AttractMove shrinks the item as it nears a snake head.
		transform.localScale = new Vector3 (1f, 1f, 1f);

		// Keys and chests keep standing still when reused, since Start runs only once.
		canMove = objectType != OBJECTTYPE.POWERUPSKEY && objectType != OBJECTTYPE.POWERUPSCHEST;

		destPosition = Vector3.zero;
		skinID = string.Empty;
		isHitting = false;

		color = Color.white;
		points = 0;
		energy = 0f;
		scaleSize = 1.0f;
		lightColor = LIGHTCOLOR.White;
		duration = 10f;
		durationTick = 10f;

		canScale = false;
		canChange = false;
		changeTime = 5f;
		changeTimer.SetActive (false);
		changeTimer.SetDuration (5f);

		attractSnakeHead = null;
		isAttractted = false;
		attractSpeed = 0f;

		// Starting invisible with bornDelayTimer active makes a reused item fade in again just
		// like a new one.
		SetAlpha (0f);
		bornDelayTimer.SetActive (true);
	}

	// Use this for initialization
	void Start ()
	{
		objectType = GetComponent<ExtendGameObject>().objectType;
		speed = ConfigManager.Instance.powerUpsSpeed;
		sr = GetComponent<SpriteRenderer> ();
		// Both radii start at half the sprite's rect width; Update rescales colliderRadius by the
		// x scale each frame.
		colliderRadius = sr.sprite.rect.width / 2f;
		spriteRadius = sr.sprite.rect.width / 2f;
		animator = GetComponent<Animator> ();
		if (objectType == OBJECTTYPE.POWERUPSKEY || objectType == OBJECTTYPE.POWERUPSCHEST) {
			canMove = false;
		}
	}

	public void SetID (int _id)
	{
		id = _id;
	}

	public int GetID ()
	{
		return id;
	}

	public void SetEnergyPoints (float _energy = 0f, int _points = 0)
	{
		energy = _energy;
		points = _points;
	}

	public void SetAttractSpeed (float _speed = 400f)
	{
		attractSpeed = _speed;
	}

	public void SetDuration (float _second)
	{
		duration = _second;
		durationTick = duration;
	}

	public void SetChangeTime (float _second)
	{
		changeTime = _second;
		changeTimer.SetActive (true);
		changeTimer.SetDuration (_second);
	}

	public float GetAlpha ()
	{
		if (sr == null) {
			sr = GetComponent<SpriteRenderer> ();
		}
		return sr.color.a;
	}

	/// <summary>
	/// Alpha outside 0..1 is ignored without any change; the renderer's current RGB is kept and
	/// only alpha is replaced.
	/// </summary>
	public void SetAlpha (float _alpha)
	{
		if (_alpha < 0f || _alpha > 1f) {
			return;
		}

		if (sr == null) {
			sr = GetComponent<SpriteRenderer> ();
		}
		color.r = sr.color.r;
		color.g = sr.color.g;
		color.b = sr.color.b;
		color.a = _alpha;
		sr.color = color;
	}

	// Update is called once per frame
	void Update ()
	{
		if (bornDelayTimer.GetActive ()) {
			BornAnimation ();
		}

		// Example: spriteRadius 32 at scale 0.5 gives colliderRadius 16, so shrinking while
		// attracted also shrinks the hit area.
		colliderRadius = transform.localScale.x * spriteRadius;

		// Attracted items skip the lifetime countdown and color change, so they cannot expire
		// while flying to a snake.
		if (isAttractted) {
			AttractMove ();
		} else {
			if (canMove) {
				AutoDestPosition ();
			}

			if (canMove) {
				Movement ();
			}

			if (StateManager.Instance.GetGameStateSystem ().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel
                && !LevelManager.Instance.isPaused) {
				PowerUpDuration ();
				ChangeLightColor ();
			}
		}
	}

	public void PowerUpDuration ()
	{
		if (durationTick <= 0f) {
			return;
		}

		durationTick -= Time.deltaTime;

		// Inside the last second alpha equals the seconds left, e.g. 0.25 s left gives alpha 0.25.
		if (durationTick > 0f && durationTick <= 1f) {
			float ratio = durationTick / 1.0f;
			float alpha = ratio * 1.0f;
			SetAlpha (alpha);
		} else if (durationTick <= 0f) {
			durationTick = 0f;

			// The pooled object is reset first; if the level's PowerUpData for this id has relive
			// set, it is handed back so the item can reappear, and a null lookup queues nothing.
			ResetPowerUp ();
			ObjectManager.Instance.PushObjectToPool (gameObject);
			PowerUpData _powerUpData = LevelManager.Instance.GetPowerUpByID (id);
			if (_powerUpData != null) {
				if (_powerUpData.relive) {
					GameManager.Instance.PushPowerUpData (_powerUpData);
				}
			}
		}
	}

	public void Movement ()
	{
		// Checked here as well because Update calls Movement outside the play-level and pause
		// test.
		if (LevelManager.Instance.isPaused) {
			return;
		}

		float moveDelta = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position, destPosition, moveDelta);

		// Exact equality works because MoveTowards returns the target itself once it is within
		// moveDelta.
		if (transform.position == destPosition) {
			NewDestPosition ();
		}
	}

	public void AutoDestPosition ()
	{
		if (destPositionTimer.GetActive ()) {
			destPositionTimer.AddTime ();
			if (destPositionTimer.IsTimeUp ()) {
				destPositionTimer.Reset ();
				NewDestPosition ();
			}
		}
	}

	public void NewDestPosition ()
	{
		destPosition = GameManager.Instance.GetRandomPosition (100f, 100f);
	}

	public void SetLightColor (LIGHTCOLOR _colorCode)
	{
		// The light color, sprite and lightColor change only when the "Point light" child has a
		// Light; Red, Green and Blue tint it and swap the matching firefly sprite, and any other
		// value leaves it white with the white sprite.
		Light lt = transform.Find ("Point light").GetComponent<Light> ();
		if (lt == null) {
			return;
		}
		lightColor = _colorCode;

		if (sr == null) {
			sr = GetComponent<SpriteRenderer> ();
		}

		Color ltColor = Color.white;
		if (_colorCode == LIGHTCOLOR.Red) {
			ltColor = new Color32 (255, 127, 127, 255);
			sr.sprite = ObjectManager.Instance.FireFlyRed;
		} else if (_colorCode == LIGHTCOLOR.Green) {
			ltColor = new Color32 (127, 255, 128, 255);
			sr.sprite = ObjectManager.Instance.FireFlyGreen;
		} else if (_colorCode == LIGHTCOLOR.Blue) {
			ltColor = new Color32 (127, 142, 255, 255);
			sr.sprite = ObjectManager.Instance.FireFlyBlue;
		} else {
			sr.sprite = ObjectManager.Instance.FireFlyWhite;
		}
		lt.color = ltColor;
	}

	public void ChangeLightColor ()
	{
		if (canChange && objectType == OBJECTTYPE.POWERUPSFIREFLY 
            && changeTimer.GetActive ()) {
			changeTimer.AddTime ();
			if (changeTimer.IsTimeUp ()) {
				changeTimer.Reset ();
				ChangeToNextColor ();
			}
		}
	}

	public void ChangeToNextColor ()
	{
		// Steps to the next enum value and wraps to Red on reaching Max, so the cycle repeats
		// indefinitely.
		lightColor = (LIGHTCOLOR)((int)lightColor + 1);
		if (lightColor == LIGHTCOLOR.Max) {
			lightColor = LIGHTCOLOR.Red;
		}
		SetLightColor (lightColor);
	}

	public void AttractMove ()
	{
		if (attractSnakeHead == null) {
			return;
		}

        float distSQ = (attractSnakeHead.transform.position - transform.position).sqrMagnitude;
        // Threshold is head collider radius times head x scale plus mouthRadius plus 50; e.g.
        // radius 20, scale 1.5, mouth 10 gives 90, compared as 8100 against the squared distance
        // to avoid a square root.
        float snakePowerUpsDist = attractSnakeHead.circleCollider2D.radius * attractSnakeHead.transform.localScale.x + attractSnakeHead.mouthRadius + 50.0f;
        float distMin = Mathf.Pow(snakePowerUpsDist, 2.0f);

		float moveDelta = attractSpeed * Time.deltaTime;
        if (distSQ > distMin) {
			transform.position = Vector3.MoveTowards (transform.position
				, attractSnakeHead.transform.position, moveDelta);
		} else {
			transform.position = Vector3.MoveTowards (transform.position
				, attractSnakeHead.transform.position, moveDelta);
			// Inside the threshold the item also shrinks 2% per frame; after 35 frames it is about
			// 0.49 of its size.
			transform.localScale = new Vector3 (transform.localScale.x * 0.98f
				, transform.localScale.y * 0.98f, 1f);
		}
	}

	public void BornAnimation ()
	{
		// Alpha follows the timer's time over its duration but is capped at 0.5, so e.g. 0.3 of 1
		// s gives 0.3 and later frames hold 0.5 until the timer ends and alpha jumps to 1.
		float ratio = bornDelayTimer.GetTime () / bornDelayTimer.GetDuration ();
		float alpha = ratio * 1.0f;
        if (alpha > 0.5f) {
			alpha = 0.5f;
		}

		SetAlpha (alpha);

		bornDelayTimer.AddTime ();

		if (bornDelayTimer.IsTimeUp ()) {
			bornDelayTimer.Reset ();
			bornDelayTimer.SetActive (false);

			SetAlpha (1f);
		}
	}
}
