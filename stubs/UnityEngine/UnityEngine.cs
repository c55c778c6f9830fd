// Stand-in for the Unity engine, which can't be had here; not a rebuild of it. It holds only the members that the
// game's scripts (Assets/Scripts) and the example host (Host) call, and keeps Unity's order of calls:
// a scene load builds the scene, calls Awake on all its behaviours, sends OnLevelWasLoaded, then Start;
// each frame calls Start where it is due, Update, then resumes coroutines. No renderer, physics, animation or
// editor: the host prints the screen, and AudioSource prints each clip's name in place of the speakers.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes at once and only works on GameObjects. Unity defers destruction to the end of
		/// the frame and also destroys components.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.Objects.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.Persistent.Add((GameObject)target);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T GetComponent<T>()
		{
			return Components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Awake waits for the next scene load here, whereas Unity calls Awake during AddComponent
		/// on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			Components.Add(component);
			return component;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool Started;
		private readonly List<(IEnumerator Routine, float Until)> _coroutines = new List<(IEnumerator, float)>();

		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) {
				_coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.Seconds ?? 0)));
			}
		}

		internal void ResumeCoroutines()
		{
			foreach (var coroutine in _coroutines.Where(c => c.Until <= Time.time).ToList()) {
				_coroutines.Remove(coroutine);
				StartCoroutine(coroutine.Routine);
			}
		}

		// Unity's messages reach private methods too.
		internal void Send(string message, params object[] args)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color white => new Color(1f, 1f, 1f);

		public override string ToString()
		{
			return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float width, height;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("♪ " + clip.name + " (playing on)");
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("♪ " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public static class Resources
	{
		// Reads Resources/<path>.json, .png or .wav beside the program; null where there is no such file, as in Unity.
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".json")) {
				asset = new TextAsset { text = File.ReadAllText(file + ".json") };
			}
			else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) {
				var png = File.ReadAllBytes(file + ".png");
				var rect = new Rect { width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
				asset = new Sprite { rect = rect };
			}
			else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav")) {
				asset = new AudioClip();
			}
			if (asset != null) {
				asset.name = Path.GetFileName(path);
			}
			return (T)asset;
		}
	}

	public static class Input
	{
		public static bool anyKeyDown { get; internal set; }
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get; internal set; }
	}

	// The stand-in's own loop, which the host drives; Unity has no such class.
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> Persistent = new HashSet<GameObject>();
		private static (string Name, Action Build)[] _scenes;
		internal static string Pending;

		public static string SceneName { get; private set; }

		// Takes the scenes in build order and loads the first.
		public static void Start(params (string Name, Action Build)[] scenes)
		{
			_scenes = scenes;
			Objects.Clear();
			Persistent.Clear();
			Time.timeScale = 1f;
			Load(scenes[0].Name);
		}

		public static void Frame(float deltaTime, bool anyKeyDown)
		{
			Input.anyKeyDown = anyKeyDown;
			Time.time += deltaTime * Time.timeScale;
			StartAll();
			foreach (var behaviour in Behaviours()) {
				behaviour.Send("Update");
			}
			foreach (var behaviour in Behaviours()) {
				behaviour.ResumeCoroutines();
			}
			Input.anyKeyDown = false;
			if (Pending != null) {
				Load(Pending);
			}
		}

		private static void Load(string name)
		{
			Pending = null;
			var index = Array.FindIndex(_scenes, s => s.Name == name);
			Objects.RemoveAll(o => !Persistent.Contains(o));
			Persistent.IntersectWith(Objects);
			var kept = Behaviours();
			SceneName = name;
			_scenes[index].Build();
			foreach (var behaviour in Behaviours().Except(kept)) {
				behaviour.Send("Awake");
			}
			foreach (var behaviour in Behaviours()) {
				behaviour.Send("OnLevelWasLoaded", index);
			}
			StartAll();
		}

		private static void StartAll()
		{
			foreach (var behaviour in Behaviours().Where(b => !b.Started)) {
				behaviour.Started = true;
				behaviour.Send("Start");
			}
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects.Where(o => o.activeSelf).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.Pending = sceneName;
		}
	}
}
