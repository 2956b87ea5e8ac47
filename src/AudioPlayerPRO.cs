/*
 * Loads every asset under the Resources "Sounds" folder into a name-keyed dictionary on Awake. It
 * plays clips through a one-shot source, a main looping source, or extra looping child objects
 * keyed by a postfix. Clips passed in are looked up by name, so they play only if a loaded clip
 * has the same name. A delayed loop is recorded by PlayLoopSound and started from Update when its
 * countdown ends, and StopLoopSound with no postfix cancels it.
 */
using UnityEngine;
using System.Collections.Generic;
[RequireComponent(typeof(AudioSource))]
public class AudioPlayerPRO: MonoBehaviour
{	
	/// <summary>
	/// Assigned in Awake, so it is null for callers that run before this component wakes.
	/// </summary>
	public static AudioPlayerPRO Instance;
	public AudioSource oneShotSoundsSource; 				//слот для проигрывания коротких звуков
	public AudioSource loopSoundSource;						//слот для проигрывания "бесшовных" звуков
	public AudioSource[] sources;							//Список всех source'ов
	Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Looping child objects keyed by postfix; Add throws if the same postfix is used again before
	/// it is stopped.
	/// </summary>
	SortedDictionary<string, GameObject> loopObjectsList = new SortedDictionary<string, GameObject>();

	bool isSoundMuted = false;
	
	/// <summary>
	/// Seconds left before delayedLoopClip starts; Update counts it down only while canStop is
	/// true.
	/// </summary>
	float delayedLoopPlay;
	float delayedPlay;
	AudioClip delayedLoopClip;
	AudioClip delayedClip;
	bool canStop;

	void Awake()
	{
		Instance = this;
		GetAllSounds();
	}
	void Start()
	{
		
	}
	void Update()
	{
		if (delayedLoopPlay > 0 && canStop)
		{
			delayedLoopPlay -= Time.deltaTime;
			// The delay argument defaults to 0 here, so the clip goes to loopSoundSource and is
			// skipped if that source is already playing.
			if (delayedLoopPlay <= 0)
			{
				delayedLoopPlay = 0;
				PlayLoopSound(delayedLoopClip);
			}
		}
	}

	void GetAllSounds()
	{
		Object[] sndObj = Resources.LoadAll("Sounds");
		
		if (sndObj.Length > 0)
		{
			foreach (Object snd in sndObj)
			{
				// Each asset is cast to AudioClip, and Dictionary.Add throws if two assets share a
				// name.
				AudioClip clip = (AudioClip)snd;
				
				sounds.Add(clip.name, clip);
			}
		}
		else
		{
			Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
		}
	}

	public void PlaySound(string clipName)
	{
		if (sounds.ContainsKey(clipName))
		{
			oneShotSoundsSource.PlayOneShot(sounds[clipName]);
		}
		else
		{
			Debug.LogWarning("Can't find audioclip with name : " + clipName );
		}
	}
		
	/// <summary>
	/// Unlike the string overload, this one does nothing while oneShotSoundsSource is playing, and
	/// it plays the loaded clip with the same name rather than the argument.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{	
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				if (!oneShotSoundsSource.isPlaying)
				{
					oneShotSoundsSource.PlayOneShot(sounds[clip.name]);
				}
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name );
			}
		}
		else
		{
			Debug.LogWarning("Audioclip not attached to script");
		}
	}
		
	public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
	{	
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				
				// A nonzero delay only stores the clip, ignoring postfix; for example, a delay of
				// 2.5 makes Update start it on loopSoundSource about 2.5 seconds later.
				if (delay == 0)
				{
					if (postfix == string.Empty)
					{
						if (!loopSoundSource.isPlaying)
						{
							loopSoundSource.clip = sounds[clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play();
						}
					}
					else
					{
						CreateLoopObject(clip, postfix);
					}
				}
				else
				{
					delayedLoopPlay = delay;
					delayedLoopClip = clip;
					canStop = true;
				}
				
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name );
			}
		}
		else
		{
			Debug.LogWarning("Audioclip not attached to script");
		}
	}
	
	void CreateLoopObject(AudioClip clip, string postfix)
	{	
		GameObject obj = new GameObject();
		obj.transform.parent = transform;
		obj.AddComponent<AudioSource>();
		obj.name = "LoopSoundObject_" + postfix;
		obj.GetComponent<AudioSource>().clip = sounds[clip.name];
		obj.GetComponent<AudioSource>().loop = true;
		obj.GetComponent<AudioSource>().Play();
		
		loopObjectsList.Add(postfix, obj);
	}

	public void StopLoopSound(string postfix = "")
	{
		if (postfix == string.Empty)
		{
			loopSoundSource.Stop();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			// Clearing the pending delay keeps a stop issued during the countdown from being
			// undone when Update later starts the loop.
			StopDelayedSound();
		}
		else
		{
			if (loopObjectsList.ContainsKey(postfix))
			{
				Destroy(loopObjectsList[postfix].gameObject);
				loopObjectsList.Remove(postfix);
			}
		}
	}

	void StopDelayedSound()
	{
		if (canStop)
		{
			canStop = false;
			delayedLoopPlay = 0;
			delayedLoopClip = null;
		}
	}
	
	public void MuteSounds(bool flag)
	{
		foreach(AudioSource source in sources)
		{
			source.mute = flag;
		}
	}


	public void SetLoopPitch(float value)
	{
		loopSoundSource.pitch = value;
	}

	public void SetLoopVolume(float value)
	{
		// Volume applies to the main loop and to every child loop object, whereas pitch applies
		// only to the main loop.
		loopSoundSource.volume = value;

		if (loopObjectsList.Count > 0)
		{
			foreach (GameObject item in loopObjectsList.Values)
			{
				item.GetComponent<AudioSource>().volume = value;
			}
		}

	}

}//END
