// Stand-in for the rest of UnityEngine the game touches: Time, Input, Debug, Application, Screen,
// PlayerPrefs, Random, Camera, audio, textures and materials, JsonUtility. Input is what the host
// sets; PlayerPrefs live in the folder that GAME_DATA_DIR names; audio is remembered, not heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch touch;
		static bool touching;
		static KeyCode pressed, pending;

		public static int touchCount { get { return touching ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the one host touch is returned. Unity throws for an index at or
		/// beyond touchCount.
		/// </summary>
		public static Touch GetTouch(int index) { return touch; }
		public static bool GetKeyDown(KeyCode key) { return key == pressed; }
		/// <summary>
		/// This returns true in the same frame as GetKeyDown. In Unity the release is reported in
		/// the frame the key is let go, which comes after the frame it went down.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return key == pressed; }

		/// <summary>The host's finger: touch 0 at a screen position.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase) { touch = new Touch { position = position, phase = phase }; touching = true; }
		public static void ClearTouch() { touching = false; pressed = pending = KeyCode.None; }
		/// <summary>The key goes down and up during the next frame.</summary>
		public static void PressKey(KeyCode key) { pending = key; }
		internal static void EndFrame() { pressed = pending; pending = KeyCode.None; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>Set by Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;
		public static readonly List<string> openedURLs = new List<string>();

		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "data" : dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values)
				lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value ?? ""));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity's Camera.main looks for an enabled camera tagged MainCamera. This stub returns the
		/// first Camera component on any active object, whatever its tag.
		/// </summary>
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
		/// <summary>
		/// The point is returned unchanged, so screen and world coordinates are the same here.
		/// Unity projects the point through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying;
		/// <summary>The clip and volume of the last Play; nothing is heard.</summary>
		public AudioClip playedClip;
		public float playedVolume;

		/// <summary>
		/// isPlaying stays true until Stop is called, whereas in Unity it goes false by itself once
		/// a clip that does not loop has finished.
		/// </summary>
		public void Play() { isPlaying = true; playedClip = clip; playedVolume = volume; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Shader : Object
	{
		/// <summary>
		/// This stub always returns a new Shader with the given name, while Unity's Shader.Find
		/// returns null for a name it does not know.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
	}

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T>(string json) { return System.Text.Json.JsonSerializer.Deserialize<T>(json, options); }
		public static string ToJson(object obj) { return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}
}

// src names the namespace UnityEngine.UI in usings and uses nothing from it.
namespace UnityEngine.UI { internal static class Namespace { } }
