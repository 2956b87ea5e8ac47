using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static Instances and Time is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the example's scene, the way the program joins the scripts, and reads the stand-ins' output.
public class SceneTests
{
	/// <summary>
	/// The Scene constructor restores Console.Out to this writer after its silent build, so later
	/// lines land here.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly Scene scene;

	public SceneTests()
	{
		Console.SetOut(output);
		scene = new Scene();
	}

	void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			scene.Run(command);
		}
	}

	int Count(string text)
	{
		// Count gives the number of lines that contain the text, not the number of times it
		// occurs.
		return output.ToString().Split('\n').Count(line => line.Contains(text));
	}

	/// <summary>
	/// The checks below read the main loop source's clip, pitch, volume and isPlaying through this.
	/// </summary>
	AudioSource Loop { get { return scene.audioPlayer.loopSoundSource; } }

	[Fact]
	public void Start_LoadsSoundsKeepsScreenAwakeAndShowsLevelOnePreview()
	{
		Run("sound siren_6");
		Assert.Equal(1, Count("Audio plays siren_6 once"));
		Assert.Equal(0, Count("Warning"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(scene.select.levelSelectContainer.activeSelf);
		Assert.False(scene.select.gameContainer.activeSelf);
		// Only the level 1 preview is shown after Start.
		Assert.Equal(new[] { true, false, false, false, false, false }, scene.select.levels.Select(level => level.activeSelf));
	}

	[Fact]
	public void Start_WarnsWhenThereAreNoSounds()
	{
		string sounds = Path.Combine(AppContext.BaseDirectory, "Resources", "Sounds");
		// With the folder moved away, LoadAll returns an empty array. The finally block moves it
		// back even if construction throws, since the other tests need the sounds.
		Directory.Move(sounds, sounds + ".off");
		try
		{
			new Scene();
		}
		finally
		{
			Directory.Move(sounds + ".off", sounds);
		}
		Assert.Equal(1, Count("Warning: Can't find sounds"));
	}

	[Fact]
	public void SwitchLeftAndRight_StepAndWrapAroundAtBothEnds()
	{
		Run("left");
		// Going left from the first preview wraps to index 5, which is level 6. The next right
		// wraps back to index 0.
		Assert.Equal(5, Array.FindIndex(scene.select.levels, level => level.activeSelf));
		Run("right");
		Assert.Equal(0, Array.FindIndex(scene.select.levels, level => level.activeSelf));
		Run("right");
		Assert.Equal(1, Array.FindIndex(scene.select.levels, level => level.activeSelf));
		Assert.Single(scene.select.levels, level => level.activeSelf);
	}

	[Fact]
	public void LoadLevel_OpensTheSelectedLevel()
	{
		Run("left", "play");
		Assert.False(scene.select.levelSelectContainer.activeSelf);
		Assert.True(scene.select.gameContainer.activeSelf);
		Assert.True(scene.game.levels[5].activeSelf);
		Assert.Equal("engine_start_6", scene.game.currentStartSound.name);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void LoadLevelN_OpensLevelNWithItsClips(int level)
	{
		Run("level " + level);
		Assert.Equal(1, Count("Level " + level + " shown"));
		Assert.Equal("engine_loop_" + level, scene.game.currentLevelSound.name);
		Assert.Equal("engine_end_" + level, scene.game.currentEndSound.name);
	}

	[Fact]
	public void ToggleEngine_PlaysStartClipThenLoop_AndAgainStopsIt()
	{
		// Together with wait 0.2 below, this expects the loop to begin between 1.4 and 1.6 seconds
		// after the engine is toggled on.
		Run("level 2", "engine", "wait 1.4");
		Assert.Equal(1, Count("Audio plays engine_start_2 once"));
		Assert.False(Loop.isPlaying);
		Run("wait 0.2");
		Assert.True(Loop.isPlaying);
		Assert.Equal("engine_loop_2", Loop.clip.name);
		Run("engine");
		Assert.Equal(1, Count("Audio plays engine_end_2 once"));
		Assert.False(Loop.isPlaying);
	}

	[Fact]
	public void ToggleEngine_QuickSecondToggleCancelsTheWaitingLoop()
	{
		// The second toggle comes 0.5 seconds in, before the loop would begin. No later line may
		// name engine_loop_1.
		Run("level 1", "engine", "wait 0.5", "engine", "wait 2");
		Assert.False(Loop.isPlaying);
		Assert.Equal(0, Count("engine_loop_1"));
	}

	[Fact]
	public void ToggleEngine_IgnoredWhileSirenRuns()
	{
		Run("level 1", "siren", "engine");
		Assert.Equal(0, Count("engine_start_1"));
	}

	[Fact]
	public void PlayEffects_PlayTheLevelsClipsOnlyWithEngineOff()
	{
		// The first on and off come with the engine off, a second apart. The last pair comes with
		// the engine running, so each clip must play exactly once.
		Run("level 3", "on", "wait 1", "off", "wait 1", "engine", "wait 2", "on", "off");
		Assert.Equal(1, Count("Audio plays effect_on_3 once"));
		Assert.Equal(1, Count("Audio plays effect_off_3 once"));
	}

	[Fact]
	public void PlayEffect_EndsARunningSirenFirst()
	{
		Run("level 1", "siren", "on");
		Assert.False(scene.game.effect.activeSelf);
		Assert.False(Loop.isPlaying);
		Assert.Equal(1, Count("Audio plays effect_on_1 once"));
	}

	[Fact]
	public void PlayEffect_DroppedWhileTheOneShotStillPlays()
	{
		Run("level 1", "on", "wait 0.2", "off");
		Assert.Equal(0, Count("effect_off_1"));
	}

	[Fact]
	public void PlayEffectSiren_LoopsAndBlinksThenEndsByItself()
	{
		Run("level 4", "siren", "wait 1");
		Assert.True(Loop.isPlaying);
		Assert.Equal("siren_4", Loop.clip.name);
		Assert.True(scene.game.effect.activeSelf);
		// One second into the siren, the blinking light's alpha is mid-fade.
		Assert.InRange(scene.effectSprite.alpha, 0.5f, 0.9f);
		Run("wait 1.1");
		Assert.False(Loop.isPlaying);
		Assert.False(scene.game.effect.activeSelf);
	}

	[Fact]
	public void PlayEffectSiren_IgnoredWithEngineOn()
	{
		Run("level 1", "engine", "siren");
		Assert.False(scene.game.effect.activeSelf);
		Assert.Equal(0, Count("siren_1"));
	}

	[Fact]
	public void CloseLevel_ShowsAnAdStopsSirenAndEngineAndReturnsToSelect()
	{
		Run("level 3", "siren", "close");
		Assert.False(scene.game.effect.activeSelf);
		Assert.False(scene.game.levels[2].activeSelf);
		Assert.True(scene.select.levelSelectContainer.activeSelf);
		Assert.False(scene.select.gameContainer.activeSelf);
		Run("level 1", "engine", "wait 2", "close", "wait 2");
		Assert.False(Loop.isPlaying);
		// Each close shows one interstitial. The stub client reloads after showing, so the second
		// close finds one ready.
		Assert.Equal(2, Count("Interstitial ad shown: interstitial-test-unit"));
	}

	[Fact]
	public void PlaySound_WarnsForAnUnknownName()
	{
		Run("sound engine_start_9");
		Assert.Equal(1, Count("Warning: Can't find audioclip with name : engine_start_9"));
	}

	[Fact]
	public void PostfixLoop_HasItsOwnObject_TakesVolume_AndStopsByPostfix()
	{
		// The postfix loop gets its own LoopSoundObject_a. Volume reaches that object but pitch
		// does not, and both values still land on the main loop source, which stays stopped.
		Run("loop siren_3 a", "volume 0.5", "pitch 1.5", "stop a");
		Assert.Equal(1, Count("LoopSoundObject_a plays siren_3, looping"));
		Assert.Equal(1, Count("LoopSoundObject_a volume 0.5"));
		Assert.Equal(0, Count("LoopSoundObject_a pitch"));
		Assert.Equal(1, Count("LoopSoundObject_a stops siren_3"));
		Assert.Equal(1.5f, Loop.pitch);
		Assert.Equal(0.5f, Loop.volume);
		Assert.False(Loop.isPlaying);
	}

	[Fact]
	public void MuteSounds_MutesEveryListedSource()
	{
		Run("mute on");
		Assert.All(scene.audioPlayer.sources, source => Assert.True(source.mute));
	}

	[Fact]
	public void StoreButton_OpensAndroidUrlOnClick()
	{
		Run("url");
		Assert.Equal(1, Count("Opening https://example.com/store"));
		Assert.True(scene.storeButton.gameObject.activeSelf);
	}

	[Fact]
	public void StoreButton_HidesItselfWhenAndroidIsOff()
	{
		// Start is sent again by hand, so it reruns with android turned off.
		scene.storeButton.android = false;
		scene.storeButton.gameObject.SendMessage("Start");
		Assert.False(scene.storeButton.gameObject.activeSelf);
	}

	SpriteBlinker Blinker(bool isStatic, bool loop)
	{
		// This object is built outside the Scene constructor, so only Start is sent and Awake
		// never runs. Adding it to scene.objects lets Wait update it.
		GameObject obj = new GameObject("Blinker");
		obj.AddComponent<UI2DSprite>();
		SpriteBlinker blinker = obj.AddComponent<SpriteBlinker>();
		blinker.isStatic = isStatic;
		blinker.loop = loop;
		blinker.blinkDuration = 1;
		blinker.endAction = SpriteBlinkerEndAction.SpriteOff;
		obj.SendMessage("Start");
		scene.objects.Add(obj);
		return blinker;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SpriteBlinker_Static_StartsAfterStartDelay_StopsAfterDuration_RepeatsOnlyWithLoop(bool loop)
	{
		// With blinkDuration 1, the checks fall at 0.9, 1.5, 2.1 and 2.5 seconds after Start. Only
		// with loop does the sprite stay enabled and its alpha keep changing after the third
		// check.
		UI2DSprite sprite = Blinker(true, loop).effectSprite;
		scene.Wait(0.9f);
		Assert.False(sprite.enabled);
		Assert.Equal(1, sprite.alpha);
		scene.Wait(0.6f);
		Assert.True(sprite.enabled);
		Assert.InRange(sprite.alpha, 0.4f, 0.8f);
		scene.Wait(0.6f);
		float alpha = sprite.alpha;
		scene.Wait(0.4f);
		Assert.Equal(loop, sprite.enabled);
		Assert.Equal(loop, sprite.alpha != alpha);
	}

	[Fact]
	public void SpriteBlinker_FromCode_FadesToZeroAndBack_StopBlinkHidesIt()
	{
		SpriteBlinker blinker = Blinker(false, false);
		Assert.False(blinker.effectSprite.enabled);
		blinker.StartBlink();
		scene.Wait(1);
		Assert.True(blinker.effectSprite.enabled);
		// One second after StartBlink, the alpha has faded close to 0. Half a second later it is
		// back near 0.5, halfway up.
		Assert.InRange(blinker.effectSprite.alpha, 0, 0.05f);
		scene.Wait(0.5f);
		Assert.InRange(blinker.effectSprite.alpha, 0.45f, 0.55f);
		blinker.StopBlink();
		Assert.False(blinker.effectSprite.enabled);
	}
}
