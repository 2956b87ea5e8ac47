// The start: the engine's part and no more. It builds in code the scene that the scripts expect, calls Awake
// and Start on every object, runs Update on the active ones each frame, and takes the scene's buttons as
// commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene owns each GameObject it makes in the objects list, and only that list gets Awake and Start
/// from the constructor and Update from Wait. An object made elsewhere takes part in frames only
/// once it is added to the list.
/// </summary>
public class Scene
{
	/// <summary>
	/// Each simulated frame moves Time.time on by this fixed step, so one second is 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	public readonly List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// This initialiser runs before the constructor body, so Clips and Clip can already search the
	/// array. Without a sounds folder the array is empty and every lookup gives null.
	/// </summary>
	public readonly AudioClip[] clips = Resources.LoadAll("Sounds").Cast<AudioClip>().ToArray();
	public readonly AudioPlayerPRO audioPlayer;
	public readonly SelectPRO select;
	public readonly GamePRO game;
	public readonly UI2DSprite effectSprite;
	public readonly OpenUrl storeButton;

	public Scene()
	{
		// The scene as saved: previews, levels and the effect start hidden. Building it shows nothing.
		TextWriter output = Console.Out;
		// Output is silenced while the scene is built. Otherwise each object that Add hides would
		// print a hidden line, because SetActive prints on every change.
		Console.SetOut(TextWriter.Null);

		GameObject audioObject = Add("Audio");
		AudioSource oneShotSource = audioObject.AddComponent<AudioSource>();
		AudioSource loopSource = audioObject.AddComponent<AudioSource>();
		audioPlayer = audioObject.AddComponent<AudioPlayerPRO>();
		audioPlayer.oneShotSoundsSource = oneShotSource;
		audioPlayer.loopSoundSource = loopSource;
		audioPlayer.sources = new AudioSource[] { oneShotSource, loopSource };

		select = Add("Select").AddComponent<SelectPRO>();
		select.levelSelectContainer = Add("Select screen");
		select.gameContainer = Add("Game screen");
		// Preview index 0 to 5 stands for level 1 to 6. The same holds for game.levels below.
		select.levels = Enumerable.Range(1, 6).Select(level => Add("Level " + level + " preview", false)).ToArray();

		game = Add("Game").AddComponent<GamePRO>();
		game.levels = Enumerable.Range(1, 6).Select(level => Add("Level " + level, false)).ToArray();
		game.effect = Add("Siren light", false);
		effectSprite = game.effect.AddComponent<UI2DSprite>();
		SpriteBlinker blinker = game.effect.AddComponent<SpriteBlinker>();
		blinker.isStatic = true;
		blinker.loop = true;
		blinker.startDelay = 0;
		// Each array holds six clips found by the prefix plus 1 to 6, so index i belongs to level
		// i+1. A name with no file leaves null in its slot.
		game.engineStartSounds = Clips("engine_start_");
		game.engineLoopSounds = Clips("engine_loop_");
		game.engineEndSounds = Clips("engine_end_");
		game.levelSoundsOn = Clips("effect_on_");
		game.levelSoundsOff = Clips("effect_off_");
		game.levelSoundsSiren = Clips("siren_");

		Add("AdMob").AddComponent<AdMob>().interstitialAdUnitId = "interstitial-test-unit";
		storeButton = Add("Store button").AddComponent<OpenUrl>();
		storeButton.andoidURL = "https://example.com/store";

		Console.SetOut(output);
		// Awake runs on every object before any Start, so a Start can rely on state that any Awake
		// set. Inactive objects get both calls too.
		objects.ForEach(obj => obj.SendMessage("Awake"));
		objects.ForEach(obj => obj.SendMessage("Start"));
	}

	GameObject Add(string name, bool active = true)
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(active);
		objects.Add(obj);
		return obj;
	}

	AudioClip[] Clips(string prefix)
	{
		// For example, the prefix engine_loop_ gives engine_loop_1 through engine_loop_6, in that
		// order.
		return Enumerable.Range(1, 6).Select(level => Clip(prefix + level)).ToArray();
	}

	public AudioClip Clip(string name)
	{
		// The name must match exactly. If two clips share a name, the first in sorted file order
		// wins. An unknown name gives null.
		return clips.FirstOrDefault(clip => clip.name == name);
	}

	// The frames of the given time, each with a fixed deltaTime.
	public void Wait(float seconds)
	{
		// The frame count is the time rounded to whole frames, so 1.4 seconds is 70 frames and a
		// negative time runs none.
		for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			// The active objects are copied with ToList before any Update runs. An object shown or
			// hidden during an Update therefore starts or stops updating from the next frame.
			objects.Where(obj => obj.activeSelf).ToList().ForEach(obj => obj.SendMessage("Update"));
		}
	}

	// One command, as the scene's button for it would call.
	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		string postfix = words.Length > 2 ? words[2] : "";
		// A blank line gives null and falls to the default case. The when guards are tested in
		// order, so a screen-bound command on the wrong screen is caught by the first two labels
		// before its own case.
		switch (words.FirstOrDefault())
		{
			// A button can only be pressed on the screen that shows it.
			case "left" or "right" or "play" or "level" when !select.levelSelectContainer.activeSelf:
			case "engine" or "on" or "off" or "siren" or "close" when !select.gameContainer.activeSelf:
				Console.WriteLine("That button is not on this screen: " + line);
				break;
			case "left": select.SwitchLeft(); break;
			case "right": select.SwitchRight(); break;
			case "play": select.LoadLevel(); break;
			// The argument must be one digit from 1 to 6. Inputs like level 7, level 12 or a bare
			// level fall through to Unknown command.
			case "level" when argument.Length == 1 && "123456".Contains(argument): select.gameObject.SendMessage("LoadLevel" + argument); break;
			case "engine": game.ToggleEngine(); break;
			case "on": game.PlayEffectOn(); break;
			case "off": game.PlayEffectOff(); break;
			case "siren": game.PlayEffectSiren(); break;
			case "close": game.CloseLevel(); break;
			case "url": storeButton.gameObject.SendMessage("OnClick"); break;
			case "sound": audioPlayer.PlaySound(argument); break;
			// An unknown name passes null as the clip. Without a third word the postfix is empty.
			case "loop": audioPlayer.PlayLoopSound(Clip(argument), 0, postfix); break;
			case "stop": audioPlayer.StopLoopSound(argument); break;
			case "mute" when argument == "on" || argument == "off": audioPlayer.MuteSounds(argument == "on"); break;
			// Bad or missing numbers throw FormatException, which Main catches. For example, pitch
			// with no argument parses an empty string and throws.
			case "pitch": audioPlayer.SetLoopPitch(Number(argument)); break;
			case "volume": audioPlayer.SetLoopVolume(Number(argument)); break;
			case "wait":
				Wait(Number(argument));
				if (game.effect.activeSelf)
				{
					Console.WriteLine("Siren light alpha " + effectSprite.alpha.ToString("0.00", CultureInfo.InvariantCulture));
				}
				break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	/// <summary>
	/// The invariant culture makes 0.5 parse the same way under any system locale.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Main()
	{
		Scene scene = new Scene();
		Console.WriteLine("Ready: left, right, play, level N, engine, on, off, siren, close, url, sound NAME, loop NAME [POSTFIX], stop [POSTFIX], mute on|off, pitch X, volume X, wait SECONDS");
		string line;
		// The loop reads until input ends. Only FormatException is caught, so any other exception
		// ends the program.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				scene.Run(line);
			}
			catch (FormatException)
			{
				Console.WriteLine("Not a number: " + line);
			}
		}
	}
}
