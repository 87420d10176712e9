// Stand-in for the rest of the Unity engine API that the game calls: time, input, application,
// screen, device, log, math types, inspector attributes, PlayerPrefs (kept in a file), Resources
// (text files), sound (no device: a clip's name is printed) and animation clips with events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		// The game's target, so its Android paths run on the stand-ins.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// This stub only raises the flag the host reads after a frame, unlike Unity, whose player
		/// exits here.
		/// </summary>
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// This stub gives fixed values, unlike Unity, which reports the actual screen's width and
		/// dpi.
		/// </summary>
		public static int width { get { return 1080; } }
		public static float dpi { get { return 480f; } }
	}

	public static class SystemInfo
	{
		// Stable on a machine: a hash of its id, or of its name where it has none.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the text, unlike Unity's attribute, which keeps it in its header field.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute
	{
		/// <summary>
		/// This stub drops the height, unlike Unity's attribute, which keeps it in its height
		/// field.
		/// </summary>
		public SpaceAttribute(float height)
		{
		}
	}

	/// <summary>
	/// Kept in a JSON file, written at each change; the path comes from PLAYERPREFS_PATH, else
	/// ~/.sudoku/playerprefs.json.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			/// <summary>
			/// In this stub, one key can hold a string and an int at once, in two separate
			/// dictionaries; in Unity, setting a key replaces its value whatever its type.
			/// </summary>
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
		}

		static Store s_Store;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sudoku", "playerprefs.json");
				return path;
			}
		}

		static Store Data
		{
			get
			{
				if (s_Store == null)
					s_Store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return s_Store;
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		public static string GetString(string key, string defaultValue)
		{
			return Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data.strings[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Data.ints[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			Data.strings.Remove(key);
			Data.ints.Remove(key);
			Save();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; }
	}

	/// <summary>
	/// Loads the text files that ship in a Resources folder beside the program; there are no
	/// prefabs, so anything else is null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			foreach (string found in Directory.GetFiles(dir, file + ".*"))
				return new TextAsset(File.ReadAllText(found)) { name = file };
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public class AudioClip : Object
	{
	}

	// No sound device: playing prints the clip's name.
	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("[sound] " + clip.name);
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
	}

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode = WrapMode.Once;
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
			m_Events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	/// <summary>
	/// Plays clips in time (no art): each event's method is sent to the object when its time comes.
	/// The default clip plays when the object is enabled.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		AnimationClip m_Playing;
		float m_Time;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool isPlaying { get { return m_Playing != null; } }
		public AnimationClip playingClip { get { return m_Playing; } }

		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			m_Clips[newName] = newClip;
			if (clip == null)
				clip = newClip;
		}

		public bool Play(string animation)
		{
			if (!m_Clips.TryGetValue(animation, out m_Playing))
				return false;
			m_Time = 0f;
			return true;
		}

		void OnEnable()
		{
			if (playAutomatically && clip != null)
				Play(clip.name);
		}

		void OnDisable()
		{
			m_Playing = null;
		}

		void Update()
		{
			AnimationClip playing = m_Playing;
			if (playing == null)
				return;
			float from = m_Time;
			m_Time += Time.deltaTime;
			while (true)
			{
				foreach (AnimationEvent evt in playing.m_Events.ToArray())
				{
					if (evt.time > from && evt.time <= m_Time)
					{
						gameObject.SendMessage(evt.functionName);
						if (m_Playing != playing)
							return;
					}
				}
				if (m_Time < playing.length)
					return;
				if (playing.wrapMode != WrapMode.Loop)
				{
					m_Playing = null;
					return;
				}
				m_Time -= playing.length;
				from = -1f;
			}
		}
	}
}
