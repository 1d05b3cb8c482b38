/*
 * Persistent singleton that runs a level's world: it spawns snakes, candies, power-ups, borders
 * and background tiles from level data, and it answers team and win-condition queries. Init must
 * run before CreateBorder, because the border layout is measured from sprites cached there.
 * Delayed spawns run as coroutines recorded in levelCoroutineList, so ClearLevelCoroutine can
 * cancel any that are still pending. Snakes and power-ups that are due to come back are queued by
 * ID on two stacks, which the AutoCreate methods drain by looking each ID up in LevelManager. All
 * created snakes are added to ObjectManager's allSnakesList, which the team, release and energy
 * methods later walk.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using System.Diagnostics;
using TMPro;

public class GameManager : UnitySingletonPersistent<GameManager> {
	/// <summary>
	/// Summed currentEnergy per teamID, rebuilt by CalcTeamEnergy; teams numbered -1 are never
	/// entered.
	/// </summary>
	public Dictionary<int, float> teamCountDict = new Dictionary<int, float>(50);
	/// <summary>
	/// One list reused by every GetTeamSnakeHeads call, so a caller's earlier result is overwritten
	/// by the next call.
	/// </summary>
	public List<SnakeHead> teamSnakeHeads = new List<SnakeHead>(50);
	/// <summary>
	/// IDs of enemy snakes waiting to come back; AutoCreateReliveSnake pops them last-in first-out.
	/// </summary>
	public Stack<int> reliveSnakeStack = new Stack<int>();
	/// <summary>
	/// IDs of power-ups waiting to come back, filled by PushPowerUpData and drained by
	/// AutoCreateRelivePowerUp.
	/// </summary>
	public Stack<int> relivePowerUpStack = new Stack<int>();
	/// <summary>
	/// Handles of pending delayed spawns, kept so ClearLevelCoroutine can stop them.
	/// </summary>
	private List<Coroutine> levelCoroutineList = new List<Coroutine>();
	
	/// <summary>
	/// Sprites for the four border styles, cached by Init; CreateBorder reads only their rect
	/// sizes, to lay out the tiles it instantiates from the prefabs.
	/// </summary>
	private Sprite spriteBorder1Bottom;
	private Sprite spriteBorder1BottomLeft;
	private Sprite spriteBorder1BottomRight;
	private Sprite spriteBorder1Left;
	private Sprite spriteBorder1Right;
	private Sprite spriteBorder1Top;
	private Sprite spriteBorder1TopLeft;
	private Sprite spriteBorder1TopRight;
	private Sprite spriteBorder2Bottom;
	private Sprite spriteBorder2BottomLeft;
	private Sprite spriteBorder2BottomRight;
	private Sprite spriteBorder2Left;
	private Sprite spriteBorder2Right;
	private Sprite spriteBorder2Top;
	private Sprite spriteBorder2TopLeft;
	private Sprite spriteBorder2TopRight;
	private Sprite spriteBorder3Bottom;
	private Sprite spriteBorder3BottomLeft;
	private Sprite spriteBorder3BottomRight;
	private Sprite spriteBorder3Left;
	private Sprite spriteBorder3Right;
	private Sprite spriteBorder3Top;
	private Sprite spriteBorder3TopLeft;
	private Sprite spriteBorder3TopRight;
	private Sprite spriteBorder4Bottom;
	private Sprite spriteBorder4BottomLeft;
	private Sprite spriteBorder4BottomRight;
	private Sprite spriteBorder4Left;
	private Sprite spriteBorder4Right;
	private Sprite spriteBorder4Top;
	private Sprite spriteBorder4TopLeft;
	private Sprite spriteBorder4TopRight;
	/// <summary>
	/// Counter for the next snakeID; CreateSnake post-increments it, so the first snake gets 0 and
	/// IDs are not reused within this instance.
	/// </summary>
	public int snakeID = 0;
	/// <summary>
	/// Shared result buffers for GetRandomPosition's overlap queries; only the returned hit count
	/// is used, so a full buffer of 512 still reads as "occupied".
	/// </summary>
	private static Collider2D[] colliders = new Collider2D[512];
	private static ExtendGameObject[] egos = new ExtendGameObject[512];

	/// <summary>
	/// Reads each border prefab's SpriteRenderer sprite once, for all four styles and all eight
	/// pieces; CreateBorder dereferences these fields, so calling it before Init fails.
	/// </summary>
	public void Init()
	{
		//Cache Border Sprite
		spriteBorder1Bottom = ObjectManager.Instance.prefabBorder1Bottom.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1BottomLeft = ObjectManager.Instance.prefabBorder1BottomLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1BottomRight = ObjectManager.Instance.prefabBorder1BottomRight.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1Left = ObjectManager.Instance.prefabBorder1Left.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1Right = ObjectManager.Instance.prefabBorder1Right.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1Top = ObjectManager.Instance.prefabBorder1Top.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1TopLeft = ObjectManager.Instance.prefabBorder1TopLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder1TopRight = ObjectManager.Instance.prefabBorder1TopRight.GetComponent<SpriteRenderer>().sprite;

		spriteBorder2Bottom = ObjectManager.Instance.prefabBorder2Bottom.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2BottomLeft = ObjectManager.Instance.prefabBorder2BottomLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2BottomRight = ObjectManager.Instance.prefabBorder2BottomRight.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2Left = ObjectManager.Instance.prefabBorder2Left.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2Right = ObjectManager.Instance.prefabBorder2Right.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2Top = ObjectManager.Instance.prefabBorder2Top.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2TopLeft = ObjectManager.Instance.prefabBorder2TopLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder2TopRight = ObjectManager.Instance.prefabBorder2TopRight.GetComponent<SpriteRenderer>().sprite;

		spriteBorder3Bottom = ObjectManager.Instance.prefabBorder3Bottom.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3BottomLeft = ObjectManager.Instance.prefabBorder3BottomLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3BottomRight = ObjectManager.Instance.prefabBorder3BottomRight.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3Left = ObjectManager.Instance.prefabBorder3Left.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3Right = ObjectManager.Instance.prefabBorder3Right.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3Top = ObjectManager.Instance.prefabBorder3Top.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3TopLeft = ObjectManager.Instance.prefabBorder3TopLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder3TopRight = ObjectManager.Instance.prefabBorder3TopRight.GetComponent<SpriteRenderer>().sprite;

		spriteBorder4Bottom = ObjectManager.Instance.prefabBorder4Bottom.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4BottomLeft = ObjectManager.Instance.prefabBorder4BottomLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4BottomRight = ObjectManager.Instance.prefabBorder4BottomRight.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4Left = ObjectManager.Instance.prefabBorder4Left.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4Right = ObjectManager.Instance.prefabBorder4Right.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4Top = ObjectManager.Instance.prefabBorder4Top.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4TopLeft = ObjectManager.Instance.prefabBorder4TopLeft.GetComponent<SpriteRenderer>().sprite;
		spriteBorder4TopRight = ObjectManager.Instance.prefabBorder4TopRight.GetComponent<SpriteRenderer>().sprite;
	}

	void Start () 
	{
		// Resets the pending-spawn list when the object starts, before any level schedules delayed
		// spawns.
		levelCoroutineList.Clear();
	}

	public void Update () {
		//If shareware version
		if (ConfigManager.Instance.GetSharewareVersion() && !ConfigManager.Instance.sharewareUnlocked) 
		{
			// Shareware countdown: while the remaining time is at least 0.017 it loses one frame's
			// deltaTime per Update; below that, the trial data is saved and the application quits.
			if (ConfigManager.Instance.expiredTime < 0.017f)
			{
				//Save Trail Data
				ConfigManager.Instance.SaveTrailData();

				//Lunch Launcher
				if (!ConfigManager.Instance.launcherStarted)
				{
					// Starts the executable only once, because launcherStarted stays true if
					// Update runs again before the quit takes effect.
					Process.Start(".\\CandySnakeMaster.exe");
                    ConfigManager.Instance.launcherStarted = true;
				}
				
				Application.Quit();
			}
			else
			{
				ConfigManager.Instance.expiredTime -= Time.deltaTime;
			}
		}
	}

	//Clear relive snake stack
	public void ClearReliveSnakeStack()
	{
		reliveSnakeStack.Clear();
	}

	//Clear relive power up stack
	public void ClearRelivePowerUpStack()
	{
		relivePowerUpStack.Clear();
	}

	//Create snake on scene
    private IEnumerator CreateSnakeDelay(SnakeData _snake, float _delaySeconds) 
	{
		// Waits the given seconds before spawning; if ClearLevelCoroutine stops this coroutine
		// first, the snake is never created.
		yield return new WaitForSeconds(_delaySeconds);
		CreateSnake(_snake);
	}

    public void CreateSnake(SnakeData _snake, float _delaySeconds)
    {
        // The handle is recorded so a level reset can cancel the spawn; the list keeps handles of
        // coroutines that already finished until it is cleared.
        Coroutine coroutine = StartCoroutine(CreateSnakeDelay(_snake, _delaySeconds));
		levelCoroutineList.Add(coroutine);
	}

	//Clear level coroutine list
	public void ClearLevelCoroutine()
	{
		// Stops every recorded delayed spawn of the level, then empties the list so the next level
		// starts with no pending handles.
		foreach(Coroutine coroutine in levelCoroutineList)
		{
			StopCoroutine(coroutine);
		}
		levelCoroutineList.Clear();
	}

	//Create snake on scene
	public ExtendGameObject CreateSnake(SnakeData _snake)
	{
		//Skin not exist, return null
		if (SkinManager.Instance.GetSkinLength(_snake.skinID) == 1)
		{
			// A skin length of 1 is treated as "skin not found": the snake is not built and
			// callers receive null.
			UnityEngine.Debug.Log("Skin not exist: " + _snake.skinID);
			return null;
		}
		
		//Create snake head
		ExtendGameObject snakeHeadExGo = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.SNAKEHEAD);

		// The head comes from the object pool, so every field below is reset or overwritten to
		// clear state left from its previous use.
		SpriteRenderer spriteRenderer = snakeHeadExGo.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = SkinManager.Instance.GetHeadSprite(_snake.skinID, SKINSIZE.Small);
		
		CircleCollider2D circleCollider = snakeHeadExGo.GetComponent<CircleCollider2D>();
		// The collider radius equals half the head sprite's rect width, so a 32-pixel-wide sprite
		// gives a radius of 16.
		circleCollider.radius = spriteRenderer.sprite.rect.width/2;

		SnakeHead snakeHead = snakeHeadExGo.GetComponent<SnakeHead>();	
		// ResetSnake runs before any field is assigned, so the values set afterwards are not wiped
		// by it.
		snakeHead.ResetSnake();
		snakeHead.sr = spriteRenderer;
		snakeHead.id = _snake.id;
		snakeHead.SetSkinID(_snake.skinID);
		snakeHead.skinSize = SKINSIZE.Small;

		// A position equal to (-10000,-10000,-10000) asks for random placement: players get 500
		// units of clearance from walls, other snakes 100, and both keep 100 from other snakes.
		if (_snake.position == new Vector3(-10000f, -10000f, -10000f))
		{	
			if (_snake.isPlayer)
			{
				snakeHead.transform.position = GetRandomPosition(500f, 100f);
			}
			else
			{
				snakeHead.transform.position = GetRandomPosition(100f, 100f);
			}
		}
		else if (_snake.position == new Vector3(-10002f, -10002f, -10002f))
		{
			// The (-10002,-10002,-10002) marker places the snake at random with 250 units of
			// clearance from both walls and snakes.
			snakeHead.transform.position = GetRandomPosition(250f, 250f);
		}
		else
		{
			snakeHead.transform.position = _snake.position;
		}
		
		// The start position seeds headPath, so the path is never empty when the head begins
		// moving.
		snakeHead.headPath.AddFirst(snakeHead.transform.position);
		// Config speeds for every snake; for the player these are replaced further down by the
		// high-speed values.
		snakeHead.lineSpeed = ConfigManager.Instance.lineSpeed;
		snakeHead.angleSpeed = ConfigManager.Instance.angleSpeed;

		snakeHead.snakeSize = ConfigManager.Instance.snakeSize;
		snakeHead.snakeSizeTo = ConfigManager.Instance.snakeSize;
		snakeHead.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		snakeHead.snakeScaleTo = 0.5f;
		snakeHead.cameraZoomSizeTo = ConfigManager.Instance.normalCameraSize;
		// Post-increment: this snake takes the current counter and the next snake gets one more.
		snakeHead.snakeID = snakeID++;
		snakeHead.isPlayer = _snake.isPlayer;

		// Dictionary.Add throws on a duplicate key, so the head's own collider must not already be
		// in colliderDict when this runs.
		snakeHead.colliderDict.Add(snakeHead.GetComponent<Collider2D>(), 0);
		snakeHead.snakeState = STATETYPE.StateWander;

		snakeHead.mouthRadius = ConfigManager.Instance.snakeMouthRadius;
		snakeHead.startSegments = _snake.segments;
		// The raw position, including a random-placement marker, is kept as startPosition rather
		// than the position that was actually chosen.
		snakeHead.startPosition = _snake.position;
		snakeHead.relive = _snake.relive;
		snakeHead.reliveDelay = _snake.reliveDelay;
		snakeHead.reliveDelayDelta = _snake.reliveDelayDelta;
		snakeHead.canGrow = _snake.canGrow;
		snakeHead.growRate = _snake.growRate;
		snakeHead.canHide = _snake.canHide;
		snakeHead.bSmallBoss = _snake.SmallBoss;
		snakeHead.bMiddleBoss = _snake.MiddleBoss;
		snakeHead.bLargeBoss = _snake.LargeBoss;
		snakeHead.canRevenge = _snake.canRevenge;
		snakeHead.teamID = _snake.teamID;
		snakeHead.deadItem = _snake.deadItem;
		snakeHead.maxLength = _snake.maxLength;

		// Abilities are copied through EqualTo into the head's existing ability objects rather
		// than by replacing the references.
		snakeHead.powerUpAbility.EqualTo(_snake.powerUpAbility);
		snakeHead.hatchCandyAbility.EqualTo(_snake.hatchCandyAbility);

		//Create Light
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{			
			if (PlayerManager.Instance.currentLevelID == 6)
			{
				if (snakeHead.isPlayer)
				{
					snakeHead.SetLight(true, LIGHTCOLOR.White, 200f);
				}
				else
				{
					snakeHead.SetLight(true, LIGHTCOLOR.White, 20f);
				}
			}
			else if(PlayerManager.Instance.currentLevelID == 7)
			{
				if (snakeHead.isPlayer)
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Red, 200f);
				}
				else
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Red, 20f);
				}
			}
			else if (PlayerManager.Instance.currentLevelID == 8)
			{
				if (snakeHead.isPlayer)
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Green, 200f);
				}
				else
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Green, 20f);
				}
			}
			else if (PlayerManager.Instance.currentLevelID == 9)
			{
				if (snakeHead.isPlayer)
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Blue, 200f);
				}
				else
				{
					snakeHead.SetLight(true, LIGHTCOLOR.Blue, 20f);
				}				
			}
			else
			{
				if (snakeHead.isPlayer)
				{
					snakeHead.SetLight(true, (LIGHTCOLOR)UnityEngine.Random.Range(1, 4), 200f);
				}
				else
				{
					snakeHead.SetLight(true, (LIGHTCOLOR)UnityEngine.Random.Range(1, 4), 20f);
				}
			}
		}

		//Create boss particle effect		
		if (_snake.SmallBoss || _snake.MiddleBoss || _snake.LargeBoss)
		{
			if (snakeHead.bossParticleEffect == null)
			{
				snakeHead.bossParticleEffect = (BossParticleEffect)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTBOSSPARTICLE).mainBehaviour;
				snakeHead.bossParticleEffect.transform.position = snakeHead.transform.position;
				snakeHead.bossParticleEffect.transform.SetParent(snakeHead.transform);
			}
		
			snakeHead.bossParticleEffect.PlayParticle();
		}

		//Create mouth up effect
		if (snakeHead.mouthUpEffect == null)
		{
			snakeHead.mouthUpEffect = (MouthUpEffect)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTMOUTHUP).mainBehaviour;
			snakeHead.mouthUpEffect.transform.position = snakeHead.transform.position;
			snakeHead.mouthUpEffect.transform.SetParent(snakeHead.transform);
		}

		//Player show blinking effect
		if (_snake.isPlayer)
		{
			// The player's blinking sprite sits 8 units behind the head along local x and copies
			// the head's rotation when it is first attached.
			if (snakeHead.blinkingEffect == null)
			{
				snakeHead.blinkingEffect = (BlinkingEffect)ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.EFFECTBLINKING).mainBehaviour;
				snakeHead.blinkingEffect.GetComponent<SpriteRenderer>().sprite = UIManager.Instance.PlayerBlinkingSmall;
				snakeHead.blinkingEffect.transform.SetParent(snakeHead.transform);
				snakeHead.blinkingEffect.transform.localPosition = new Vector3(-8, 0, 0);
				snakeHead.blinkingEffect.transform.rotation = snakeHead.transform.rotation;
			}
		}

		//Player power up speed up
		if (_snake.isPlayer)
		{
			// The player always moves and turns at the high speeds, overriding the values set from
			// lineSpeed and angleSpeed above.
			snakeHead.lineSpeed = ConfigManager.Instance.lineSpeedHigh;
			snakeHead.angleSpeed = ConfigManager.Instance.angleSpeedHigh;
		}

		//Create map point
		ExtendGameObject mapPoint = null;
		// Minimap dot colour: green for the player, red for any boss, white for the rest; if the
		// pool returns nothing, the head keeps no map transform.
		if (_snake.isPlayer)
		{
			mapPoint = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPGREENPOINT);
			
		}
		else if (_snake.SmallBoss || _snake.MiddleBoss || _snake.LargeBoss)
		{
			mapPoint = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPREDPOINT);
		}
		else
		{
			mapPoint = ObjectManager.Instance.GetObjectFromPool(OBJECTTYPE.MAPWHITEPOINT);
		}

		if (mapPoint != null)
		{
			snakeHead.mapPointRectTransform = mapPoint.GetComponent<RectTransform>();
			mapPoint.transform.SetParent(UIManager.Instance.toolBarMap.transform);
		}

		//Attach camera and player
		if (_snake.isPlayer)
		{
			// The player's head becomes the camera target, the orthographic size is reset to 384,
			// and PlayerManager keeps a reference to the head.
			Camera.main.GetComponent<CameraLookat>().player = snakeHeadExGo.gameObject.transform;
			Camera.main.orthographicSize = 384f;
			PlayerManager.Instance.playerSnake = snakeHead;
		}
		else
		{
			//Add artificial intelligence
			AIControl aiControl = snakeHeadExGo.GetComponent<AIControl>();
			// Pooled heads may already carry AIControl from an earlier use, so the component is
			// added only if it is missing, then enabled and given this snake's state list.
			if (aiControl == null)
			{
				aiControl = snakeHeadExGo.gameObject.AddComponent<AIControl>();
			}

			aiControl.Enable();
			aiControl.SetAIStateList(_snake.aiDataList);
		}

		//Create body
		int bodyNum = ConfigManager.Instance.bodyNum;
		snakeHead.AddBody(bodyNum);

		//Create snake segments 
		int initBodyLength = _snake.segments;
		// A player that can grow and has a reliveLength other than -1 starts at that length
		// instead of its configured segment count.
		if (_snake.isPlayer && _snake.canGrow && _snake.reliveLength != -1)
		{
			initBodyLength = _snake.reliveLength;
		}
		// Each segment beyond the bodyNum already built multiplies currentEnergy by 1.08; for
		// example, 3 extra segments give 1.08^3 ≈ 1.26 times the energy, and a length of bodyNum
		// or less leaves the energy unchanged.
		for (int i=0; i<initBodyLength - bodyNum; i++)
		{
			snakeHead.currentEnergy = snakeHead.currentEnergy * 1.08f;
		}

		// Registering the head here is what makes it visible to the team queries, CalcTeamEnergy
		// and ReleaseAllSnakes.
		ObjectManager.Instance.allSnakesList.Add(snakeHead);

		return snakeHeadExGo;
	}

	//Generate new snake
	public void RelivePlayer()
	{
		// Acts only while the player is marked dead, and clears the flag straight away, so a
		// second call before the delayed spawn does not queue a second player.
		if (PlayerManager.Instance.isPlayerDead)
        {
            CreateSnake(LevelManager.Instance.player, LevelManager.Instance.player.reliveDelay);
            PlayerManager.Instance.isPlayerDead = false;

			// Each relive player has 25% candy deducted
			if (PlayerManager.Instance.currentLevelID < 17)
			{
				PlayerManager.Instance.currentCandyPoints = Mathf.CeilToInt(PlayerManager.Instance.currentCandyPoints * 
				0.75f);
			}
			else
			{
				PlayerManager.Instance.currentCandyPoints = Mathf.CeilToInt(PlayerManager.Instance.currentCandyPoints * 
				0.85f);
			}
        }
	}

    //Auto create relive snake
    public void AutoCreateReliveSnake()
    {
        //Relive dead snakes
		int iterations = reliveSnakeStack.Count; 
        // The count is taken before popping, so the loop drains the stack that exists now; IDs
        // with no enemy data are popped and dropped.
        for (int i=0; i<iterations; i++)
        {
            int reliveID = reliveSnakeStack.Pop();
			SnakeData snake = LevelManager.Instance.GetEnemyByID(reliveID);
             if (snake != null)
            {
                CreateSnake(snake, snake.reliveDelay);
            }
        }
    }

    //Create candy
    public ExtendGameObject CreateCandy (float _energy, float _scale)
	{
		float limitScale = _scale;
		// The scale is clamped at 2.273 for sizing, but the small-or-medium pool choice below
		// still tests the unclamped _scale.
		if (limitScale > 2.273f)
		{
			limitScale = 2.273f;
		}
	
		// A scale of exactly 1 selects a small candy prefab; any other scale selects the medium
		// variant with the same random number.
		int candyTypeRandNum = UnityEngine.Random.Range(1, 12);
		OBJECTTYPE candyType = OBJECTTYPE.NONE;
		if (_scale == 1f)
		{
			switch(candyTypeRandNum)
			{
				case 1:
					candyType = OBJECTTYPE.CANDY1_S;
					break;
				case 2:
					candyType = OBJECTTYPE.CANDY2_S;
					break;
				case 3:
					candyType = OBJECTTYPE.CANDY3_S;
					break;
				case 4:
					candyType = OBJECTTYPE.CANDY4_S;
					break;
				case 5:
					candyType = OBJECTTYPE.CANDY5_S;
					break;
				case 6:
					candyType = OBJECTTYPE.CANDY6_S;
					break;
				case 7:
					candyType = OBJECTTYPE.CANDY7_S;
					break;
				case 8:
					candyType = OBJECTTYPE.CANDY8_S;
					break;		
				case 9:
					candyType = OBJECTTYPE.CANDY9_S;
					break;	
				case 10:
					candyType = OBJECTTYPE.CANDY10_S;
					break;	
				case 11:
					candyType = OBJECTTYPE.CANDY11_S;
					break;
				case 12:
					candyType = OBJECTTYPE.CANDY12_S;
					break;
				default:
					break;
			}
		}
		else
		{
			switch(candyTypeRandNum)
			{
				case 1:
					candyType = OBJECTTYPE.CANDY1_M;
					break;
				case 2:
					candyType = OBJECTTYPE.CANDY2_M;
					break;
				case 3:
					candyType = OBJECTTYPE.CANDY3_M;
					break;
				case 4:
					candyType = OBJECTTYPE.CANDY4_M;
					break;
				case 5:
					candyType = OBJECTTYPE.CANDY5_M;
					break;
				case 6:
					candyType = OBJECTTYPE.CANDY6_M;
					break;
				case 7:
					candyType = OBJECTTYPE.CANDY7_M;
					break;
				case 8:
					candyType = OBJECTTYPE.CANDY8_M;
					break;		
				case 9:
					candyType = OBJECTTYPE.CANDY9_M;
					break;	
				case 10:
					candyType = OBJECTTYPE.CANDY10_M;
					break;	
				case 11:
					candyType = OBJECTTYPE.CANDY11_M;
					break;
				case 12:
					candyType = OBJECTTYPE.CANDY12_M;
					break;
				default:
					break;
			}
		}

		// Pooled candy keeps earlier state, so every movement flag is reset before reuse.
		ExtendGameObject candyExGo = ObjectManager.Instance.GetObjectFromPool(candyType);
		Candy candyScript = (Candy)candyExGo.mainBehaviour;
		candyScript.Energy = _energy;
		candyScript.isAttractted = false;
		candyScript.isSpreaded = false;
		candyScript.isFly = false;
		candyScript.isEmitted = false;
		// Large candy shrinks in proportion to the clamp: a scale of 1.5 gives scaleTo = 1.5 /
		// 2.273 ≈ 0.66, and any scale of 2.273 or more gives 1.
		if (limitScale == 1f)
		{
			candyScript.scaleTo = 1f;
		}
		else
		{
			candyScript.isLargeCandy = true;
			candyScript.scaleTo = limitScale/2.273f;
		}
		// The candy starts at zero scale while its birth-delay timer runs.
		candyExGo.transform.localScale = new Vector3(0, 0, 1);
		candyScript.bornDelayTimer.SetActive(true);
		
		return candyExGo;
	}

	//Generate regular candy
	public void GenerateCandy(int _type, int _number, float _duration, Vector3 _position, bool _isHatch = false)
	{
		//Set candy parameter
		float energy = 0.1f;
		float scale = 1f;
		int candyLayerMask = LayerMask.NameToLayer("CandyLayer");
		int points = 5;

		if (_type == 1)
		{
			energy = 0.1f;
			scale = 1f;
			candyLayerMask = LayerMask.NameToLayer("CandyLayer");
			points = 5;
		}
		else if (_type == 2)
		{
			energy = 0.2f;
			scale = 1.5f;
			candyLayerMask = LayerMask.NameToLayer("LargeCandyLayer");
			points = 10;
		}
		else if (_type == 3)
		{
			energy = 0.4f;
			scale = 2f;
			candyLayerMask = LayerMask.NameToLayer("LargeCandyLayer");
			points = 20;
		}

		for (int i = 0; i < _number; i++) 
		{
			// Each candy is placed at _position when hatched, otherwise at a random point inside
			// the map bounds with no spacing check.
			ExtendGameObject candyExGo = CreateCandy(energy, scale);
		
			//If hatch candy , position is set to snake head
			if (_isHatch)
			{
				candyExGo.transform.position = _position;
			}
			else
			{
				candyExGo.transform.position = GetNextCandyPosition();
			}
			

			//Set attract target layer
			candyExGo.gameObject.layer = candyLayerMask;
			Candy candyScript = (Candy)candyExGo.mainBehaviour;
			candyScript.SetDuration(_duration);
			candyScript.points = points;
			// Energy is set again here to the same value CreateCandy already assigned.
			candyScript.Energy = energy;
		}
	}

	//Spread dead snake candy
	public void SpreadDeadCandy(LinkedList<Vector3> _path, SnakeHead _snakeHead, SnakeHead _killedBySnakeHead)
	{
		// Both values grow with body length: with 40 body parts each candy carries 1.6 energy and
		// gets scale 40/40 + 1.023 = 2.023, which CreateCandy then clamps to 2.273 at most.
		float energyPerSegment = _snakeHead.bodyList.Count * 0.04f;
		float scale = _snakeHead.bodyList.Count / 40f + 1.023f;

		// Dynamic calculate candies num and points 
		int candiesNumber = 2;

		// Dynamic calculate candies points
		int perCandyPoints = 5;
		//When you get more coins than usual in an earlier level, the number of coins dropped after death is reduced but not cleared.  Level 13 starting
		if (PlayerManager.Instance.currentLevelID < 14)
		{
			candiesNumber = Mathf.CeilToInt(_snakeHead.bodyList.Count * 0.15f);
			perCandyPoints = Mathf.CeilToInt(_snakeHead.bodyList.Count * 0.5f);
		}
		else
		{
			candiesNumber = Mathf.CeilToInt(_snakeHead.bodyList.Count * 0.18f);
			perCandyPoints = Mathf.CeilToInt(_snakeHead.bodyList.Count * 0.7f);
		}

        int count = 0;
		// One candy is placed at every tenth path point, and the loop stops once the planned
		// number is placed, so a path with fewer points yields fewer candies.
		foreach(Vector3 point in _path)
		{
			count++;
			if (count == 10)
			{
				count = 0;
				ExtendGameObject candyExGo = CreateCandy(energyPerSegment, scale);

				// Only x and y are copied, so dropped candy sits at z = 0 whatever the path's
				// depth.
				candyExGo.transform.position = new Vector3(point.x, point.y);
				candyExGo.gameObject.layer = LayerMask.NameToLayer("LargeCandyLayer");
				Candy candyScript = (Candy)candyExGo.mainBehaviour;
				candyScript.snakeID = _snakeHead.snakeID;
				candyScript.SetDuration(10f);
				candyScript.points = perCandyPoints;

				//If dead snake, fly candy to killed by snakehead
				if (_killedBySnakeHead != null)
				{
					candyScript.isFly = true;
					candyScript.flySnakeHead = _killedBySnakeHead;
					candyScript.flySnakeID = _killedBySnakeHead.snakeID;
				}

				candiesNumber--;
				if (candiesNumber == 0)
				{
					break;
				}
			}
		}
	}

	//Auto create relive power up
    public void AutoCreateRelivePowerUp()
    {
        //Relive power ups
		int iterations = relivePowerUpStack.Count; 
        // Like AutoCreateReliveSnake: the stack's size is captured first, and IDs that
        // LevelManager cannot resolve are discarded.
        for (int i=0; i<iterations; i++)
        {
            int reliveID = relivePowerUpStack.Pop();
			PowerUpData powerUp = LevelManager.Instance.GetPowerUpByID(reliveID);
             if (powerUp != null)
            {
               CreatePowerUp(powerUp, powerUp.reliveDelay);
            }
        }
    }

	//Create power up on scene
    private IEnumerator CreatePowerUpDelay(PowerUpData _powerUp, float _delaySeconds) 
	{
		// Stopped by ClearLevelCoroutine like the snake spawns, in which case the power-up never
		// appears.
		yield return new WaitForSeconds(_delaySeconds);
		CreatePowerUp(_powerUp);
	}

    public void CreatePowerUp(PowerUpData _powerUp, float _delaySeconds)
    {
        Coroutine coroutine = StartCoroutine(CreatePowerUpDelay(_powerUp, _delaySeconds));
		levelCoroutineList.Add(coroutine);
	}

    public void CreatePowerUp(PowerUpData _powerUp)
    {
        // The pool is keyed by the data's OBJECTTYPE, and the object is moved onto PowerUpsLayer
        // on every reuse.
        ExtendGameObject powerUpExGo = ObjectManager.Instance.GetObjectFromPool(_powerUp.type);
        powerUpExGo.gameObject.layer = LayerMask.NameToLayer("PowerUpsLayer");

		// Only the (-10000,-10000,-10000) marker triggers random placement, with 100 units of
		// clearance from walls and snakes.
		if (_powerUp.position == new Vector3(-10000f, -10000f, -10000f))
		{
			powerUpExGo.transform.position = GetRandomPosition(100f, 100f);
		}
		else
		{
			powerUpExGo.transform.position = _powerUp.position;
		}

		PowerUps powerUpScript = (PowerUps)powerUpExGo.mainBehaviour;
		powerUpScript.transform.localScale = new Vector3(1, 1, 1);
		powerUpScript.NewDestPosition();
		powerUpScript.SetID(_powerUp.id);
		// skinID is cleared on every reuse so only change-skin power-ups carry a skin, picked at
		// random.
		powerUpScript.skinID = string.Empty;
		if (_powerUp.type == OBJECTTYPE.POWERUPSCHANGESKIN)
		{
			powerUpScript.skinID = SkinManager.Instance.GetRandomSkin();
		}
		
		powerUpScript.SetDuration(_powerUp.duration);
		powerUpScript.SetEnergyPoints(_powerUp.energy, _powerUp.points);
    	powerUpScript.canScale = _powerUp.canScale;
		powerUpScript.canChange = _powerUp.canChange;
    	powerUpScript.SetChangeTime(_powerUp.changeTime);

    	// The power-up starts fully transparent with its birth-delay timer running and an attract
    	// speed of 400.
    	powerUpScript.bornDelayTimer.SetActive(true);
    	powerUpScript.SetAlpha(0);
    	powerUpScript.SetAttractSpeed(400f);

		//Set fire fly light color
		if (_powerUp.type == OBJECTTYPE.POWERUPSFIREFLY)
		{
			if (PlayerManager.Instance.currentLevelID == 6)
			{
				powerUpScript.SetLightColor(LIGHTCOLOR.White);
			}
			else if(PlayerManager.Instance.currentLevelID == 7)
			{
				powerUpScript.SetLightColor(LIGHTCOLOR.Red);
			}
			else if (PlayerManager.Instance.currentLevelID == 8)
			{
				powerUpScript.SetLightColor(LIGHTCOLOR.Green);
			}
			else if (PlayerManager.Instance.currentLevelID == 9)
			{
				powerUpScript.SetLightColor(LIGHTCOLOR.Blue);
			}
			else
			{
				powerUpScript.SetLightColor((LIGHTCOLOR)UnityEngine.Random.Range(1, 4));
			}
		}

		//Change new snake sprite
		if (_powerUp.type == OBJECTTYPE.POWERUPSNEWSNAKE)
		{
			// New-snake power-ups use the small sprite below level 20 and the large sprite from
			// level 20 on.
			if (PlayerManager.Instance.currentLevelID < 20)
			{
				powerUpExGo.spriteRenderer.sprite = ObjectManager.Instance.PowerUpsNewSnakeSmall;
			}
			else
			{
				powerUpExGo.spriteRenderer.sprite = ObjectManager.Instance.PowerUpsNewSnakeLarge;
			}		
		}
    }

	//Spread chest coin
	public void SpreadChestCoin(Vector3 _chestPosition, int _chestID)
	{
		// Coin IDs are the chest ID times 1000 plus 0 to 49, so chest 3 gives IDs 3000 to 3049;
		// they are marked not to relive.
		int chestCoinID = _chestID * 1000;
		for (int i=0; i < 50; i++)
		{
			PowerUpData powerUpData = new PowerUpData();
			powerUpData.id = chestCoinID + i;
			powerUpData.relive = false;
			// Each coin lands at a random point within 30 units of the chest, using only its x and
			// y.
			powerUpData.position = VectorTool.ToVector2(_chestPosition) + UnityEngine.Random.insideUnitCircle * 30f;
			powerUpData.type = OBJECTTYPE.POWERUPSCOIN;
			
			// Coins are created at once, not through the delayed overload, so ClearLevelCoroutine
			// cannot cancel them.
			CreatePowerUp(powerUpData);
		}
	}

	//Set scene background image
	public void SetSceneBackground (int _sceneBackgroundID)
	{
		// All four backgrounds are switched off first, so any ID other than 1 to 4 leaves none
		// shown.
		UIManager.Instance.levelBackground1.SetActive(false);
		UIManager.Instance.levelBackground2.SetActive(false);
		UIManager.Instance.levelBackground3.SetActive(false);
		UIManager.Instance.levelBackground4.SetActive(false);
		if (_sceneBackgroundID == 1)
		{
			UIManager.Instance.levelBackground1.SetActive(true);
		}
		else if (_sceneBackgroundID == 2)
		{
			UIManager.Instance.levelBackground2.SetActive(true);
		}
		else if (_sceneBackgroundID == 3)
		{
			UIManager.Instance.levelBackground3.SetActive(true);
		}
		else if (_sceneBackgroundID == 4)
		{
			UIManager.Instance.levelBackground4.SetActive(true);
		}
	}

	//Get random position where the candy spread down
	public Vector3 GetNextCandyPosition()
    {
		// Tile size per background: 128 by default, 512 for backgrounds 2 and 3, and 574 by 192
		// for background 4. The bounds are half the block count times the tile size, so 10 blocks
		// on background 2 give maxX = 10 * 512 / 2 = 2560.
		float backgroundWidth = 128f;
		float backgroundHeight = 128f;
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			backgroundWidth = 512f;
			backgroundHeight = 512f;
		}
		else if (LevelManager.Instance.sceneData.BackgroundID == 3)
		{
			backgroundWidth = 512f;
			backgroundHeight = 512f;
		}
		else if (LevelManager.Instance.sceneData.BackgroundID == 4)
		{
			backgroundWidth = 574f;
			backgroundHeight = 192f;
		}

		float maxX = LevelManager.Instance.sceneData.XBlockNum * backgroundWidth/2;
		float maxY = LevelManager.Instance.sceneData.YBlockNum * backgroundHeight/2;
		
		return new Vector3(UnityEngine.Random.Range(-maxX, maxX), UnityEngine.Random.Range(-maxY, maxY));
	}

	//Get random position where the snake birth
	public Vector3 GetRandomPosition(float _wallDistance = 100f, float _snakeDistance = 100f)
	{
		// Layer indices are turned into bitmasks, since the overlap queries take masks and not
		// layer numbers.
		LayerMask wallLayerMask = 1 << LayerMask.NameToLayer("WallLayer");
		LayerMask snakeHeadLayerMask = 1 << LayerMask.NameToLayer("SnakeHeadLayer");
		LayerMask snakeBodyLayerMask = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
		
		Vector2 rPos;
		// Uses the same bounds rule as GetNextCandyPosition.
		float backgroundWidth = 128f;
		float backgroundHeight = 128f;
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			backgroundWidth = 512f;
			backgroundHeight = 512f;
		}
		else if (LevelManager.Instance.sceneData.BackgroundID == 3)
		{
			backgroundWidth = 512f;
			backgroundHeight = 512f;
		}
		else if (LevelManager.Instance.sceneData.BackgroundID == 4)
		{
			backgroundWidth = 574f;
			backgroundHeight = 192f;
		}

		float maxX = LevelManager.Instance.sceneData.XBlockNum * backgroundWidth/2;
		float maxY = LevelManager.Instance.sceneData.YBlockNum * backgroundHeight/2;

		int egosCount = -1;
		int collidersCount = -1;
		
		// Keeps sampling until a point is clear of snake bodies and heads within _snakeDistance
		// and of walls within _wallDistance; there is no attempt limit.
		while (true)
		{
			rPos = new Vector2(UnityEngine.Random.Range(-maxX, maxX), UnityEngine.Random.Range(-maxY, maxY));
			
			// Body parts are tested through MyPhysics into the ExtendGameObject buffer, while
			// walls and heads use Physics2D colliders.
			egosCount = MyPhysics.OverlapCircleNonAlloc(rPos, _snakeDistance, egos, snakeBodyLayerMask);
			if (egosCount != 0)
			{
				continue;
			}
			
			collidersCount = Physics2D.OverlapCircleNonAlloc(rPos, _wallDistance, colliders, wallLayerMask);
			if (collidersCount != 0)
			{
				continue;
			}
			
			collidersCount = Physics2D.OverlapCircleNonAlloc(rPos, _snakeDistance, colliders, snakeHeadLayerMask);
			if (collidersCount != 0)
			{
				continue;
			}
			break;
		}

		return rPos;
	}

	//Create border
	public void CreateBorder(int _borderID, int _x, int _y)
	{
		//Destroy exist border
		List<GameObject> children = new List<GameObject>();
		// Every existing child is collected into a list first and destroyed afterwards, so
		// rebuilding the border does not stack a new ring on the old one.
		foreach (Transform child in UIManager.Instance.levelBorder.transform)
		{
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));

		ExtendGameObject extendGameObject = null;
		// Style 1 sizes are the defaults and styles 2 to 4 replace them; any other ID keeps the
		// style 1 sizes, but no prefab is created for it below.
		float borderTopWidth = spriteBorder1Top.rect.width;
		float borderTopHeight = spriteBorder1Top.rect.height;
		float borderBottomHeight = spriteBorder1Bottom.rect.height;
		float borderTopLeftWidth = spriteBorder1TopLeft.rect.width;
		float borderTopLeftHeight = spriteBorder1TopLeft.rect.height;
		float borderTopRightWidth = spriteBorder1TopRight.rect.width;
		float borderTopRightHeight = spriteBorder1TopRight.rect.height;
		float borderBottomLeftWidth = spriteBorder1BottomLeft.rect.width;
		float borderBottomLeftHeight = spriteBorder1BottomLeft.rect.height;
		float borderBottomRightWidth = spriteBorder1BottomRight.rect.width;
		float borderBottomRightHeight = spriteBorder1BottomRight.rect.height;
		float borderLeftWidth = spriteBorder1Left.rect.width;
		float borderLeftHeight = spriteBorder1Left.rect.height;
		float borderRightWidth = spriteBorder1Right.rect.width;
		
		if (_borderID == 2)
		{
			borderTopWidth = spriteBorder2Top.rect.width;
			borderTopHeight = spriteBorder2Top.rect.height;
			borderBottomHeight = spriteBorder2Bottom.rect.height;
			borderTopLeftWidth = spriteBorder2TopLeft.rect.width;
			borderTopLeftHeight = spriteBorder2TopLeft.rect.height;
			borderTopRightWidth = spriteBorder2TopRight.rect.width;
			borderTopRightHeight = spriteBorder2TopRight.rect.height;
			borderBottomLeftWidth = spriteBorder2BottomLeft.rect.width;
			borderBottomLeftHeight = spriteBorder2BottomLeft.rect.height;
			borderBottomRightWidth = spriteBorder2BottomRight.rect.width;
			borderBottomRightHeight = spriteBorder2BottomRight.rect.height;
			borderLeftWidth = spriteBorder2Left.rect.width;
			borderLeftHeight = spriteBorder2Left.rect.height;
			borderRightWidth = spriteBorder2Right.rect.width;
		}
		else if (_borderID == 3)
		{
			borderTopWidth = spriteBorder3Top.rect.width;
			borderTopHeight = spriteBorder3Top.rect.height;
			borderBottomHeight = spriteBorder3Bottom.rect.height;
			borderTopLeftWidth = spriteBorder3TopLeft.rect.width;
			borderTopLeftHeight = spriteBorder3TopLeft.rect.height;
			borderTopRightWidth = spriteBorder3TopRight.rect.width;
			borderTopRightHeight = spriteBorder3TopRight.rect.height;
			borderBottomLeftWidth = spriteBorder3BottomLeft.rect.width;
			borderBottomLeftHeight = spriteBorder3BottomLeft.rect.height;
			borderBottomRightWidth = spriteBorder3BottomRight.rect.width;
			borderBottomRightHeight = spriteBorder3BottomRight.rect.height;
			borderLeftWidth = spriteBorder3Left.rect.width;
			borderLeftHeight = spriteBorder3Left.rect.height;
			borderRightWidth = spriteBorder3Right.rect.width;
		}
		else if (_borderID == 4)
		{
			borderTopWidth = spriteBorder4Top.rect.width;
			borderTopHeight = spriteBorder4Top.rect.height;
			borderBottomHeight = spriteBorder4Bottom.rect.height;
			borderTopLeftWidth = spriteBorder4TopLeft.rect.width;
			borderTopLeftHeight = spriteBorder4TopLeft.rect.height;
			borderTopRightWidth = spriteBorder4TopRight.rect.width;
			borderTopRightHeight = spriteBorder4TopRight.rect.height;
			borderBottomLeftWidth = spriteBorder4BottomLeft.rect.width;
			borderBottomLeftHeight = spriteBorder4BottomLeft.rect.height;
			borderBottomRightWidth = spriteBorder4BottomRight.rect.width;
			borderBottomRightHeight = spriteBorder4BottomRight.rect.height;
			borderLeftWidth = spriteBorder4Left.rect.width;
			borderLeftHeight = spriteBorder4Left.rect.height;
			borderRightWidth = spriteBorder4Right.rect.width;
		}
		
		// The playfield measures _x top tiles wide and _y left tiles high, so 10 tiles 100 wide by
		// 8 tiles 100 high give 1000 by 800.
		float sceneWidth = borderTopWidth * _x;
		float sceneHeight = borderLeftHeight * _y;

		// Half-diagonal of the playfield plus 396: for 1000 by 800 this is sqrt(500² + 400²) + 396
		// ≈ 1036.3, stored on UIManager.
		float borderMaxDistance = Mathf.Sqrt(Mathf.Pow((sceneWidth)/2, 2) + Mathf.Pow((sceneHeight)/2, 2)) + 396f;
		UIManager.Instance.zeroToBorderMaxDistance = borderMaxDistance;

		//Create width top border
		if (_borderID == 1)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1TopLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 2)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2TopLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 3)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3TopLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 4)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4TopLeft).GetComponent<ExtendGameObject>();
		}
		
		// Corners sit just outside the playfield rectangle: the top-left centre is at (-(W/2 +
		// cornerWidth/2), H/2 + cornerHeight/2), and the other three mirror its signs.
		float posX = -(sceneWidth/2 + borderTopLeftWidth/2);
		float posY = sceneHeight/2 + borderTopLeftHeight/2;
		extendGameObject.transform.position = new Vector3(posX, posY, 0);
		extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

		var spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
		// On background 2 every border piece uses the light material; on the others it uses the
		// default material. This check repeats for each piece created.
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			spriteRenderer.material = ConfigManager.Instance.lightMaterial;
		}
		else
		{
			spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
		}

		if (_borderID == 1)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1TopRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 2)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2TopRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 3)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3TopRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 4)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4TopRight).GetComponent<ExtendGameObject>();
		}
		
		posX = sceneWidth/2 + borderTopRightWidth/2;
		posY = sceneHeight/2 + borderTopRightHeight/2;
		extendGameObject.transform.position = new Vector3(posX, posY, 0);
		extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

		spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			spriteRenderer.material = ConfigManager.Instance.lightMaterial;
		}
		else
		{
			spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
		}

		//Create width bottom border	
		if (_borderID == 1)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1BottomLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 2)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2BottomLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 3)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3BottomLeft).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 4)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4BottomLeft).GetComponent<ExtendGameObject>();
		}

		posX = -(sceneWidth/2 + borderBottomLeftWidth/2);
		posY = -(sceneHeight/2 + borderBottomLeftHeight/2);
		extendGameObject.transform.position = new Vector3(posX, posY, 0);
		extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

		spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			spriteRenderer.material = ConfigManager.Instance.lightMaterial;
		}
		else
		{
			spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
		}

		if (_borderID == 1)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1BottomRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 2)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2BottomRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 3)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3BottomRight).GetComponent<ExtendGameObject>();
		}
		else if (_borderID == 4)
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4BottomRight).GetComponent<ExtendGameObject>();
		}		

		posX = sceneWidth/2 + borderBottomRightWidth/2;
		posY = -(sceneHeight/2 + borderBottomRightHeight/2);
		extendGameObject.transform.position = new Vector3(posX, posY, 0);
		extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

		spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
		if (LevelManager.Instance.sceneData.BackgroundID == 2)
		{
			spriteRenderer.material = ConfigManager.Instance.lightMaterial;
		}
		else
		{
			spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
		}
		
		//Create border
		for (int i = 0; i < _x; i++)
		{
			if (_borderID == 1)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1Top).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 2)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2Top).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 3)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3Top).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 4)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4Top).GetComponent<ExtendGameObject>();
			}

			// Top and bottom tiles are centred side by side from the left edge: tile i sits at
			// -W/2 + i*w + w/2, so with W = 1000 and w = 100 tile 0 is at -450.
			posX = (-sceneWidth/2 + (i * borderTopWidth + borderTopWidth/2));
			// The tile's outer edge lines up with the outer edge of the top-left corner, whatever
			// the heights of the two pieces.
			posY = (sceneHeight/2 + borderTopLeftHeight - borderTopHeight/2);
			extendGameObject.transform.position = new Vector3(posX, posY, 0);
			extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

			spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
			if (LevelManager.Instance.sceneData.BackgroundID == 2)
			{
				spriteRenderer.material = ConfigManager.Instance.lightMaterial;
			}
			else
			{
				spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
			}

			if (_borderID == 1)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1Bottom).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 2)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2Bottom).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 3)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3Bottom).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 4)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4Bottom).GetComponent<ExtendGameObject>();
			}			
			
			posX = (-sceneWidth/2 + (i * borderTopWidth + borderTopWidth/2));
			// The bottom row lines up with the outer edge of the bottom-left corner.
			posY = -(sceneHeight/2 + borderBottomLeftHeight - borderBottomHeight/2);
			extendGameObject.transform.position = new Vector3(posX, posY, 0);
			extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

			spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
			if (LevelManager.Instance.sceneData.BackgroundID == 2)
			{
				spriteRenderer.material = ConfigManager.Instance.lightMaterial;
			}
			else
			{
				spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
			}
		}

		//Create height border
		for (int i = 0; i < _y; i++)
		{
			if (_borderID == 1)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1Left).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 2)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2Left).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 3)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3Left).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 4)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4Left).GetComponent<ExtendGameObject>();
			}			
			
			// Side tiles are stacked up from the bottom edge and aligned with the outer edge of
			// the corner pieces' width.
			posX = (-sceneWidth/2 - borderTopLeftWidth + borderLeftWidth/2);
			posY = (-sceneHeight/2 + (i * borderLeftHeight + borderLeftHeight/2));
			extendGameObject.transform.position = new Vector3(posX, posY, 0);
			extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

			spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
			if (LevelManager.Instance.sceneData.BackgroundID == 2)
			{
				spriteRenderer.material = ConfigManager.Instance.lightMaterial;
			}
			else
			{
				spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
			}

			if (_borderID == 1)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder1Right).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 2)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder2Right).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 3)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder3Right).GetComponent<ExtendGameObject>();
			}
			else if (_borderID == 4)
			{
				extendGameObject = Instantiate(ObjectManager.Instance.prefabBorder4Right).GetComponent<ExtendGameObject>();
			}			

			posX = (sceneWidth/2 + borderTopRightWidth - borderRightWidth/2);
			posY = (-sceneHeight/2 + (i * borderLeftHeight + borderLeftHeight/2));
			extendGameObject.transform.position = new Vector3(posX, posY, 0);
			extendGameObject.transform.SetParent(UIManager.Instance.levelBorder.transform);

			spriteRenderer = extendGameObject.GetComponent<SpriteRenderer>();
			if (LevelManager.Instance.sceneData.BackgroundID == 2)
			{
				spriteRenderer.material = ConfigManager.Instance.lightMaterial;
			}
			else
			{
				spriteRenderer.material = ConfigManager.Instance.defaultMaterial;
			}

		}
	}

	//Create background checker
	public void CreateBackgroundChecker(int _sceneBackgroundID)
	{
		// Fixed 512 spacing for the checker grid, whichever background is chosen.
		float borderSize = 512f;

		GameObject background = null;
		OBJECTTYPE poolType = OBJECTTYPE.NONE;
		// IDs outside 1 to 4 leave background null, and the DetachChildren call then throws.
		if (_sceneBackgroundID == 1)
		{
			background = UIManager.Instance.levelBackground1;
			poolType = OBJECTTYPE.BACKGROUNDCHECKER1;
		}
		else if (_sceneBackgroundID == 2)
		{
			background = UIManager.Instance.levelBackground2;
			poolType = OBJECTTYPE.BACKGROUNDCHECKER2;
		}
		else if (_sceneBackgroundID == 3)
		{
			background = UIManager.Instance.levelBackground3;
			poolType = OBJECTTYPE.BACKGROUNDCHECKER3;
		}
		else if (_sceneBackgroundID == 4)
		{
			background = UIManager.Instance.levelBackground4;
			poolType = OBJECTTYPE.BACKGROUNDCHECKER4;
		}

		//Detach all children
		background.transform.DetachChildren();

		//Create grid
		for(int nOuterIndex = 0 ; nOuterIndex < 28; ++nOuterIndex)
		{
			// A 28 by 28 grid of 784 tiles from -14 * 512 = -7168 to 13 * 512 = 6656 on each axis,
			// so it is one tile off-centre towards negative x and y.
			for(int nInnerIndex = 0 ; nInnerIndex < 28; ++nInnerIndex)
			{
				ExtendGameObject checkerExGo = ObjectManager.Instance.GetObjectFromPool(poolType);
				float posX = (nOuterIndex - 14) * borderSize;
				float posY = (nInnerIndex - 14) * borderSize;
				checkerExGo.transform.position = new Vector3(posX, posY, 0);
				checkerExGo.transform.SetParent(background.transform);
			}
		}
	}

	//Check whether time's up
	public bool IsTimeUp()
	{
		// Time counts as up at zero or below.
		if (PlayerManager.Instance.currentLeftTime > 0)
		{
			return false;
		}
		return true;
	}

	//Check whether Candy Points enough
	public bool IsCandyPointsEnough()
	{
		// Reaching the target exactly counts as enough.
		if (PlayerManager.Instance.currentCandyPoints >= LevelManager.Instance.successData.CandyPoints)
		{
			return true;
		}
		return false;
	}

	//Release all snakes on scene
    public void ReleaseAllSnakes()
    {
        // The list is not changed inside the loop, which would break the foreach; it is emptied
        // only after every head is reset and pooled.
        foreach (SnakeHead snakeHead in ObjectManager.Instance.allSnakesList)
        {
            snakeHead.ResetSnake();

            ObjectManager.Instance.PushObjectToPool(snakeHead.gameObject);
        }

        ObjectManager.Instance.allSnakesList.Clear();
    }

    public void ClearSnakeCandyChecker()
    {
        // Snakes are returned to the pool before the pool is reset, so the reset also covers them.
        ReleaseAllSnakes();
        ObjectManager.Instance.ResetObjectPool();
    }
	
	//Get the snakehead list which with the same teamID.
	public List<SnakeHead> GetTeamSnakeHeads(SnakeHead _snakeHead)
	{
		// Null is returned both for a null snake and for teamID -1; otherwise the list includes
		// the snake itself if it is registered.
		if (_snakeHead == null)
			return null;

		//if teamID = -1 , means itself.
		if (_snakeHead.teamID == -1)
			return null;

		//Add all teamSnakeHeads.
		teamSnakeHeads.Clear();
		foreach (SnakeHead snakeHead in ObjectManager.Instance.allSnakesList)
		{
			if (snakeHead.teamID == _snakeHead.teamID)
			{
				teamSnakeHeads.Add(snakeHead);
			}
		}	

		return teamSnakeHeads;
	}

	//Calc whether the snakehead's team is the top one.
	public bool TeamIsTopOne(SnakeHead _snakeHead)
	{
		// if teamID = -1 ,they have no team.
		if (_snakeHead.teamID == -1)
			return false;

		//Calc Team Snakes Energy
		Dictionary<int, float> teamSnakesEnergy = new Dictionary<int, float>();
		// Team energy is summed the same way as CalcTeamEnergy, but into a local dictionary, so
		// teamCountDict is not touched.
		foreach (SnakeHead snakeHead in ObjectManager.Instance.allSnakesList)
		{
			//teamID = -1 , they have no team.
			if (snakeHead.teamID == -1)
				continue;

			if (!(teamSnakesEnergy.ContainsKey(snakeHead.teamID)))
			{
				teamSnakesEnergy.Add(snakeHead.teamID, snakeHead.currentEnergy);
			}
			else
			{
				teamSnakesEnergy[snakeHead.teamID] += snakeHead.currentEnergy;
			}
		}

		//Return whether the snakehead's team is the top one.
		bool res = true;
		// The snake's team must have at least one member in allSnakesList, otherwise this lookup
		// throws KeyNotFoundException.
		float own_team_energy = teamSnakesEnergy[_snakeHead.teamID];
		foreach (KeyValuePair<int, float> kv in teamSnakesEnergy)
		{
			//Skip own team.
			if (kv.Key == _snakeHead.teamID)
				continue;

			//Check whether the snakehead's team is the top one.
			if (kv.Value > own_team_energy)
			{
				res = false;
				break;
			}
		}
		
		return res;
	}

	//create effect on scene
	public ExtendGameObject CreateEffect(string _name)
	{
		ExtendGameObject extendGameObject = null;
		
		// Any other name returns null; each match creates a new instance that is not pooled.
		if (_name == "LevelClearCircle")
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabLevelClearCircle).GetComponent<ExtendGameObject>();
		}
		else if (_name == "LevelClearStar")
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabLevelClearStar).GetComponent<ExtendGameObject>();
		}
		else if (_name == "LevelClearAddCoin")
		{
			extendGameObject = Instantiate(ObjectManager.Instance.prefabLevelClearAddCoin).GetComponent<ExtendGameObject>();
		}

		return extendGameObject;
	}

	//Emit powerUps candy
	public void EmitPowerUpsCandy(SnakeHead _snakeHead, int _number)
	{
		// Uses the same size formula as SpreadDeadCandy: 40 body parts give 1.6 energy and scale
		// 2.023 per candy.
		float energyPerSegment = _snakeHead.bodyList.Count * 0.04f;
		float scale = _snakeHead.bodyList.Count / 40f + 1.023f;
		
		//Emit candy when power ups speed down 
		ExtendGameObject candyExGo = null;
		for (int i = 0; i < _number; i++) 
		{
			candyExGo = CreateCandy(energyPerSegment, scale);

			candyExGo.transform.position = _snakeHead.transform.position;
			candyExGo.gameObject.layer = LayerMask.NameToLayer("LargeCandyLayer");
			Candy candyScript = (Candy)candyExGo.mainBehaviour;
			candyScript.snakeID = _snakeHead.snakeID;
			candyScript.isEmitted = true;
			// The collider is looked up once and cached on the candy, then made a trigger so
			// emitted candy does not push other objects.
			if (candyScript.collider == null) 
			{
				candyScript.collider = candyScript.GetComponent<CircleCollider2D>();
			}
			candyScript.collider.isTrigger = true;

			// Each candy aims within ±45 degrees of the head direction, at a distance of scale *
			// 275; a scale of 2.023 gives about 556 units.
			Vector3 emitDir = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-45f, 45f)) * _snakeHead.headDirection;
			candyScript.emitPosition = _snakeHead.transform.position + emitDir.normalized * (scale * 275f);
			// The current scale is saved as emitScale before the candy is shrunk to 0.1 for its
			// flight.
			candyScript.emitScale = candyExGo.transform.localScale.x;
			candyExGo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		}
	}
	
	//Calc the teams' snakes Energy
	public void CalcTeamEnergy()
	{
		// Cleared first so teams with no remaining snakes drop out; snakes with teamID -1 are left
		// out.
		teamCountDict.Clear();
		foreach (SnakeHead snakeHead in ObjectManager.Instance.allSnakesList)
		{
			if (snakeHead.teamID == -1)
			{
				continue;
			}

			if (!(teamCountDict.ContainsKey(snakeHead.teamID)))
			{
				teamCountDict.Add(snakeHead.teamID, snakeHead.currentEnergy);
			}
			else
			{
				teamCountDict[snakeHead.teamID] += snakeHead.currentEnergy;
			}
		}
	}

	public void DemoModeFadeIn()
	{
		UIManager.Instance.UIFadeBlack.GetComponent<BlackFade>().StartFadeIn();
	}

	public void DemoModeFadeOut()
	{
		UIManager.Instance.UIFadeBlack.GetComponent<BlackFade>().StartFadeOut();
		// The listener and all four scene tracks fade over 1 second while the black overlay fades.
		SoundManager.Instance.AudioListenerFadeOut(1f);
		SoundManager.Instance.Scene1FadeOut(1f);
		SoundManager.Instance.Scene2FadeOut(1f);
		SoundManager.Instance.Scene3FadeOut(1f);
		SoundManager.Instance.Scene4FadeOut(1f);
	}

	//Push power up back to stack for relive.
	public void PushPowerUpData(PowerUpData _powerup)
	{
		//adjust to normal when relive next level.
		LevelManager.Instance.AdjustPowerUpReliveDelay(_powerup.id);
		GameManager.Instance.relivePowerUpStack.Push(_powerup.id);
	}

	//Create new snake
	public void HatchNewSnake(SnakeHead _snakehead)
	{
		// Does nothing if LevelManager has no hatch snake for this ID.
		SnakeData snakedata = LevelManager.Instance.GetHatchSnakeByID(99999);
		if (snakedata == null)
			return;

		// The hatchling takes the parent's team, skin and current position, so it spawns at the
		// parent's head and not at a random point.
		snakedata.teamID = _snakehead.teamID;
		snakedata.skinID = _snakehead.skinID;
		snakedata.position = _snakehead.transform.position;
		CreateSnake(snakedata);
	}

	//All Snake speed down for special ability
	public void AllSnakeSpeedDown()
	{
		// Sets the flag and a 10-second timer on LevelManager; the duration is set before Reset,
		// so the timer restarts from the new length.
		LevelManager.Instance.allSnakeSpeedDown = true;
		LevelManager.Instance.allSnakeSpeedDownTimer.SetActive(true);
		LevelManager.Instance.allSnakeSpeedDownTimer.SetDuration(10f);
		LevelManager.Instance.allSnakeSpeedDownTimer.Reset();
	}
}
