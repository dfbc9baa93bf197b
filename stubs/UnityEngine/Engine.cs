// Stand-in for the Unity engine (UnityEngine): time, screen, input, application, cameras,
// sound sources (state only, no sound device), trail renderers, saved preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, whereas Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout;
	}

	public sealed class iPhoneKeyboard
	{
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
	}

	public sealed class iPhoneSettings
	{
		public static bool screenCanDarken;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public enum KeyCode { Escape }

	public struct Touch
	{
		internal Touch(TouchPhase phase, Vector2 position) : this() { this.phase = phase; this.position = position; }

		public TouchPhase phase { get; private set; }
		public Vector2 position { get; private set; }
	}

	// The host sets the touches and keys of the next frame; they last that frame.
	public sealed class Input
	{
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static void SetTouch(TouchPhase phase, Vector2 position) { current = new Touch[] { new Touch(phase, position) }; }
		public static void SetKey(KeyCode key) { keys.Add(key); }

		internal static void Clear()
		{
			current = new Touch[0];
			keys.Clear();
		}

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Vector3 mousePosition { get { return current.Length > 0 ? current[0].position : Vector3.zero; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public enum RuntimePlatform { Android }

	public sealed class Application
	{
		/// <summary>
		/// Always Android in this stub, whatever machine the program runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name) { Host.LoadAtEndOfFrame(name); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Host.HasQuit = true;
		}
	}

	// Orthographic, one world unit a pixel: the screen is centred on the camera's position.
	public sealed class Camera : Component
	{
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (GameObject o in Host.objects)
				{
					Camera c = o.GetComponent<Camera>();
					if (o.active && c != null) cameras.Add(c);
				}
				return cameras.ToArray();
			}
		}

		/// <summary>
		/// Here the camera maps one unit to one pixel and ignores projection settings, unlike
		/// Unity's camera; with the camera at (0, 0, -500), the screen point (480, 320, 0) gives
		/// world (0, 0, -500).
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(position.x - Screen.width / 2f + eye.x, position.y - Screen.height / 2f + eye.y, position.z + eye.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(position.x - eye.x + Screen.width / 2f, position.y - eye.y + Screen.height / 2f, position.z - eye.z);
		}
	}

	public sealed class AudioSource : Component
	{
		public float pitch = 1f;

		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets a flag: isPlaying stays true until Stop is called, whereas in Unity it turns
		/// false once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class TrailRenderer : Component
	{
		public bool enabled;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Saved values, kept in a plain file: the path is the environment variable ZOMBIE_JUICE_PREFS,
	// else zombiejuice.prefs in the working folder.
	public sealed class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string Path
		{
			get { return Environment.GetEnvironmentVariable("ZOMBIE_JUICE_PREFS") ?? "zombiejuice.prefs"; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(Path))
					{
						foreach (string line in File.ReadAllLines(Path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			// If the stored text is not a number, int.Parse throws a FormatException here, whereas
			// Unity would return the default value.
			return Values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(Path, lines);
		}
	}
}
