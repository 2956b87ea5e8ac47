/*
 * Drives a level's sound controls: an engine toggle, on and off effects, and a timed siren.
 * LoadLevel selects a level object and its clips from parallel arrays by one index, so every array
 * must cover that index. The engine and siren exclude each other: the toggle is ignored while the
 * siren runs, and the effects are ignored while the engine runs. Both use AudioPlayerPRO's main
 * loop source, so stopping either stops that shared loop.
 */
using UnityEngine;

public class GamePRO : MonoBehaviour 
{	
	public static GamePRO Instance;

	public GameObject[] levels;
	public GameObject activeLevel;
	public GameObject effect;
	public AudioClip[] levelSoundsOn;
	public AudioClip[] levelSoundsOff;
	public AudioClip[] levelSoundsSiren;
	public AudioClip[] engineLoopSounds;
	public AudioClip[] engineStartSounds;
	public AudioClip[] engineEndSounds;
	public AudioClip currentLevelSound;
	public AudioClip currentStartSound;
	public AudioClip currentEndSound;
	bool engineStarted = false;
	public int levelIndex;
	bool sirenActive = false;
	float levelSirenTimer;
	float currentSirenTimer;

	void Awake()
	{
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		Time.timeScale = 1;
	}

	void Update()
	{
		if (sirenActive)
		{
			// The siren counts down its clip's length and switches itself off at zero.
			currentSirenTimer -= Time.deltaTime;
			if (currentSirenTimer <= 0)
			{
				SwitchOffSiren();
			}
		}
	}

	public void ToggleEngine()
	{
		if (!sirenActive)
		{
			if (!engineStarted)
			{
				engineStarted = true;

				if (sirenActive)
				{
					SwitchOffSiren();
				}
				
				AudioPlayerPRO.Instance.PlaySound(currentStartSound);
				// The loop is delayed by the start clip's length so that it begins as the start
				// sound ends; a 1.8 s start clip gives a loop about 1.8 s later.
				AudioPlayerPRO.Instance.PlayLoopSound(currentLevelSound, currentStartSound.length);
			}
			else if (engineStarted)
			{
				engineStarted = false;
				AudioPlayerPRO.Instance.PlaySound(currentEndSound);
				// If the engine is switched off before its start clip ends, this also cancels the
				// pending delayed loop.
				AudioPlayerPRO.Instance.StopLoopSound();
			}
		}
	}

	public void PlayEffectOn()
	{
		if (!engineStarted)
		{
			SwitchOffSiren();
			AudioPlayerPRO.Instance.PlaySound(levelSoundsOn[levelIndex]);
		}
	}

	public void PlayEffectOff()
	{
		if (!engineStarted)
		{
			SwitchOffSiren();
			AudioPlayerPRO.Instance.PlaySound(levelSoundsOff[levelIndex]);
		}
	}

	/// <summary>
	/// The siren lasts as long as its clip, then Update switches it off. The zero check relies on
	/// SwitchOffSiren resetting the timer to exactly 0.
	/// </summary>
	public void PlayEffectSiren()
	{
		if (!engineStarted)
		{
			if (!sirenActive && currentSirenTimer == 0)
			{
				sirenActive = true;
				AudioPlayerPRO.Instance.PlayLoopSound(levelSoundsSiren[levelIndex]);
				effect.SetActive(true);
				currentSirenTimer = levelSirenTimer;
			}
		}
	}

	void SwitchOffSiren()
	{
		if (sirenActive)
		{
			AudioPlayerPRO.Instance.StopLoopSound();
			sirenActive = false;
			engineStarted = false;
			effect.SetActive(false);
			// Resetting the timer to exactly 0 allows PlayEffectSiren to start the siren again.
			currentSirenTimer = 0;
		}
	}

	public void LoadLevel(int levelIndex)
	{
		this.levelIndex = levelIndex;
		Time.timeScale = 1;
		activeLevel = levels[levelIndex];
		activeLevel.SetActive(true);
		// The siren's duration is taken from the clip length of the selected level.
		levelSirenTimer = levelSoundsSiren[levelIndex].length;
		currentLevelSound = engineLoopSounds[levelIndex];
		currentStartSound = engineStartSounds[levelIndex];
		currentEndSound = engineEndSounds[levelIndex];
	}

	public void CloseLevel()
	{
		// An interstitial is shown only when an AdMob instance exists; the code then stops the
		// siren and engine sounds before returning to level select.
		if (AdMob.Instance)
		{
			AdMob.Instance.ShowInterstitialBanner();
		}

		SwitchOffSiren();
		if (engineStarted)
		{
			engineStarted = false;
			AudioPlayerPRO.Instance.StopLoopSound();
		}
		SelectPRO.Instance.ShowLevelSelect();
		activeLevel.SetActive(false);
	}
}//END
