/*
 * Plays the game's sound effects, UI sounds and six music tracks from AudioSources held in public
 * fields. PlayAudio and PlayAudioAtPosition let a sound overlap itself by cloning a source that is
 * still playing and destroying the clone after one clip length. Candy-eating sounds pick a variant
 * different from the last one and are throttled by timers that Update advances and clears. Each
 * music track is wrapped in a MusicExt whose flags let fade-in and fade-out coroutines cancel each
 * other. Init binds those wrappers and applies the configured volumes, so it has to run before any
 * fade call.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pairs a music source with fade flags. Each fade coroutine runs only while its own flag is set,
/// and starting the opposite fade clears it, so the newest fade on a track wins.
/// </summary>
public class MusicExt
{
	public AudioSource music;
	public bool isFadeOut;
	public bool isFadeIn;

	public MusicExt()
	{
		music = null;
		isFadeOut = false;
		isFadeIn = false;
	}
}

public class SoundManager : UnitySingletonPersistent<SoundManager>
{
	public GameObject AudioDirectory;

	public AudioSource snakeDead;
	public AudioSource bossDead1;
	public AudioSource bossDead2;
	public AudioSource playerReborn;
	public AudioSource playerSpeedUp;
	public AudioSource playerSpeedDown;
	public AudioSource snakeEscape;
	public AudioSource snakeEnclosedNo;
	public AudioSource snakeAttack;
	public AudioSource snakeAttackGiveUp;
	public AudioSource bossAttack;

	public AudioSource powerUpClock;
	public AudioSource clockFlyEnd;
	public AudioSource powerUpKey;
	public AudioSource keyFlyEnd;
	public AudioSource noKey;
	public AudioSource openChest;
	public AudioSource powerUpLength;
	public AudioSource powerUpLollipop;
	public AudioSource powerUpEgg;
	public AudioSource powerUpMagnet;
	public AudioSource powerUpCandyShop;
	public AudioSource effectAbsorbCandy;
	public AudioSource effectSpreadCandy;

	public AudioSource levelEnd;
	public AudioSource levelEndMagic;
	public AudioSource uiScoreCongratulation;
	public AudioSource uiScoreCoins;
	public AudioSource uiScoreTotalCoins;
	public AudioSource uiRetryFail;
	public AudioSource uiToolBarPop;
	public AudioSource uiToolBarTick;
	public AudioSource uiNewFeature;
	public AudioSource uiPrevPage;
	public AudioSource uiNextPage;
	public AudioSource uiOptionVolumeClick;
	public AudioSource uiOptionFullScreen;
	public AudioSource uiOptionWindow;
	public AudioSource uiDialogConfirm;
	public AudioSource uiDialogPop;
	public AudioSource uiDialogSlide;
	public AudioSource uiDeleteUser;
	public AudioSource uiButtonWoodHover;
	public AudioSource uiButtonWoodClick;
	public AudioSource uiButtonBubbleHover;
	public AudioSource uiButtonBubbleClick;
	public AudioSource uiButtonEggPop;
	public AudioSource timeUp;
	public AudioSource retryBomb;

	public AudioSource unlockTeamMode;
	public AudioSource unlockButtonStart;

	public AudioSource eatSmallCandy;
	public AudioSource eatSmallCandy1;
	public AudioSource eatSmallCandy2;
	public AudioSource eatSmallCandy3;
	public AudioSource eatSmallCandy4;
	public AudioSource eatMediumCandy1;
	public AudioSource eatMediumCandy2;
	public AudioSource eatLargeCandy1;
	public AudioSource eatLargeCandy2;

	public AudioSource uiRankWrite;

	public AudioSource musicTitle;
	public AudioSource musicScene1;
	public AudioSource musicScene2;
	public AudioSource musicScene3;
	public AudioSource musicScene4;
	public AudioSource musicCredit;

	/// <summary>
	/// Throttle timers for the three candy sounds: a PlayEat call is ignored while its timer is
	/// active, and Update clears the timer once it reports time up.
	/// </summary>
	private TimedTask2 eatSmallCandyDelayTimer = new TimedTask2(false, 0.1f);
	private TimedTask2 eatMediumCandyDelayTimer = new TimedTask2(false, 0.1f);
	private TimedTask2 eatLargeCandyDelayTimer = new TimedTask2(false, 0.1f);

	/// <summary>
	/// Holds the last variant picked per candy size so that the next pick differs.
	/// GetRandomPitchNum stores -1 to 1 here, while the PlayEat methods store 1 to 4 (small) or 1
	/// to 2, so each call avoids whichever value either one wrote last.
	/// </summary>
	private int lastSmallCandyPitchNum = -1;
	private int lastMediumCandyPitchNum = -1;
	private int lastLargeCandyPitchNum = -1;

	/// <summary>
	/// Filled with their sources in Init; the fade methods dereference .music, so they need Init
	/// first.
	/// </summary>
	public MusicExt musicExtTitle = new MusicExt();
	public MusicExt musicExtScene1 = new MusicExt();
	public MusicExt musicExtScene2 = new MusicExt();
	public MusicExt musicExtScene3 = new MusicExt();
	public MusicExt musicExtScene4 = new MusicExt();
	public MusicExt musicExtCredit = new MusicExt();

	/// <summary>
	/// Needs the music sources assigned, since SetMusicVolume writes to each of them.
	/// </summary>
	public void Init()
	{
		SetMusicVolume (ConfigManager.Instance.musicVolume);
		SetSoundVolume (ConfigManager.Instance.soundVolume);
		musicExtTitle.music = musicTitle;
		musicExtScene1.music = musicScene1;
		musicExtScene2.music = musicScene2;
		musicExtScene3.music = musicScene3;
		musicExtScene4.music = musicScene4;
		musicExtCredit.music = musicCredit;
	}

	private void Start()
	{
		GameManager.Instance.ClearSnakeCandyChecker ();
	}

	private void Update()
	{
		// A timer advances only while active; resetting and deactivating it reopens its PlayEat
		// method for the next call.
		if (eatSmallCandyDelayTimer.GetActive ()) 
		{
			eatSmallCandyDelayTimer.AddTime ();
			if (eatSmallCandyDelayTimer.IsTimeUp ()) 
			{
				eatSmallCandyDelayTimer.Reset ();
				eatSmallCandyDelayTimer.SetActive (false);
			}
		}

		if (eatMediumCandyDelayTimer.GetActive ()) 
		{
			eatMediumCandyDelayTimer.AddTime ();
			if (eatMediumCandyDelayTimer.IsTimeUp ()) 
			{
				eatMediumCandyDelayTimer.Reset ();
				eatMediumCandyDelayTimer.SetActive (false);
			}
		}

		if (eatLargeCandyDelayTimer.GetActive ()) 
		{
			eatLargeCandyDelayTimer.AddTime ();
			if (eatLargeCandyDelayTimer.IsTimeUp ()) 
			{
				eatLargeCandyDelayTimer.Reset ();
				eatLargeCandyDelayTimer.SetActive (false);
			}
		}
	}

	public void SetMusicVolume(float _volume)
	{
		// Music sources ignore AudioListener.volume, so the sound volume from SetSoundVolume never
		// scales music; the music level comes only from this per-source value.
		musicTitle.ignoreListenerVolume = true;
		musicTitle.volume = _volume;
		musicScene1.ignoreListenerVolume = true;
		musicScene1.volume = _volume;
		musicScene2.ignoreListenerVolume = true;
		musicScene2.volume = _volume;
		musicScene3.ignoreListenerVolume = true;
		musicScene3.volume = _volume;
		musicScene4.ignoreListenerVolume = true;
		musicScene4.volume = _volume;
		musicCredit.ignoreListenerVolume = true;
		musicCredit.volume = _volume;
	}

	public void SetSoundVolume(float _volume)
	{
		// Scales every source that does not ignore the listener volume, including clones of sound
		// effects but not the music sources set up in SetMusicVolume.
		AudioListener.volume = _volume;
	}

	public int GetRandomPitchNum(string _type)
	{
		// An unknown type returns -1 without drawing or storing anything.
		int _randomPitchNum = -1;
		if (_type == "small") 
		{
			do 
			{
				// Range(-1, 2) gives -1, 0 or 1, and excluding the last value leaves two. With the
				// initial -1, the first small call returns 0 or 1.
				_randomPitchNum = Random.Range (-1, 2);
			} 
			while(_randomPitchNum == lastSmallCandyPitchNum);
			lastSmallCandyPitchNum = _randomPitchNum;
		}
		else if (_type == "medium") 
		{
			do 
			{
				_randomPitchNum = Random.Range (-1, 2);
			} 
			while(_randomPitchNum == lastMediumCandyPitchNum);
			lastMediumCandyPitchNum = _randomPitchNum;
		}
		else if (_type == "large") 
		{
			do 
			{
				_randomPitchNum = Random.Range (-1, 2);
			} 
			while(_randomPitchNum == lastLargeCandyPitchNum);
			lastLargeCandyPitchNum = _randomPitchNum;
		}
		return _randomPitchNum;
	}

	public void PlaySnakeDead(Vector3 _position)
	{
		// Moving the point onto the camera's z plane keeps only its x and y offset from the
		// camera.
		_position.z = Camera.main.transform.position.z;

		// Pitch is 0.8, 1.0 or 1.2: the integer draw of -1, 0 or 1, times 0.2, added to 1.
		snakeDead.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudioAtPosition (snakeDead, _position);
	}

	public void PlayBossDead(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		// Range(1, 3) gives 1 or 2, so each boss death sound has even odds.
		if (Random.Range (1, 3) == 1) 
		{
			PlayAudioAtPosition (bossDead1, _position);
		}
		else 
		{
			PlayAudioAtPosition (bossDead2, _position);
		}
	}

	public void PlayPlayerReborn()
	{
		PlayAudio (playerReborn);
	}

	public void PlaySpeedUp()
	{
		PlayAudio (playerSpeedUp);
	}

	public void PlaySpeedDown()
	{
		PlayAudio (playerSpeedDown);
	}

	public void PlaySnakeEscape(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (snakeEscape, _position);
	}

	public void PlaySnakeEnclosedNo(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;

		snakeEnclosedNo.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudioAtPosition (snakeEnclosedNo, _position);
	}

	public void PlaySnakeAttack(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (snakeAttack, _position);
	}

	public void PlaySnakeAttackGiveUp(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (snakeAttackGiveUp, _position);
	}

	public void PlayBossAttack(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (bossAttack, _position);
	}

	public void PlayPowerUpClock()
	{
		PlayAudio (powerUpClock);
	}

	public void PlayClockFlyEnd()
	{
		PlayAudio (clockFlyEnd);
	}

	public void PlayPowerUpKey()
	{
		PlayAudio (powerUpKey);
	}

	public void PlayKeyFlyEnd()
	{
		PlayAudio (keyFlyEnd);
	}

	public void PlayNoKey()
	{
		PlayAudio (noKey);
	}

	public void PlayOpenChest()
	{
		PlayAudio (openChest);
	}

	public void PlayPowerUpLength(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (powerUpLength, _position);
	}

	public void PlayPowerUpLollipop(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;

		powerUpLollipop.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudioAtPosition (powerUpLollipop, _position);
	}

	public void PlayPowerUpEgg(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (powerUpEgg, _position);
	}

	public void PlayPowerUpMagnet(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (powerUpMagnet, _position);
	}

	public void PlayPowerUpCandyShop(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (powerUpCandyShop, _position);
	}

	public void PlayEffectAbsorbCandy(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (effectAbsorbCandy, _position);
	}

	public void PlayEffectSpreadCandy(Vector3 _position)
	{
		_position.z = Camera.main.transform.position.z;
		PlayAudioAtPosition (effectSpreadCandy, _position);
	}

	public void PlayLevelEnd()
	{
		PlayAudio (levelEnd);
	}

	public void PlayLevelEndMagic()
	{
		PlayAudio (levelEndMagic);
	}

	public void PlayUIScoreCongratulation()
	{
		PlayAudio (uiScoreCongratulation);
	}

	public void PlayUIScoreCoins()
	{
		PlayAudio (uiScoreCoins);
	}

	public void PlayUIScoreTotalCoins()
	{
		PlayAudio (uiScoreTotalCoins);
	}

	public void PlayUIRetryFail()
	{
		PlayAudio (uiRetryFail);
	}

	public void PlayUIToolBarPop()
	{
		PlayAudio (uiToolBarPop);
	}

	public void PlayUIToolBarTick()
	{
		PlayAudio (uiToolBarTick);
	}

	public void PlayUINewFeature()
	{
		PlayAudio (uiNewFeature);
	}

	public void PlayUIPrevPage()
	{
		PlayAudio (uiPrevPage);
	}

	public void PlayUINextPage()
	{
		PlayAudio (uiNextPage);
	}

	public void PlayUIOptionVolumeClick()
	{
		PlayAudio (uiOptionVolumeClick);
	}

	public void PlayUIOptionFullScreen()
	{
		PlayAudio (uiOptionFullScreen);
	}

	public void PlayUIOptionWindow()
	{
		PlayAudio (uiOptionWindow);
	}

	public void PlayUIDialogConfirm()
	{
		PlayAudio (uiDialogConfirm);
	}

	public void PlayUIDialogPop()
	{
		PlayAudio (uiDialogPop);
	}

	public void PlayUIDialogSlide()
	{
		PlayAudio (uiDialogSlide);
	}

	public void PlayUIDeleteUser()
	{
		PlayAudio (uiDeleteUser);
	}

	public void PlayUIButtonWoodHover()
	{
		uiButtonWoodHover.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudio (uiButtonWoodHover);
	}

	public void PlayUIButtonWoodClick()
	{
		PlayAudio (uiButtonWoodClick);
	}

	public void PlayUIButtonBubbleHover()
	{
		uiButtonBubbleHover.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudio (uiButtonBubbleHover);
	}

	public void PlayUIButtonBubbleClick()
	{
		PlayAudio (uiButtonBubbleClick);
	}

	public void PlayUIButtonEggPop()
	{
		PlayAudio (uiButtonEggPop);
	}

	public void PlayEatSmallCandy()
	{
		if (eatSmallCandyDelayTimer.GetActive ()) 
		{
			return;
		}
		// Draws variants 1 to 4 with the last one excluded; after 3, for example, the pick is 1, 2
		// or 4. The name built below must match a case in GetSoundFromStr.
		int _randomPitchNum = 1;
		do
		{
			_randomPitchNum = Random.Range (1, 5);
		}
		while(_randomPitchNum == lastSmallCandyPitchNum);
		lastSmallCandyPitchNum = _randomPitchNum;

		AudioSource _as = GetSoundFromStr ("eatSmallCandy" + _randomPitchNum.ToString ());

		_as.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudio (_as);

		// Set after playing, so further calls within the delay are dropped rather than stacked.
		eatSmallCandyDelayTimer.SetActive (true);
	}

	public void PlayEatMediumCandy()
	{
		if (eatMediumCandyDelayTimer.GetActive ()) 
		{
			return;
		}
		int _randomPitchNum = 1;
		do
		{
			// With only two variants and the last excluded, picks alternate 1, 2, 1, 2, as long as
			// nothing else writes lastMediumCandyPitchNum.
			_randomPitchNum = Random.Range (1, 3);
		}
		while(_randomPitchNum == lastMediumCandyPitchNum);
		lastMediumCandyPitchNum = _randomPitchNum;

		AudioSource _as = GetSoundFromStr ("eatMediumCandy" + _randomPitchNum.ToString ());

		_as.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudio (_as);

		eatMediumCandyDelayTimer.SetActive (true);
	}

	public void PlayEatLargeCandy()
	{
		if (eatLargeCandyDelayTimer.GetActive ()) 
		{
			return;
		}
		int _randomPitchNum = 1;
		do
		{
			_randomPitchNum = Random.Range (1, 3);
		}
		while(_randomPitchNum == lastLargeCandyPitchNum);
		lastLargeCandyPitchNum = _randomPitchNum;

		AudioSource _as = GetSoundFromStr ("eatLargeCandy" + _randomPitchNum.ToString ());

		_as.pitch = 1.0f + Random.Range (-1, 2) * 0.2f;
		PlayAudio (_as);

		eatLargeCandyDelayTimer.SetActive (true);
	}

	public AudioSource GetSoundFromStr(string _name)
	{
		// Any name not listed, such as "eatSmallCandy" without a number, falls back to
		// eatSmallCandy1.
		if (_name == "eatSmallCandy1") 
		{
			return eatSmallCandy1;
		}
		else if (_name == "eatSmallCandy2") 
		{
			return eatSmallCandy2;
		}
		else if (_name == "eatSmallCandy3") 
		{
			return eatSmallCandy3;
		}
		else if (_name == "eatSmallCandy4") 
		{
			return eatSmallCandy4;
		}
		else if (_name == "eatMediumCandy1") 
		{
			return eatMediumCandy1;
		}
		else if (_name == "eatMediumCandy2") 
		{
			return eatMediumCandy2;
		}
		else if (_name == "eatLargeCandy1") 
		{
			return eatLargeCandy1;
		}
		else if (_name == "eatLargeCandy2") 
		{
			return eatLargeCandy2;
		}
		return eatSmallCandy1;
	}

	public void PlayUIRankWrite()
	{
		PlayAudio (uiRankWrite);
	}

	public void PlayTimeUp()
	{
		PlayAudio (timeUp);
	}

	public void PlayRetryBomb()
	{
		PlayAudio (retryBomb);
	}

	public void PlayUnlockTeamMode()
	{
		PlayAudio (unlockTeamMode);
	}

	public void PlayUnlockButtonStart()
	{
		PlayAudio (unlockButtonStart);
	}

	private void PlayAudio(AudioSource _as)
	{
		if (_as == null) 
		{
			return;
		}
		// A source plays one clip at a time, so a busy one is cloned (Instantiate copies its whole
		// GameObject) to let the sound overlap. The clone is destroyed by waitToDestroy after one
		// clip length.
		if (_as.isPlaying) 
		{
			AudioSource _audioClone = Instantiate (_as);
			_audioClone.Play ();
			StartCoroutine ("waitToDestroy", _audioClone);
		}
		else 
		{
			_as.Play ();
		}
	}

	private void PlayAudioAtPosition(AudioSource _as, Vector3 _position)
	{
		if (_as == null) 
		{
			return;
		}
		if (_as.isPlaying) 
		{
			AudioSource _audioClone = Instantiate (_as);
			_audioClone.transform.position = _position;
			// SetParent keeps the world position by default, so the sound starts at _position and
			// then travels with the camera.
			_audioClone.transform.SetParent (Camera.main.transform);
			_audioClone.Play ();
			StartCoroutine ("waitToDestroy", _audioClone);
		}
		else 
		{
			// The original source is repositioned and reparented too, so it stays under the camera
			// after its first positional play.
			_as.transform.position = _position;
			_as.transform.SetParent (Camera.main.transform);
			_as.Play ();
		}
	}

	private IEnumerator waitToDestroy(AudioSource _audioClone)
	{
		// Waits for one clip length at the clone's pitch; a lowered pitch plays longer.
		yield return new WaitForSeconds (_audioClone.clip.length / _audioClone.pitch);
		Destroy (_audioClone.gameObject);
	}

	public void TitleFadeOut(float _fadeTime)
	{
		// A stopped track is skipped, so no fade coroutine starts for it; the fade-in methods have
		// no such check and always restart playback.
		if (!musicExtTitle.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtTitle, _fadeTime));
	}

	public void TitleFadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtTitle, _fadeTime));
	}

	public void Scene1FadeOut(float _fadeTime)
	{
		if (!musicExtScene1.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtScene1, _fadeTime));
	}

	public void Scene1FadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtScene1, _fadeTime));
	}

	public void Scene2FadeOut(float _fadeTime)
	{
		if (!musicExtScene2.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtScene2, _fadeTime));
	}

	public void Scene2FadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtScene2, _fadeTime));
	}

	public void Scene3FadeOut(float _fadeTime)
	{
		if (!musicExtScene3.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtScene3, _fadeTime));
	}

	public void Scene3FadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtScene3, _fadeTime));
	}

	public void Scene4FadeOut(float _fadeTime)
	{
		if (!musicExtScene4.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtScene4, _fadeTime));
	}

	public void Scene4FadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtScene4, _fadeTime));
	}

	public void CreditFadeOut(float _fadeTime)
	{
		if (!musicExtCredit.music.isPlaying) 
		{
			return;
		}
		StartCoroutine (_FadeOut (musicExtCredit, _fadeTime));
	}

	public void CreditFadeIn(float _fadeTime)
	{
		StartCoroutine (_FadeIn (musicExtCredit, _fadeTime));
	}

	public void AudioListenerFadeOut(float _fadeTime)
	{
		StartCoroutine (_SoundVolumeFadeOut (_fadeTime));
	}

	private IEnumerator _SoundVolumeFadeOut(float _fadeTime)
	{
		// The step is based on the configured sound volume, so a fade from that level takes about
		// _fadeTime: 0.8 over 2 seconds drops 0.4 per second. This coroutine leaves the volume at
		// 0 and never restores it.
		float startVolume = ConfigManager.Instance.soundVolume;
		while (AudioListener.volume > 0) 
		{
			AudioListener.volume -= startVolume * Time.deltaTime / _fadeTime;
			yield return null;
		}
		// Clamps any overshoot from the last step to exactly 0.
		if (AudioListener.volume <= 0) 
		{
			AudioListener.volume = 0;
		}
	}

	private IEnumerator _FadeOut(MusicExt _music, float _fadeTime)
	{
		// Captured once, so the ramp is linear and the level can be restored after stopping: 0.6
		// over 3 seconds falls 0.2 per second.
		float startVolume = _music.music.volume;

		_music.isFadeIn = false;
		_music.isFadeOut = true;
		// The loop ends early if _FadeIn clears isFadeOut, leaving the volume to that fade-in.
		while (_music.music.volume > 0 && _music.isFadeOut) 
		{
			_music.music.volume -= startVolume * Time.deltaTime / _fadeTime;
			yield return null;
		}
		_music.isFadeOut = false;
		// Only a completed fade stops the track and puts its volume back to the starting level, so
		// a later Play is not silent.
		if (_music.music.volume <= 0) 
		{
			_music.music.Stop ();
			_music.music.volume = startVolume;
		}
	}

	private IEnumerator _FadeIn(MusicExt _music, float _fadeTime)
	{
		_music.isFadeOut = false;
		_music.isFadeIn = true;

		// Play restarts the clip from zero volume even if the track was already playing.
		_music.music.volume = 0;
		_music.music.Play ();
		// The target is reread from ConfigManager each frame, so a volume change mid-fade moves
		// the goal; a configured volume of 0 skips the loop.
		while (_music.music.volume < ConfigManager.Instance.musicVolume && _music.isFadeIn) 
		{
			_music.music.volume += ConfigManager.Instance.musicVolume * Time.deltaTime / _fadeTime;
			yield return null;
		}
		_music.isFadeIn = false;
		// Clamps the last step's overshoot down to the configured level.
		if (_music.music.volume >= ConfigManager.Instance.musicVolume) 
		{
			_music.music.volume = ConfigManager.Instance.musicVolume;
		}
	}
}
