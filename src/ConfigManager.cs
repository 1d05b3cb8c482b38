using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Settings, players and the shareware trial. The settings live in Config.txt in the config
/// folder, the UTF-16 key=value file that LoadingManager reads too, with the bundled
/// Resources Config/Config as the fallback. The remaining trial time lives in Trial.txt beside it.
/// </summary>
public class ConfigManager : UnitySingletonPersistent<ConfigManager>
{
	// The whole trial, in seconds, when no trial file has been written yet.
	public const float trialTime = 3600f;

	public string configFolder = string.Empty;
	public List<string> userList = new List<string>();

	public float musicVolume = 1f;
	public float soundVolume = 1f;
	public bool isFullScreen = false;
	public float normalCameraSize = 384;
	// Adventure levels run from 1 to levelNumber + 1.
	public int levelNumber = 20;
	public bool isMarketVideoMode;

	// Tuning; the slow speeds and the snake size are SnakeHead's own defaults.
	public float lineSpeed = 130f;
	public float angleSpeed = 450f;
	public float lineSpeedHigh = 260f;
	public float angleSpeedHigh = 900f;
	public float snakeSize = 12f;
	public float sizeSpeed = 10f;
	public float scaleSpeed = 0.5f;
	public float cameraZoomSpeed = 100f;
	public float powerUpsSpeed = 300f;
	public float candyEnergy = 1f;
	public int bodyNum = 6;
	public float snakeMouthRadius = 30f;
	public float snakeMouthRadiusMedia = 60f;
	public float snakeMouthRadiusMost = 90f;

	public Material defaultMaterial;
	public Material lightMaterial;
	public Material additiveMaterial;

	// Nothing in this build can unlock the shareware version.
	public bool sharewareUnlocked = false;
	public float expiredTime = trialTime;
	public bool launcherStarted;

	bool hasPublisher = true;
	float publisherDuration;
	LANGUAGETYPE language = LANGUAGETYPE.english;
	bool godMode;

	public string PlayerName { get; set; }

	public LANGUAGETYPE Language
	{
		get { return language; }
	}

	public override void Awake()
	{
		base.Awake();

		// The same folder that LoadingManager creates.
		configFolder = Path.Combine(Application.persistentDataPath, "Config");
		if (!Directory.Exists(configFolder))
		{
			Directory.CreateDirectory(configFolder);
		}

		PlayerName = string.Empty;
		ReadConfigData();
		ReadTrailData();

		// Half the screen height gives one world unit per pixel, as LoadingManager sets it.
		normalCameraSize = isFullScreen ? Screen.currentResolution.height / 2f : 768 / 2;
	}

	void OnApplicationQuit()
	{
		// The remaining time is kept across runs, so the trial is not restarted by quitting.
		SaveTrailData();
	}

	public bool GetSharewareVersion()
	{
		return true;
	}

	public bool GetGodMode()
	{
		return godMode;
	}

	public void SetGodMode(bool _godMode)
	{
		godMode = _godMode;
	}

	/// <summary>
	/// The first player in the list, or an empty name when there is none.
	/// </summary>
	public string GetFirstUser()
	{
		if (userList.Count == 0)
		{
			return string.Empty;
		}
		return userList[0];
	}

	void ReadConfigData()
	{
		userList.Clear();
		foreach (string line in LoadingManager.ReadConfigLines(configFolder))
		{
			// Only the first '=' separates, so a player name may hold one.
			string[] wordArray = line.Trim().Split(new char[] { '=' }, 2);
			if (wordArray.Length < 2)
			{
				continue;
			}

			string key = wordArray[0].Trim();
			string value = wordArray[1].Trim();
			if (key == "hasPublisher")
			{
				hasPublisher = Convert.ToBoolean(value);
			}
			else if (key == "publisherDuration")
			{
				publisherDuration = Convert.ToSingle(value, CultureInfo.InvariantCulture);
			}
			else if (key == "isFullScreen")
			{
				isFullScreen = Convert.ToBoolean(value);
			}
			else if (key == "language")
			{
				language = (LANGUAGETYPE)Enum.Parse(typeof(LANGUAGETYPE), value, true);
			}
			else if (key == "playerName")
			{
				PlayerName = value;
			}
			else if (key == "user")
			{
				userList.Add(value);
			}
			else if (key == "musicVolume")
			{
				musicVolume = Convert.ToSingle(value, CultureInfo.InvariantCulture);
			}
			else if (key == "soundVolume")
			{
				soundVolume = Convert.ToSingle(value, CultureInfo.InvariantCulture);
			}
		}
	}

	/// <summary>
	/// Rewrites Config.txt with every setting, keeping the keys LoadingManager reads.
	/// </summary>
	public void SaveConfigData()
	{
		string content = string.Empty;

		content += "hasPublisher=" + hasPublisher.ToString() + Environment.NewLine;
		content += "publisherDuration=" + publisherDuration.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
		content += "isFullScreen=" + isFullScreen.ToString() + Environment.NewLine;
		content += "language=" + language.ToString() + Environment.NewLine;
		content += "playerName=" + PlayerName + Environment.NewLine;
		content += "musicVolume=" + musicVolume.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
		content += "soundVolume=" + soundVolume.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
		foreach (string user in userList)
		{
			content += "user=" + user + Environment.NewLine;
		}

		File.WriteAllText(Path.Combine(configFolder, "Config.txt"), content, System.Text.Encoding.Unicode);
	}

	void ReadTrailData()
	{
		string trialPath = Path.Combine(configFolder, "Trial.txt");
		if (!File.Exists(trialPath))
		{
			return;
		}

		foreach (string line in File.ReadAllLines(trialPath, System.Text.Encoding.Unicode))
		{
			string[] wordArray = line.Trim().Split('=');
			if (wordArray.Length == 2 && wordArray[0].Trim() == "expiredTime")
			{
				// More than the full trial counts as the full trial, and what is not a number as none left.
				float left;
				if (!float.TryParse(wordArray[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out left) || float.IsNaN(left))
				{
					left = 0f;
				}
				expiredTime = Mathf.Clamp(left, 0f, trialTime);
			}
		}
	}

	/// <summary>
	/// Writes the remaining trial time, which the next start reads back.
	/// </summary>
	public void SaveTrailData()
	{
		string content = "expiredTime=" + expiredTime.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
		File.WriteAllText(Path.Combine(configFolder, "Trial.txt"), content, System.Text.Encoding.Unicode);
	}
}
