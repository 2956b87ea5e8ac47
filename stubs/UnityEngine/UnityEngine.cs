// Stand-in for the Unity engine: only the members that src/ and example/ call. It draws nothing and plays
// nothing; the screen and the speaker are one line of output each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		// As in the engine, an object tests false once it is null or destroyed.
		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		/// <summary>
		/// Destruction takes effect at once in this stub, whereas Unity delays it until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				gameObject.components.ForEach(Destroy);
			}
			if (obj is AudioSource source)
			{
				source.Stop();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Transform parent;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (activeSelf != value)
			{
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			}
			activeSelf = value;
		}

		// Calls the named method, private ones too, on every component that has it.
		public void SendMessage(string methodName)
		{
			// A message that no component has is dropped silently here, while Unity's SendMessage
			// by default logs an error when nothing receives it.
			foreach (Component component in components.ToArray())
			{
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float endTime;
		bool muteValue;
		float pitchValue = 1;
		float volumeValue = 1;

		public bool mute { get { return muteValue; } set { muteValue = value; Say(value ? "muted" : "unmuted"); } }
		public float pitch { get { return pitchValue; } set { pitchValue = value; Say("pitch " + value); } }
		public float volume { get { return volumeValue; } set { volumeValue = value; Say("volume " + value); } }

		// A source that does not loop plays until its clip's length has passed.
		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }

		public void Play()
		{
			Begin(clip, loop ? ", looping" : "");
		}

		public void PlayOneShot(AudioClip shot)
		{
			Begin(shot, " once");
		}

		public void Stop()
		{
			playing = false;
			Say("stops" + (clip ? " " + clip.name : ""));
		}

		void Begin(AudioClip played, string how)
		{
			playing = true;
			endTime = Time.time + played.length;
			Say("plays " + played.name + how);
		}

		void Say(string what)
		{
			Console.WriteLine(gameObject.name + " " + what);
		}
	}

	public static class Resources
	{
		// An AudioClip for each WAV file under Resources/path beside the program.
		public static Object[] LoadAll(string path)
		{
			// This stub reads WAV files at run time from a Resources folder beside the program,
			// while Unity loads assets built from the project's Resources folders.
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder))
			{
				return new Object[0];
			}
			return Directory.GetFiles(folder, "*.wav", SearchOption.AllDirectories).OrderBy(file => file).Select(ReadWav).ToArray();
		}

		// The length is the data chunk's size over the byte rate of the fmt chunk.
		static Object ReadWav(string file)
		{
			using BinaryReader reader = new BinaryReader(File.OpenRead(file));
			reader.BaseStream.Position = 12;
			int byteRate = 0;
			while (true)
			{
				string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
				int size = reader.ReadInt32();
				if (chunk == "data")
				{
					return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)size / byteRate };
				}
				long next = reader.BaseStream.Position + size + (size & 1);
				if (chunk == "fmt ")
				{
					reader.ReadInt32();
					byteRate = reader.ReadInt32();
				}
				reader.BaseStream.Position = next;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("Opening " + url);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here, while Unity's AddComponent adds the required component
		/// automatically.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}
}
