/*
 * Keeps one player's lasting progress and per-run statistics in a persistent singleton, and stores
 * the lasting part in a text file per player. Init takes the current name from ConfigManager and
 * loads that player's file. ChangePlayerTo and CreateNewPlayer first save the outgoing player,
 * then switch the configured name, reset every field and either load the chosen file or write a
 * new one. ResetPlayerData clears only per-run counters and coin breakdowns, keeping level
 * progress, totalCoins and unlocks. RankData pairs a name with a value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class PlayerManager : UnitySingletonPersistent<PlayerManager>
{
	public GameMode gameMode;
	public int currentTimeTrialLevelID;
	public int currentChallengeLevelID;
	
	public string oldPlayerName = string.Empty;
	public string playerName = string.Empty;
	public int currentLevelID = 1;
	public int singleLevelID = 1;
	public int teamLevelID = 41;
	
	public int totalCoins;
	public bool challengeModeUnlock;
	public bool timeTrialUnlock;
	public bool showMarketVideo;
	public bool isAdventureFinished;
	
	public Vector3 lastPlayerDeadPosition = Vector3.zero;
	public bool isPlayerDead;

	public float currentSpendTime;
	
	/// <summary>
	/// Stays at -1 until InitPlayerData copies the level's time from LevelManager.
	/// </summary>
	public float currentLeftTime = -1;
	
	public float currentPlayerLength = -1;	
	public int currentCandyPoints;
	public int currentTopNumber = -1;
	
	public int currentCandy;
	public int currentKill;
	public int currentKillBoss;
	public int currentChangeSkin;
	public int currentSpeedUp;
	public int currentGrowUp;
	public int currentMouthUp;
	
	public int currentCoins;
	public int currentKeys;
	public int currentChests;
	public int currentDiamonds;
	public int currentColorDiamonds;
	public int currentAddTime;
	public int currentSpreadCandy;
	
	public int timeLeftCoins;
	public int lengthCoins;
	public int powerUpsCoins;
	public int candyCoins;
	public int killSnakesCoins;
	public int levelCoins;

	public float currentTeamPlayerLength = -1;
	public int currentTeamTopNumber = -1;
	
	public SnakeHead playerSnake;
	
	public void Init()	{
		playerName = ConfigManager.Instance.PlayerName;
		LoadPlayerData (playerName);
	}

	/// <summary>
	/// Clears the name and saved progress as well as run counters, so the caller must set
	/// playerName afterwards; SavePlayerData and LoadPlayerData do nothing while the name is empty.
	/// </summary>
	public void NewPlayerReset()
	{		
		playerName = string.Empty;

		isPlayerDead = false;

		currentLevelID = 1;
		singleLevelID = 1;
		teamLevelID = 41;	
		
		currentTimeTrialLevelID = 0;
		currentChallengeLevelID = 0;
		totalCoins = 0;
		timeTrialUnlock = false;
		challengeModeUnlock = false;
		showMarketVideo = false;
		isAdventureFinished = false;

		currentLeftTime = -1f;
		
		currentSpendTime = 0f;
		
		currentPlayerLength = -1f;                
		currentCandyPoints = 0;	   
		currentTopNumber = -1;
		
		currentKill = 0;
		currentKillBoss = 0;
		currentSpeedUp = 0;
		currentGrowUp = 0;
		currentMouthUp = 0;
		currentCandy = 0;
		
		currentCoins = 0;
		currentKeys = 0;
		currentChests = 0;
		currentDiamonds = 0;
		currentColorDiamonds = 0;
		currentChangeSkin = 0;
		currentAddTime = 0;
		currentSpreadCandy = 0;
		
		currentTeamPlayerLength = -1f;               
		currentTeamTopNumber = -1;
		
		playerSnake = null;
	}
	
	/// <summary>
	/// Used between runs: level IDs, totalCoins and the unlock flags are left untouched, so
	/// progress survives a replay.
	/// </summary>
	public void ResetPlayerData()
	{
		isPlayerDead = false;
		lastPlayerDeadPosition = Vector3.zero;

		currentLeftTime = -1f;		
		currentSpendTime = 0f;	
		
		currentPlayerLength = -1f;                
		currentCandyPoints = 0;	   
		currentTopNumber = -1;
		
		currentKill = 0;
		currentKillBoss = 0;
		currentSpeedUp = 0;
		currentGrowUp = 0;
		currentMouthUp = 0;
		currentCandy = 0;
		
		currentCoins = 0;
		currentKeys = 0;
		currentChests = 0;
		currentDiamonds = 0;
		currentColorDiamonds = 0;
		currentChangeSkin = 0;
		currentAddTime = 0;
		currentSpreadCandy = 0;
		
		currentTeamPlayerLength = -1f;               
		currentTeamTopNumber = -1;
		
		timeLeftCoins = 0;
		lengthCoins = 0;
		powerUpsCoins = 0;
		candyCoins = 0;
		killSnakesCoins = 0;
		levelCoins = 0;

		playerSnake = null;
	}
	
	/// <summary>
	/// LevelManager.Instance.successData must already be set for the current level before this is
	/// called.
	/// </summary>
	public void InitPlayerData()
	{
		currentLeftTime = LevelManager.Instance.successData.Time;	
		currentSpendTime = 0f;
	}

	/// <summary>
	/// Only switches to names already in the user list; an unknown name leaves everything
	/// unchanged.
	/// </summary>
	public void ChangePlayerTo( string _playerName )
	{		
		if(!ConfigManager.Instance.userList.Contains(_playerName)) {
			return;
		}
		
		// Saving has to happen before NewPlayerReset, which empties playerName and the progress
		// fields, so a later save would write nothing for the outgoing player.
		SavePlayerData();
		
		ConfigManager.Instance.PlayerName = _playerName;
		ConfigManager.Instance.SaveConfigData();
		
		PlayerManager.Instance.NewPlayerReset();
		PlayerManager.Instance.playerName = _playerName;
		// If the file is missing, or lacks some keys, the defaults from NewPlayerReset remain for
		// those fields.
		PlayerManager.Instance.LoadPlayerData(_playerName);
	}

	/// <summary>
	/// Rejects names already in the list. The default progress file is written at once, so a later
	/// LoadPlayerData for this name finds it.
	/// </summary>
	public void CreateNewPlayer( string _playerName )
	{	
		if(ConfigManager.Instance.userList.Contains(_playerName)) {
			return;
		}
		
		SavePlayerData();
		
		ConfigManager.Instance.PlayerName = _playerName;
		ConfigManager.Instance.userList.Add(_playerName);
		ConfigManager.Instance.SaveConfigData();
		
		PlayerManager.Instance.NewPlayerReset();
		PlayerManager.Instance.playerName = _playerName;
		PlayerManager.Instance.SavePlayerData();
	}
	
	#region player data
	
	/// <summary>
	/// Reads "key=value" lines written by SavePlayerData and overwrites only the matching fields;
	/// blank lines, '#' lines and unknown keys are skipped.
	/// </summary>
	public void LoadPlayerData( string _playerName )
	{
		// An empty name or a missing file returns early and leaves the current fields as they are.
		if(_playerName == string.Empty) {
			return;
		}
		
		string fileName= System.IO.Path.Combine( ConfigManager.Instance.configFolder, "user_" + _playerName + ".txt" );	
		if(!System.IO.File.Exists(fileName)) {
			return;
		}
		
		playerName = _playerName;
		
		string[] allLines = System.IO.File.ReadAllLines( fileName, System.Text.Encoding.Unicode);
		
        // start going through each line
		foreach (string line in allLines)
		{	
			if( string.IsNullOrEmpty(line) ) {
				continue;
			}
			
			if( line[0] == '#' ) {				
				continue;
			}
			
			// For example, "totalCoins=120" splits into "totalCoins" and "120", and the trimmed
			// value sets totalCoins to 120. A value that is not a number makes Convert throw,
			// which ends the load.
			string[] tokens = line.Split('=');
			
			if( tokens[0].Trim() == "currentLevelID" ) {
				currentLevelID = Convert.ToInt32( tokens[1].Trim() );				
			}
			else if( tokens[0].Trim() == "singleLevelID" ) {
				singleLevelID = Convert.ToInt32( tokens[1].Trim() );
			}
			else if( tokens[0].Trim() == "teamLevelID" ) {
				teamLevelID = Convert.ToInt32( tokens[1].Trim() );
			}
			else if( tokens[0].Trim() == "totalCoins" ) {
				totalCoins = Convert.ToInt32( tokens[1].Trim() );
			}
			else if( tokens[0].Trim() == "timeTrialUnlock" ) {
				// Convert.ToBoolean accepts "True" and "False" in any case, which matches what
				// bool.ToString writes in SavePlayerData.
				timeTrialUnlock = Convert.ToBoolean( tokens[1].Trim() );
			}
			else if( tokens[0].Trim() == "challengeModeUnlock" ) {
				challengeModeUnlock = Convert.ToBoolean( tokens[1].Trim() );
			}
			else if( tokens[0].Trim() == "showMarketVideo" ) {
				showMarketVideo = Convert.ToBoolean( tokens[1].Trim() );
			}
		}
	}
	
	/// <summary>
	/// Persists only seven fields; per-run counters, isAdventureFinished and the death state are
	/// never written.
	/// </summary>
	public void SavePlayerData()
	{
		if(playerName == string.Empty) {
			return;
		}
		
		string fileName = System.IO.Path.Combine(ConfigManager.Instance.configFolder , "user_" + playerName + ".txt" );	
		
		string content = string.Empty;

		content += "currentLevelID=" + currentLevelID.ToString() + Environment.NewLine;
		content += "singleLevelID=" + singleLevelID.ToString() + Environment.NewLine;
		content += "teamLevelID=" + teamLevelID.ToString() + Environment.NewLine;
		content += "totalCoins=" + totalCoins.ToString() + Environment.NewLine;
		content += "timeTrialUnlock=" + timeTrialUnlock.ToString() + Environment.NewLine;
		content += "challengeModeUnlock=" + challengeModeUnlock.ToString() + Environment.NewLine;
		content += "showMarketVideo=" + showMarketVideo.ToString() + Environment.NewLine;

		// Replaces the whole file, using the same UTF-16 encoding that LoadPlayerData reads with.
		System.IO.File.WriteAllText(fileName, content, System.Text.Encoding.Unicode);
	}

	#endregion
}

public class RankData
{
	public float playerValue;
	public string playerName = string.Empty;
	
	public RankData()
	{
		playerName = string.Empty;
		// A value of -1 means no value has been recorded yet.
		playerValue = -1f;
	}
	
	/// <summary>
	/// Copies both fields, so this instance stays independent of _rd after the call.
	/// </summary>
	public void EqualTo( RankData _rd )
	{		
		playerName = _rd.playerName;
		playerValue = _rd.playerValue;
	}
}
