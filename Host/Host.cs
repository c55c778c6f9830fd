// Example host: it plays Unity's part for the game's scripts on the engine stand-in (stubs/UnityEngine), no more.
// It builds the scenes in code, reads one command a line (key, wait N, or an AnimationFunctions event, which it
// calls as the Gameplay animation would) and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// 1/64 is exact in binary, so the frame times add up without drift. Waits are rounded to whole
	/// frames: 0.1 s becomes 6 frames, which is 0.09375 s.
	/// </summary>
	public const float FrameSeconds = 1f / 64;

	public static void Main()
	{
		Start();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line.Trim());
			Print();
		}
	}

	public static void Start()
	{
		Engine.Start(("Title", BuildTitle), ("Gameplay", BuildGameplay));
	}

	public static void Run(string command)
	{
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// DeclaredOnly keeps inherited members such as GetComponent from being run as events. The
		// whole command is the name, so "wait 1" never matches.
		var animationEvent = typeof(AnimationFunctions).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		// Only Gameplay builds an Animation object, so at Title every event command falls through
		// to the help line.
		var animated = GameObject.Find("Animation");
		if (command == "key") {
			// A key is a single frame with anyKeyDown true; Engine.Frame clears it afterwards.
			Engine.Frame(FrameSeconds, true);
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			// A wait shorter than half a frame, or a negative one, runs no frames.
			for (var i = 0; i < Math.Round(seconds / FrameSeconds); i++) {
				Engine.Frame(FrameSeconds, false);
			}
		}
		else if (animationEvent != null && animated != null) {
			animationEvent.Invoke(animated.GetComponent<AnimationFunctions>(), null);
			// The frame that follows lets Update, coroutines and any pending scene load run, as
			// they would after a real animation event.
			Engine.Frame(FrameSeconds, false);
		}
		else {
			Console.WriteLine("Commands: key, wait <seconds>, and in Gameplay the animation events PlayChant, PlayTitleVoiceover, DeactiveTimerIfNoFollowupText, NextActivityIfNoFollowupText, NextActivity");
		}
	}

	public static void Print()
	{
		Console.WriteLine("== " + Engine.SceneName + (Time.timeScale == 0 ? " (time stopped)" : ""));
		// Inactive objects are left out and the rest are listed in creation order.
		foreach (var gameObject in Engine.Objects.Where(o => o.activeSelf)) {
			var line = "   " + gameObject.name;
			var text = gameObject.GetComponent<Text>();
			var image = gameObject.GetComponent<Image>();
			var rectTransform = gameObject.GetComponent<RectTransform>();
			var audio = gameObject.GetComponent<AudioSource>();
			if (text != null) {
				line += ": " + text.text;
			}
			if (image != null) {
				line += image.sprite != null ? " sprite " + image.sprite.name : " colour " + image.color;
			}
			if (rectTransform != null) {
				line += $" {rectTransform.sizeDelta.x}x{rectTransform.sizeDelta.y}";
			}
			if (audio != null && audio.isPlaying) {
				// Only Play sets isPlaying, so one-shot sounds never show up here.
				line += " playing " + audio.clip.name;
			}
			Console.WriteLine(line);
		}
	}

	private static void BuildTitle()
	{
		var sceneLoad = new GameObject("TitleScreen").AddComponent<SceneLoad>();
		sceneLoad.NextScene = "Gameplay";
		sceneLoad.DelayInSeconds = 3;
		var music = new GameObject("Music").AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("Audio/Music");
		// The 1 is Gameplay's index in the order Start passes the scenes to Engine.Start.
		music.gameObject.AddComponent<PersistentAudio>().StopAtScene = 1;
		music.Play();
	}

	private static void BuildGameplay()
	{
		var gameState = new GameObject("GameState");
		gameState.AddComponent<GameData>();
		var setter = gameState.AddComponent<SetGameObjects>();
		setter.Background = UiObject<Image>("Background");
		setter.Border = UiObject<Image>("Border");
		setter.Title = UiObject<Image>("Title");
		// The Title needs a RectTransform because its sizeDelta is compared with the sprite's
		// size.
		setter.Title.AddComponent<RectTransform>();
		setter.Question = UiObject<Text>("Question");
		setter.LeftQuestion = UiObject<Text>("LeftQuestion");
		setter.RightQuestion = UiObject<Text>("RightQuestion");
		setter.Followup = UiObject<Text>("Followup");
		setter.Timer = new GameObject("Timer");
		setter.Arrows = new GameObject("Arrows");
		// Arrows and PauseScreen start out inactive, so Find misses them until something activates
		// them.
		setter.Arrows.SetActive(false);
		var pause = gameState.AddComponent<Pause>();
		pause.PauseScreen = new GameObject("PauseScreen");
		pause.PauseScreen.SetActive(false);
		var animated = new GameObject("Animation");
		animated.AddComponent<AudioSource>();
		animated.AddComponent<AnimationFunctions>();
	}

	private static GameObject UiObject<T>(string name) where T : Component, new()
	{
		var gameObject = new GameObject(name);
		gameObject.AddComponent<T>();
		return gameObject;
	}
}
