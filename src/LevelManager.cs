/*
 * Turns a level text resource into level data and then into game objects. LoadLevel first clears
 * every per-level container, then reads "key = value" lines and sends each value to a parser that
 * fills scene, candy, player, enemy, power-up and success data. CreateLevel reads that data back
 * and asks GameManager to build the background, border, snakes and power-ups. Init must run before
 * loading because it creates the enemy and power-up lists that the parsers, CreateLevel and the id
 * lookups all use. During play, Update advances a shared speed-down timer, and the relive helpers
 * adjust delays on the same parsed lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;



/// <summary>
/// LevelManager is the main class for the game. It orchestrates everything that should happen.
/// </summary>
public class LevelManager : UnitySingletonPersistent<LevelManager> 
{
	/// <summary>
	/// The scene data.
	/// </summary>
	public SceneData sceneData = new SceneData();

	/// <summary>
	/// The player.
	/// </summary>
	public SnakeData player = new SnakeData();

	/// <summary>
	/// The candy data;
	/// </summary>
	public CandyData candyData = new CandyData();

	/// <summary>
	/// The list of enemies.
	/// </summary>
	public List<SnakeData> enemyList;

	/// <summary>
	/// // The list of power ups.
	/// </summary>
	public List<PowerUpData> powerUpList;

	/// <summary>
	/// The success data.
	/// </summary>
	public SuccessData successData = new SuccessData();

	/// <summary>
	/// The paused flag.
	/// </summary>
	public bool isPaused = false;
	/// <summary>
	/// The all snake speed down flag
	/// </summary>
	public bool allSnakeSpeedDown = false;
	/// <summary>
	/// Paired with allSnakeSpeedDown: AllSnakeSpeedDownTick clears that flag when this timer runs
	/// out. ResetLevelData puts the timer back to inactive with a 10.0 duration between levels.
	/// </summary>
	public TimedTask2 allSnakeSpeedDownTimer = new TimedTask2 (false, 10.0f);
	
	 void Start()
	{
	}

	/// <summary>
	/// This allows us to instantiate the data structures within the Awake() rather than the constructor. 
	/// This way we can keep using the 'singleton' class 
	/// </summary>
	public void Init()
	{
			// These are the only places the lists are created. LoadLevel, ResetLevelData,
			// CreateLevel and the lookups dereference them, so calling any of those before Init
			// throws NullReferenceException. Calling Init again swaps in empty lists and drops any
			// entries already parsed.
			enemyList = new List<SnakeData>();
			powerUpList = new List<PowerUpData>();
	}


	/// <summary>
	/// Ticks the all snake speed down timer while a level is played and not paused.
	/// </summary>
	public void Update()
	{
		// The timer only advances while a level is being played and the game is not paused.
		// Pausing therefore freezes the time left on an active speed-down.
		if (StateManager.Instance.GetGameStateSystem().CurrentStateType == GAMESTATETYPE.GameStatePlayLevel && !isPaused) 
		{
			AllSnakeSpeedDownTick();
		}
    }

	/// <summary>
	/// Reset() is called on the existing scene, player, candy and success objects, so references to
	/// them held elsewhere stay valid. The two lists are cleared along with GameManager's matching
	/// relive stacks, so parsed entries and pending relives are emptied together.
	/// </summary>
	public void ResetLevelData()
	{
		sceneData.Reset();
		player.Reset();
		candyData.Reset();
		enemyList.Clear();
        GameManager.Instance.ClearReliveSnakeStack();
		powerUpList.Clear();
        GameManager.Instance.ClearRelivePowerUpStack();
		successData.Reset ();
        // Without this, a speed-down that was still active when the previous level ended would
        // keep slowing snakes in the next one.
        allSnakeSpeedDownTimer.SetActive (false);
        allSnakeSpeedDownTimer.SetDuration (10.0f);
        allSnakeSpeedDown = false;
    }// ResetLevelData()意思是一个level结束了，要清空本关所有数据，以便进入新level


	/// <summary>
	/// Loads the level from file.
	/// </summary>
	/// <param name="_levelFile">_level file.</param>
	public void LoadLevel(string _levelFile)
	{
		// The reset must come first because each parser writes only the keys present in the file
		// and the enemy and power-up parsers append. Skipping it would carry old values over and
		// stack entries from earlier loads.
		ResetLevelData ();

		// The path is relative to a Resources folder, so "level3" loads Resources/Level/level3. If
		// no such asset exists, Resources.Load returns null and the .text access below throws.
		TextAsset fileData = (TextAsset)Resources.Load("Level/"+_levelFile, typeof(TextAsset));

		// Listing every newline form lets files with Windows, Unix or old Mac line endings all
		// split into lines. StringSplitOptions.None keeps empty entries, and the loop skips those
		// next.
		string[] lines = fileData.text.Split(new string[] {Environment.NewLine, "\r\n", "\r", "\n"}, StringSplitOptions.None); 

		// Iterate trough the record file.
		foreach(string line in lines)
		{
			// This check is also needed because the '#' test below reads line[0], which would
			// throw on an empty string. A line holding only spaces is not skipped; it simply
			// matches no key.
			if(line == string.Empty)
			{
				continue;
			}
			
			// skip notes
			if(line[0] == '#')
			{
				continue;
			}

			// "="[0] is the char '='. For example, "Enemy = snakeID:3, position:random" gives the
			// key "enemy" and the value "snakeID:3, position:random". Keys are compared after
			// trimming and lowercasing, and unknown keys are ignored. A known key with no '='
			// throws when subLines[1] is read. The text is split at every '=', so only the part
			// before a second '=' would reach a parser.
			string[] subLines = line.Split("="[0]);

				if (subLines[0].Trim().ToLower() == "scene")
				{
					ParseSceneData (subLines[1].Trim());
					//调用，用来根据txt生成sceneData
				}

				else if (subLines[0].Trim().ToLower() == "candy")
				{
					ParseCandyData (subLines[1].Trim());
				}

				else if (subLines[0].Trim().ToLower() == "player")
				{
					ParsePlayerData (subLines[1].Trim());
				}

				else if (subLines[0].Trim().ToLower() == "enemy")
				{
				
					// Enemy lines go to ParseEnemyData2, which accepts snakeID, the relive delay
					// keys and brace-wrapped ai blocks. ParseEnemyData, further down, reads a
					// smaller key set.
					ParseEnemyData2 (subLines[1].Trim());
				//subLines 这个字符串数组，分割!!!并赋值！！！；然后
				//经过循环，每次赋值给eneymList.add( a )	
				}

				else if (subLines[0].Trim().ToLower() == "powerup")
				{
					ParsePowerUpData (subLines[1].Trim());
				}

				else if (subLines[0].Trim().ToLower() == "success")
				{
					ParseSuccessData (subLines[1].Trim());
				}
		}
	}

	/// <summary>
	/// Builds the resource name from the number, so 5 becomes "level5" and loads
	/// Resources/Level/level5.
	/// </summary>
	public void LoadLevel(int _levelID)
	{
		string levelName = ("level" + _levelID.ToString());
		LoadLevel (levelName);
	}

	public void SaveLevel(int _levelID)
	{
	}

    //创建level所有元素，如 砖块,name级前tag,gameObject；每条snake内的segment，name
    /// <summary>
    /// Creates the level.
    /// </summary>
    public void CreateLevel()
    {
        // CreateLevel must follow LoadLevel because every call here reads the parsed data. The
        // background id picks the background, its checker and the border style, and the border is
        // sized by the X and Y block counts from the scene line.
        GameManager.Instance.ClearSnakeCandyChecker();
        GameManager.Instance.CreateBackgroundChecker(sceneData.BackgroundID);
        GameManager.Instance.SetSceneBackground(sceneData.BackgroundID);
		GameManager.Instance.CreateBorder (sceneData.BackgroundID, sceneData.XBlockNum, sceneData.YBlockNum);
		// A reliveDelay of exactly 0 uses the overload with no delay. Any other value is passed on
		// as the delay. AdjustEnemyReliveDelay and AdjustPowerUpReliveDelay clamp values to
		// exactly 0, so this test also matches delays that have been reduced to zero.
		if (player.reliveDelay == 0) {
            GameManager.Instance.CreateSnake(player);//player 是SnakeData的一个实例吧
		} else {
            GameManager.Instance.CreateSnake(player, player.reliveDelay);//，用level txt生成的player数据，创建player
		}
		
        //set enemies sprites

		// 用level txt生成的enemyList，创建enemy
        foreach ( SnakeData enemy in enemyList )
        {
            // Enemies with an id above 90000 are not spawned here, but they stay in enemyList, so
            // GetEnemyByID and GetHatchSnakeByID can still return them. For example, 90000 is
            // spawned and 90001 is not.
            if (enemy.id > 90000) {
                continue;
            }
            if (enemy.reliveDelay == 0) {
                GameManager.Instance.CreateSnake(enemy);
            } else {
                GameManager.Instance.CreateSnake(enemy, enemy.reliveDelay);
            }
        }

		// 用level txt生成的powerUpList，创建powerUpList
        //set power ups sprites
        foreach ( PowerUpData powerUp in powerUpList )
        {
            // Power-ups use the same rule: ids above 90000 are not spawned but stay in powerUpList
            // for GetPowerUpByID.
            if (powerUp.id > 90000) {
                continue;
            }
            if (powerUp.reliveDelay == 0) {
                GameManager.Instance.CreatePowerUp(powerUp);
            } else {
                GameManager.Instance.CreatePowerUp(powerUp, powerUp.reliveDelay);
            }
        }


		// 用level数据填充Success 条件
		if (PlayerManager.Instance.gameMode == GameMode.TimeTrial) {
			// Level numbers start at 1 and the table starts at 0, so level 1 reads levelTime[0].
			// Because this runs after parsing, the table value replaces any "time" given on the
			// file's success line.
			GameLogic.Init ();
			successData.Time = GameLogic.levelTime [PlayerManager.Instance.currentLevelID - 1];
		}

		if (PlayerManager.Instance.gameMode == GameMode.Challenge) {
			// Challenge mode only initialises GameLogic here; it leaves successData as the file
			// set it.
			GameLogic.Init ();
		}
    }//create level



	/// <summary>
	/// Parses the scene data.
	/// </summary>
	/// <param name="_value">_value.</param>
	public void ParseSceneData(string _value)
	{
		// The value is a list of comma-separated "key:value" pairs. For example, "background:2,
		// x:20, y:30" sets BackgroundID 2, XBlockNum 20 and YBlockNum 30. Keys left out keep their
		// values from sceneData.Reset(). Booleans go through Convert.ToBoolean, which accepts
		// "true" or "false" in any letter case; any other text throws.
		string[] sceneEle = _value.Split(new char[] { ',' });

		foreach(string val in sceneEle)//how , n : were separated in this file ,用来限定scene块内的内容
		{
			string[] sceneProperty = val.Trim().Split(new char[] { ':' });
			
			if (sceneProperty[0].Trim().ToLower() == "background")//限定后，用来给data类赋值
			{
				sceneData.BackgroundID = Convert.ToInt32(sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "x")
			{
				sceneData.XBlockNum = Convert.ToInt32(sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "y")
			{
				sceneData.YBlockNum = Convert.ToInt32(sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "teammode")
			{
				sceneData.IsTeamMode = Convert.ToBoolean(sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "deadcandy")
			{
				sceneData.DeadCandy = Convert.ToBoolean(sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "avatar")
			{
				// No ignoreCase argument is passed, so the avatar name must match an AVATARENUM
				// member's case exactly. The deaditem and type keys, by contrast, parse
				// case-insensitively.
				sceneData.Avatar = (AVATARENUM)Enum.Parse(typeof(AVATARENUM), sceneProperty[1].Trim());
			}
			else if (sceneProperty[0].Trim().ToLower() == "newfeature")
			{
				sceneData.NewFeature = Convert.ToBoolean(sceneProperty[1].Trim());
			}


		}
	}//end of public void ParseSceneData(string _value)


	public void ParseCandyData(string _value)
	{
		// The small, medium and large keys sit in three separate if-chains. Each key matches at
		// most one branch, so this behaves like a single chain. Floats use the invariant culture,
		// so "0.5" parses the same way whatever the device's locale.
		string[] candyEle = _value.Split(new char[] { ',' });
		
		foreach(string val in candyEle)
		{
			string[] candyProperty = val.Trim().Split(new char[] { ':' });

			if (candyProperty [0].Trim ().ToLower () == "smallfrequency") {
				candyData.smallFrequency = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			} else if (candyProperty [0].Trim ().ToLower () == "smallnumber") {
				candyData.smallNumber = Convert.ToInt32 (candyProperty [1].Trim ());
			} else if (candyProperty [0].Trim ().ToLower () == "smallduration") {
				candyData.smallDuration = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			}

			if (candyProperty [0].Trim ().ToLower () == "mediumfrequency") {
				candyData.mediumFrequency = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			} else if (candyProperty [0].Trim ().ToLower () == "mediumnumber") {
				candyData.mediumNumber = Convert.ToInt32 (candyProperty [1].Trim ());
			} else if (candyProperty [0].Trim ().ToLower () == "mediumduration") {
				candyData.mediumDuration = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			}

			if (candyProperty [0].Trim ().ToLower () == "largefrequency") {
				candyData.largeFrequency = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			} else if (candyProperty [0].Trim ().ToLower () == "largenumber") {
				candyData.largeNumber = Convert.ToInt32 (candyProperty [1].Trim ());
			} else if (candyProperty [0].Trim ().ToLower () == "largeduration") {
				candyData.largeDuration = Convert.ToSingle (candyProperty [1].Trim (), CultureInfo.InvariantCulture);
			}
		}
	}




	/// <summary>
	/// Parses the snake data.
	/// </summary>
	/// <param name="_value">_value.</param>
	public void ParsePlayerData(string _value)
	{
		// isPlayer is set before any key is read, so a player line with no valid pairs still marks
		// the player. Values go into the shared player object, so a second player line overwrites
		// the first one key by key.
		player.isPlayer = true;

		string[] snakeEle = _value.Split(new char[] { ',' });
		foreach(string val in snakeEle)
		{
			string[] snakeProperty = val.Trim().Split(new char[] { ':' });
			if (snakeProperty[0].Trim().ToLower() == "snakeid")
			{
				player.id = Convert.ToInt32(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "position")
			{
				player.position = ConvertToPosition(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "skin")
			{
				player.skinID = snakeProperty[1].Trim();
			}

			else if (snakeProperty[0].Trim().ToLower() == "relive")
			{
				player.relive = Convert.ToBoolean(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "relivedelay")
			{
				player.reliveDelay = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
            
            else if (snakeProperty[0].Trim().ToLower() == "relivedelaydelta")
			{
				player.reliveDelayDelta = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
			}

            else if (snakeProperty[0].Trim().ToLower() == "energy")
            {
                player.energy = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            
            else if (snakeProperty[0].Trim().ToLower() == "segments")
			{
				player.segments = Convert.ToInt32(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "cangrow")
			{
				player.canGrow = Convert.ToBoolean(snakeProperty[1].Trim());
			}
            
            else if (snakeProperty[0].Trim().ToLower() == "growrate")
            {
                player.growRate = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
			
			else if (snakeProperty[0].Trim().ToLower() == "maxlength")
			{
				player.maxLength = Convert.ToInt32(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "canhide")
			{
				player.canHide = Convert.ToBoolean(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "smallboss")
			{
				player.SmallBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "middleboss")
			{
				player.MiddleBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "largeboss")
			{
				player.LargeBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "teamid")
			{
				player.teamID = Convert.ToInt32(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "deaditem")
			{
				// A name that is not in OBJECTTYPE throws ArgumentException. That stops LoadLevel,
				// and later lines in the file are never parsed.
				player.deadItem = (OBJECTTYPE)Enum.Parse(typeof(OBJECTTYPE), snakeProperty[1].Trim(), true);
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchangeskin")
			{
				// The can... flags are stored on the nested powerUpAbility object and the hatch
				// keys on hatchCandyAbility. Both objects must already exist on player, because
				// nothing here creates them.
				player.powerUpAbility.canChangeSkin = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cangrowup")
			{
				player.powerUpAbility.canGrowUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canspeedup")
			{
				player.powerUpAbility.canSpeedUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canmouthup")
			{
				player.powerUpAbility.canMouthUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cancoin")
			{
				player.powerUpAbility.canCoin = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cankey")
			{
				player.powerUpAbility.canKey = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchest")
			{
				player.powerUpAbility.canChest = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "candiamond")
			{
				player.powerUpAbility.canDiamond = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cancolordiamond")
			{
				player.powerUpAbility.canColorDiamond = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canaddtime")
			{
				player.powerUpAbility.canAddTime = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canspreadcandy")
			{
				player.powerUpAbility.canSpreadCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canlargecandy")
			{
				player.powerUpAbility.canLargeCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canmediumcandy")
			{
				player.powerUpAbility.canMediumCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canfirefly")
			{
				player.powerUpAbility.canFireFly = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canlittlefirefly")
			{
				player.powerUpAbility.canLittleFireFly = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchangelightrate")
			{
				player.powerUpAbility.canChangeLightRate = Convert.ToBoolean(snakeProperty[1].Trim());
			}
            else if (snakeProperty[0].Trim().ToLower() == "cannewsnake")
            {
                player.powerUpAbility.canNewSnake = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "canspeeddown")
            {
                player.powerUpAbility.canSpeedDown = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "canstrongmagnet")
            {
                player.powerUpAbility.canStrongMagnet = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "ishatchcandy")
            {
                player.hatchCandyAbility.isHatchCandy = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandydelay")
            {
                player.hatchCandyAbility.hatchCandyDelay = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandyduration")
            {
                player.hatchCandyAbility.hatchCandyDuration = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandytype")
            {
                player.hatchCandyAbility.hatchCandyType = Convert.ToInt32(snakeProperty[1].Trim());
            }
        }
	}


	/// <summary>
	/// Parses the enemy data.
	/// </summary>
	/// <param name="_value">_value.</param>
	public void ParseEnemyData(string _value)
	{
		// Each call appends one fresh SnakeData to enemyList. This parser reads the relive delay
		// from the key "delay", sets no id and has no ai support. Its plain Split(':') cuts a
		// value at every colon.
		SnakeData snakeData = new SnakeData();

		string[] snakeEle = _value.Split(new char[] { ',' });
		foreach(string val in snakeEle)
		{
			string[] snakeProperty = val.Trim().Split(new char[] { ':' });
			
			if (snakeProperty[0].Trim().ToLower() == "segments")
			{
				snakeData.segments = Convert.ToInt32(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "position")
			{
				snakeData.position = ConvertToPosition(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "skin")
			{
				snakeData.skinID = snakeProperty[1].Trim();
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "relive")
			{
				snakeData.relive = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "cangrow")
			{
				snakeData.canGrow = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "canhide")
			{
				snakeData.canHide = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "canrevenge")
			{
				snakeData.canRevenge = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "teamid")
			{
				snakeData.teamID = Convert.ToInt32(snakeProperty[1].Trim());
			}


			else if (snakeProperty[0].Trim().ToLower() == "smallboss")
			{
				snakeData.SmallBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "middleboss")
			{
				snakeData.MiddleBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "largeboss")
			{
				snakeData.LargeBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}


            else if (snakeProperty[0].Trim().ToLower() == "delay")
            {
                snakeData.reliveDelay = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }

            else if (snakeProperty[0].Trim().ToLower() == "maxlength")
            {
                snakeData.maxLength = Convert.ToInt32(snakeProperty[1].Trim());
            }

        }

        enemyList.Add(snakeData);
	}
	public void ParseEnemyData2(string _value)
	{
		SnakeData snakeData = new SnakeData();
		
		// Commas inside braces are swapped for '@' before the comma split, so an ai block stays
		// one element. For example, "snakeID:4, ai:{state:a, aiTick:0.5}" becomes "snakeID:4,
		// ai:{state:a@ aiTick:0.5}", which splits into two elements.
		if (_value.IndexOf ('{') > -1) {
			_value = ReplaceCommaInBrace (_value);
		}
		char[] charSeparators = new char[] { ':' };
		string[] snakeEle = _value.Split(new char[] { ',' });
		foreach(string val in snakeEle)
		{
			// The limit of 2 splits only at the first ':', so the ai block keeps its inner colons.
			// "ai:{state:a@ aiTick:0.5}" gives ["ai", "{state:a@ aiTick:0.5}"].
			string[] snakeProperty = val.Trim().Split(charSeparators, 2);
			
			if (snakeProperty[0].Trim().ToLower() == "snakeid")
			{
				snakeData.id = Convert.ToInt32(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "position")
			{
				snakeData.position = ConvertToPosition(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "skin")
			{
				snakeData.skinID = snakeProperty[1].Trim();
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "relive")
			{
				snakeData.relive = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "relivedelay")
			{
				snakeData.reliveDelay = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
            
            else if (snakeProperty[0].Trim().ToLower() == "relivedelaydelta")
			{
				snakeData.reliveDelayDelta = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
            
            else if (snakeProperty[0].Trim().ToLower() == "energy")
            {
                snakeData.energy = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            
            else if (snakeProperty[0].Trim().ToLower() == "segments")
			{
				snakeData.segments = Convert.ToInt32(snakeProperty[1].Trim());
			}

			else if (snakeProperty[0].Trim().ToLower() == "cangrow")
			{
				snakeData.canGrow = Convert.ToBoolean(snakeProperty[1].Trim());
			}
            
            else if (snakeProperty[0].Trim().ToLower() == "growrate")
            {
                snakeData.growRate = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
			
			else if (snakeProperty[0].Trim().ToLower() == "maxlength")
			{
				snakeData.maxLength = Convert.ToInt32(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "canhide")
			{
				snakeData.canHide = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "smallboss")
			{
				snakeData.SmallBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "middleboss")
			{
				snakeData.MiddleBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "largeboss")
			{
				snakeData.LargeBoss = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "canrevenge")
			{
				snakeData.canRevenge = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "teamid")
			{
				snakeData.teamID = Convert.ToInt32(snakeProperty[1].Trim());
			}
			
			else if (snakeProperty[0].Trim().ToLower() == "deaditem")
			{
				snakeData.deadItem = (OBJECTTYPE)Enum.Parse(typeof(OBJECTTYPE), snakeProperty[1].Trim(), true);
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchangeskin")
			{
				snakeData.powerUpAbility.canChangeSkin = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cangrowup")
			{
				snakeData.powerUpAbility.canGrowUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canspeedup")
			{
				snakeData.powerUpAbility.canSpeedUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canmouthup")
			{
				snakeData.powerUpAbility.canMouthUp = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cancoin")
			{
				snakeData.powerUpAbility.canCoin = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cankey")
			{
				snakeData.powerUpAbility.canKey = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchest")
			{
				snakeData.powerUpAbility.canChest = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "candiamond")
			{
				snakeData.powerUpAbility.canDiamond = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "cancolordiamond")
			{
				snakeData.powerUpAbility.canColorDiamond = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canaddtime")
			{
				snakeData.powerUpAbility.canAddTime = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canspreadcandy")
			{
				snakeData.powerUpAbility.canSpreadCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canlargecandy")
			{
				snakeData.powerUpAbility.canLargeCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canmediumcandy")
			{
				snakeData.powerUpAbility.canMediumCandy = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canfirefly")
			{
				snakeData.powerUpAbility.canFireFly = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canlittlefirefly")
			{
				snakeData.powerUpAbility.canLittleFireFly = Convert.ToBoolean(snakeProperty[1].Trim());
			}
			else if (snakeProperty[0].Trim().ToLower() == "canchangelightrate")
			{
				snakeData.powerUpAbility.canChangeLightRate = Convert.ToBoolean(snakeProperty[1].Trim());
			}
            else if (snakeProperty[0].Trim().ToLower() == "cannewsnake")
            {
                snakeData.powerUpAbility.canNewSnake = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "canspeeddown")
            {
                snakeData.powerUpAbility.canSpeedDown = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "canstrongmagnet")
            {
                snakeData.powerUpAbility.canStrongMagnet = Convert.ToBoolean(snakeProperty[1].Trim());
            }
			else if (snakeProperty[0].Trim().ToLower() == "ai")
			{
				// Each ai key on the line appends one AIData, so several ai blocks on one enemy
				// build aiDataList in file order.
				ParseAIData(ref snakeData, snakeProperty[1].Trim());
			}
            else if (snakeProperty[0].Trim().ToLower() == "ishatchcandy")
            {
                snakeData.hatchCandyAbility.isHatchCandy = Convert.ToBoolean(snakeProperty[1].Trim());
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandydelay")
            {
                snakeData.hatchCandyAbility.hatchCandyDelay = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandyduration")
            {
                snakeData.hatchCandyAbility.hatchCandyDuration = Convert.ToSingle(snakeProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
            else if (snakeProperty[0].Trim().ToLower() == "hatchcandytype")
            {
                snakeData.hatchCandyAbility.hatchCandyType = Convert.ToInt32(snakeProperty[1].Trim());
            }
        }
		// The enemy is added only after all of its pairs are read. enemyList keeps file line
		// order, and CreateLevel spawns in that same order.
		enemyList.Add(snakeData);
	}

	/// <summary>
	/// Parses the power up data.
	/// </summary>
	/// <param name="_value">_value.</param>
	public void ParsePowerUpData(string _value)
	{
		// Each power-up line produces one new entry. type is parsed case-insensitively into
		// OBJECTTYPE, and an unknown name throws.
		PowerUpData powerUpData = new PowerUpData();
		
		string[] powerUpEle = _value.Split(new char[] { ',' });
		foreach(string val in powerUpEle)
		{
			string[] powerUpProperty = val.Trim().Split(new char[] { ':' });
			
			if (powerUpProperty[0].Trim().ToLower() == "id")
			{
				powerUpData.id = Convert.ToInt32(powerUpProperty[1].Trim());
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "type")
			{
				powerUpData.type = (OBJECTTYPE)Enum.Parse(typeof(OBJECTTYPE), powerUpProperty[1].Trim(), true);
			}

			else if (powerUpProperty[0].Trim().ToLower() == "position")
			{
				powerUpData.position = ConvertToPosition(powerUpProperty[1].Trim());
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "relive")
			{
				powerUpData.relive = Convert.ToBoolean(powerUpProperty[1].Trim());
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "relivedelay")
			{
				powerUpData.reliveDelay = Convert.ToSingle(powerUpProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
            
            else if (powerUpProperty[0].Trim().ToLower() == "relivedelaydelta")
			{
				powerUpData.reliveDelayDelta = Convert.ToSingle(powerUpProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "duration")
			{
				powerUpData.duration = Convert.ToSingle(powerUpProperty[1].Trim(), CultureInfo.InvariantCulture);
			}

			else if (powerUpProperty[0].Trim().ToLower() == "canscale")
			{
				powerUpData.canScale = Convert.ToBoolean(powerUpProperty[1].Trim());
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "canchange")
			{
				powerUpData.canChange = Convert.ToBoolean(powerUpProperty[1].Trim());
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "changetime")
			{
				powerUpData.changeTime = Convert.ToSingle(powerUpProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
			
			else if (powerUpProperty[0].Trim().ToLower() == "points")
			{
				powerUpData.points = Convert.ToInt32(powerUpProperty[1].Trim());
			}
            
            else if (powerUpProperty[0].Trim().ToLower() == "energy")
            {
                powerUpData.energy = Convert.ToSingle(powerUpProperty[1].Trim(), CultureInfo.InvariantCulture);
            }
        }
        
		powerUpList.Add(powerUpData);
	}

	/// <summary>
	/// Parses the success data.
	/// </summary>
	/// <param name="_value">_value.</param>
	public void ParseSuccessData(string _value)
	{
		// time, playerlength and candypoints go into fields. Every other known key writes Dict
		// under a fixed name; for example, "kill:5" sets Dict["levelKilled"] to 5. Assigning
		// through the indexer adds the entry or overwrites it, so a repeated key keeps the last
		// value.
		string[] successEle = _value.Split(new char[] { ',' });
		
		foreach(string val in successEle)
		{
            string[] successProperty = val.Trim().Split(new char[] { ':' });

			if (successProperty[0].Trim().ToLower() == "time")
			{
				successData.Time = Convert.ToSingle(successProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
			else if (successProperty[0].Trim().ToLower() == "playerlength")
			{
				successData.PlayerLength = Convert.ToSingle(successProperty[1].Trim(), CultureInfo.InvariantCulture);
			}
			else if (successProperty[0].Trim().ToLower() == "candypoints")
			{
				successData.CandyPoints = Convert.ToInt32(successProperty[1].Trim());
			}
			else if (successProperty[0].Trim().ToLower() == "top")
			{
				successData.Dict["levelPlayerTopNumber"] = Convert.ToInt32(successProperty[1].Trim());
			}
			else if (successProperty[0].Trim().ToLower() == "kill")
			{
				successData.Dict["levelKilled"] = Convert.ToInt32(successProperty[1].Trim());
			}
			else if (successProperty[0].Trim().ToLower() == "killboss")
			{
				successData.Dict["levelKilledBoss"] = Convert.ToInt32(successProperty[1].Trim());
			}
            else if (successProperty[0].Trim().ToLower() == "chest")
            {
                successData.Dict["levelPowerUpChest"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "key")
            {
                successData.Dict["levelPowerUpKey"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "speedup")
            {
                successData.Dict["levelPowerUpSpeedUp"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "growup")
            {
                successData.Dict["levelPowerUpGrowUp"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "mouthup")
            {
                successData.Dict["levelPowerUpMouthUp"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "coin")
            {
                successData.Dict["levelPowerUpCoin"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "diamond")
            {
                successData.Dict["levelPowerUpDiamond"] = Convert.ToInt32(successProperty[1].Trim());
            }
            else if (successProperty[0].Trim().ToLower() == "colordiamond")
            {
                successData.Dict["levelPowerUpColorDiamond"] = Convert.ToInt32(successProperty[1].Trim());
            }
        }
	}

	/// <summary>
	/// The words random and random2, in any letter case, return the fixed vectors below instead of
	/// parsed numbers. Otherwise the value is "x|y|z", because ',' and ':' are already used as
	/// separators; for example, "1.5|2|0" gives (1.5, 2, 0). Fewer than three parts throws
	/// IndexOutOfRangeException.
	/// </summary>
	Vector3 ConvertToPosition(string _value)
	{
		if (_value.ToLower () == "random") {
			return new Vector3 (-10000, -10000, -10000);
		} else if (_value.ToLower () == "random2") {
			return new Vector3 (-10002, -10002, -10002);
		}
		string[] positionStr = _value.Split (new char[] { '|' });
		return new Vector3 (Convert.ToSingle (positionStr [0].Trim (), CultureInfo.InvariantCulture), Convert.ToSingle (positionStr [1].Trim (), CultureInfo.InvariantCulture), Convert.ToSingle (positionStr [2].Trim (), CultureInfo.InvariantCulture));
	}


    public void InitFirst()
    {
    }
    public void InitSecond()
    {
    }



    /// <summary>
    /// A depth counter tracks nesting, and only commas at depth 1 or more become '@', with the
    /// braces kept. For example, "a:1,b:{c:1,d:{e:2,f:3}}" becomes "a:1,b:{c:1@d:{e:2@f:3}}". A '@'
    /// that was already inside braces is turned into a comma by RecoverCommaInBrace later.
    /// </summary>
    string ReplaceCommaInBrace(string _value)
		{

		char[] chars = _value.ToCharArray ();
		int bracesCount = 0;
		for (int i=0; i<chars.Length; i++) {
			if (chars [i] == '{') {
				bracesCount++;
			} else if (chars [i] == '}') {
				bracesCount--;
			} else if (chars [i] == ',' && bracesCount > 0) {
				chars [i] = '@';
			}
		}
		return new string (chars);
	}

	/// <summary>
	/// This reverses ReplaceCommaInBrace and uses the same depth count. It only works while the
	/// braces are still in the string, because a '@' at depth 0 is left as it is.
	/// </summary>
	string RecoverCommaInBrace(string _value)
	{

		char[] chars = _value.ToCharArray ();
		int bracesCount = 0;
		for (int i=0; i<chars.Length; i++) {
			if (chars [i] == '{') {
				bracesCount++;
			} else if (chars [i] == '}') {
				bracesCount--;
			} else if (chars [i] == '@' && bracesCount > 0) {
				chars [i] = ',';
			}
		}
		return new string (chars);
	}

	/// <summary>
	/// Takes the text between the first '{' and the last '}', and drops anything outside them. For
	/// example, "{state:a,aiTick:0.5}" becomes "state:a,aiTick:0.5". If there is no '{', or no '}'
	/// after it, the input comes back unchanged.
	/// </summary>
	string RemoveOutterBrace(string _value)
	{
		int firstIndex = _value.IndexOf ('{');
		int secondIndex = _value.LastIndexOf ('}');
		if (secondIndex > firstIndex && firstIndex > -1) {
			return _value.Substring (firstIndex + 1, secondIndex - firstIndex - 1);
		}
		return _value;
	}

	void ParseAIData (ref SnakeData enemy, string _value)
	{
		// The commas must be recovered before the braces are removed. Reversing these two calls
		// would leave every '@' in place, because without braces the depth count never rises above
		// 0.
		string output = RecoverCommaInBrace (_value);
		output = RemoveOutterBrace (output);

		// An empty block such as "{}" adds no AIData to the enemy.
		if (output.Trim () != string.Empty) {

			AIData aiData = new AIData ();

			char[] charSeparators = new char[] { ':' };
			string[] aiEle = output.Trim ().Split (new char[] { ',' });
			foreach (string val in aiEle) {
				// Skipping empty elements lets a trailing or doubled comma inside the block pass
				// without an IndexOutOfRangeException on aiProperty[1].
				if (val.Trim () == string.Empty)
					continue;
				string[] aiProperty = val.Trim ().Split (charSeparators, 2);
			
				// The key "aistate" fills aiData.id, and "state" is stored as raw text.
				if (aiProperty [0].Trim ().ToLower () == "aistate") {
					aiData.id = Convert.ToInt32 (aiProperty [1].Trim ());
				} else if (aiProperty [0].Trim ().ToLower () == "state") {
					aiData.state = aiProperty [1].Trim ();
				} else if (aiProperty [0].Trim ().ToLower () == "aitick") {
					aiData.aiTick = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "highspeed") {
					aiData.highSpeed = Convert.ToBoolean (aiProperty [1].Trim ());
				} else if (aiProperty [0].Trim ().ToLower () == "competeview") {
					aiData.competeView = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "avoidanceradius") {
					aiData.avoidanceRadius = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "powerupview") {
					aiData.powerupView = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "escapeenclose") {
					aiData.escapeEnclose = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "revengebodyratio") {
					aiData.revengeBodyRatio = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "revengegiveup") {
					aiData.revengeGiveUp = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "revengerecharge") {
					aiData.revengeRecharge = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "approachdistance") {
					aiData.approachDistance = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "attackbodyratio") {
					aiData.attackBodyRatio = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "powerupgiveup") {
					aiData.powerupGiveUp = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "fearradius") {
					aiData.fearRadius = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "fearradiusdelta") {
					aiData.fearRadiusDelta = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "fearenclose") {
					aiData.fearEnclose = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "attackgiveup") {
					aiData.attackGiveUp = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "attackrecharge") {
					aiData.attackRecharge = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "attacksafedistance") {
					aiData.attackSafeDistance = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				} else if (aiProperty [0].Trim ().ToLower () == "attackonlyplayer") {
					aiData.attackOnlyPlayer = Convert.ToBoolean (aiProperty [1].Trim ());
				} else if (aiProperty [0].Trim ().ToLower () == "aroundpoint") {
					// Because this goes through ConvertToPosition, aroundPoint accepts the random
					// words or the "x|y|z" form; a comma in it would split the block.
					aiData.aroundPoint = ConvertToPosition (aiProperty [1].Trim ());
				} else if (aiProperty [0].Trim ().ToLower () == "aroundradius") {
					aiData.aroundRadius = Convert.ToSingle (aiProperty [1].Trim (), CultureInfo.InvariantCulture);
				}
			}
			enemy.aiDataList.Add (aiData);
		}
	}

    /// <summary>
    /// Every enemy with a matching id is adjusted, not just the first one. The delta is added and
    /// the result is clamped at 0. For example, a delay of 5 with a delta of -2 goes 3, 1, then -1
    /// is clamped to 0; after that, CreateLevel spawns the enemy without a delay.
    /// </summary>
    public void AdjustEnemyReliveDelay(int _id)
    {
        foreach (SnakeData snake in enemyList) {
            if (snake.id == _id) {
                snake.reliveDelay += snake.reliveDelayDelta;
                if (snake.reliveDelay <= 0) {
                    snake.reliveDelay = 0;
                }
            }
        }
    }
    /// <summary>
    /// Works like AdjustEnemyReliveDelay but on powerUpList: the delta is added to every match and
    /// the result is clamped so it never goes below 0.
    /// </summary>
    public void AdjustPowerUpReliveDelay(int _id)
    {
        foreach (PowerUpData powerUp in powerUpList) {
            if (powerUp.id == _id) {
                powerUp.reliveDelay += powerUp.reliveDelayDelta;
                if (powerUp.reliveDelay <= 0) {
                    powerUp.reliveDelay = 0;
                }
            }
        }
    }
    /// <summary>
    /// Returns the first enemy with the id in list order, or null if none matches. Entries that
    /// CreateLevel skipped for having an id above 90000 are included.
    /// </summary>
    public SnakeData GetEnemyByID(int _id)
    {
        foreach (SnakeData snake in enemyList) {
            if (snake.id == _id) {
                return snake;
            }
        }
        return null;
    }
    public PowerUpData GetPowerUpByID(int _id)
    {
        foreach (PowerUpData powerUp in powerUpList) {
            if (powerUp.id == _id) {
                return powerUp;
            }
        }
        return null;
    }
    /// <summary>
    /// This runs the same search over the same enemyList as GetEnemyByID and returns the same
    /// result for the same id.
    /// </summary>
    public SnakeData GetHatchSnakeByID(int _id)
    {
        foreach (SnakeData snake in enemyList) {
            if (snake.id == _id) {
                return snake;
            }
        }
        return null;
    }
    /// <summary>
    /// The timer only advances while it is active; when time is up, it is reset and the flag is
    /// cleared. Within this class the flag is only ever set to false, here and in ResetLevelData.
    /// </summary>
    public void AllSnakeSpeedDownTick()
    {
        if (allSnakeSpeedDownTimer.GetActive ()) {
            allSnakeSpeedDownTimer.AddTime ();
            if (allSnakeSpeedDownTimer.IsTimeUp ()) {
                allSnakeSpeedDownTimer.Reset ();
                allSnakeSpeedDown = false;
            }
        }
    }
}
