/*
 * These tests play the game through Host.Run commands, as a player's keys, waits or the Gameplay
 * animation's events would, and then inspect the scene by object name. GameObject.Find sees only
 * active objects, so an object the game has hidden is asserted as null. Each test begins at Title
 * because StartAtTitle calls Host.Start, which empties the object list and the persistent set and
 * sets timeScale back to 1. The two Gameplay tests each step through twelve activities with
 * NextActivity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataImport;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[TestClass]
public class GameTests
{
	// Type -> border, colour, title and voice-over, as JOBS.md gives them.
	private static readonly Dictionary<ActivityType, (string Border, Color Colour, string Title, string Clip)> Looks = new Dictionary<ActivityType, (string, Color, string, string)>
	{
		[ActivityType.AvB] = ("anglesTexture", new Color(0f, 0.93f, 0f), "whichIsBetter", "WhichIsBetter"),
		[ActivityType.BasicMath] = ("polygonTexture", new Color(1f, 0f, 0f), "basicMath", "BasicMath"),
		[ActivityType.Break] = ("liquidishTexture", new Color(0f, 0.3843f, 0.8745f), "break", "Break"),
		[ActivityType.FeatsOfStrength] = ("rectTexture", new Color(1f, 1f, 0f), "featsOfStrength", "FeatsOfStrength"),
		[ActivityType.Trivia] = ("circleTexture", new Color(1f, 0f, 0f), "smart", "Smart"),
	};

	/// <summary>
	/// The second test checks that NextActivity leaves a different GameState object, so Current
	/// looks it up again on every read instead of keeping one.
	/// </summary>
	private static Activity Current => Get<GameData>("GameState").CurrentActivity;

	private static T Get<T>(string name)
	{
		// Find gives null for a name that is absent or inactive, and the GetComponent call then
		// throws, which fails the test.
		return GameObject.Find(name).GetComponent<T>();
	}

	[TestInitialize]
	public void StartAtTitle()
	{
		Host.Start();
	}

	[TestMethod]
	public void Gameplay_ShowsEachActivityAsItsTypeLooks()
	{
		// At Title, one key moves to Gameplay at once.
		Host.Run("key");
		for (var i = 0; i < 12; i++) {
			var activity = Current;
			var looks = Looks[activity.activityType];
			var title = Get<Image>("Title").sprite;
			Assert.AreEqual(looks.Border, Get<Image>("Border").sprite.name);
			Assert.AreEqual(looks.Colour, Get<Image>("Background").color);
			Assert.AreEqual(looks.Title, title.name);
			// Resources.Load takes a sprite's width and height from its PNG header, so the Title's
			// size must match the image file.
			Assert.AreEqual(new Vector2(title.rect.width, title.rect.height), Get<RectTransform>("Title").sizeDelta);
			var isAvB = activity.activityType == ActivityType.AvB;
			// For AvB the single Question is expected hidden, so the ?. gives null; every other
			// type expects LeftQuestion and RightQuestion hidden instead.
			Assert.AreEqual(isAvB ? null : activity.text, GameObject.Find("Question")?.GetComponent<Text>().text);
			Assert.AreEqual(isAvB ? activity.text : null, GameObject.Find("LeftQuestion")?.GetComponent<Text>().text);
			Assert.AreEqual(isAvB ? activity.text2 : null, GameObject.Find("RightQuestion")?.GetComponent<Text>().text);
			Assert.AreEqual(isAvB, GameObject.Find("Arrows") != null);
			// Text.text starts as null, so ?? "" lets an empty followup equal a text that was
			// never set.
			Assert.AreEqual(activity.followup, Get<Text>("Followup").text ?? "");
			Host.Run("NextActivity");
		}
	}

	[TestMethod]
	public void AnimationEvents_PlayTheTypesSoundsAndMoveOnAsTheFollowupAllows()
	{
		// AudioSource writes "♪ name" to the console, so sounds are checked as the last line
		// written.
		var speakers = new StringWriter();
		Console.SetOut(speakers);
		Host.Run("key");
		Host.Run("PlayChant");
		StringAssert.EndsWith(speakers.ToString(), "♪ Chant2" + Environment.NewLine);
		for (var i = 0; i < 12; i++) {
			var gameState = GameObject.Find("GameState");
			// This is read before the events run, because NextActivityIfNoFollowupText may replace
			// the activity.
			var hasFollowup = Current.followup != "";
			Host.Run("PlayTitleVoiceover");
			StringAssert.EndsWith(speakers.ToString(), "♪ " + Looks[Current.activityType].Clip + Environment.NewLine);
			Host.Run("DeactiveTimerIfNoFollowupText");
			Assert.AreEqual(hasFollowup, GameObject.Find("Timer") != null);
			Host.Run("NextActivityIfNoFollowupText");
			// With no followup, the event is expected to have moved on, which leaves a new
			// GameState object.
			Assert.AreEqual(hasFollowup, GameObject.Find("GameState") == gameState);
			gameState = GameObject.Find("GameState");
			Host.Run("NextActivity");
			Assert.AreNotSame(gameState, GameObject.Find("GameState"));
		}
	}

	[TestMethod]
	public void Pause_AKeyStopsTimeAndTheNextLetsItRun()
	{
		Host.Run("key");
		// The first key leaves Title and the second pauses.
		Host.Run("key");
		Assert.IsNotNull(GameObject.Find("PauseScreen"));
		Assert.AreEqual(0f, Time.timeScale);
		Host.Run("key");
		Assert.IsNull(GameObject.Find("PauseScreen"));
		Assert.AreEqual(1f, Time.timeScale);
	}

	[TestMethod]
	public void Title_GoesToGameplayAfterItsDelayOrAtOnceOnAKey()
	{
		// round(2.9 × 64) = 186 frames, which is 2.906 s; the 6 more frames from wait 0.1 bring it
		// to 3.0 s, the DelayInSeconds that Host.BuildTitle sets.
		Host.Run("wait 2.9");
		Assert.AreEqual("Title", Engine.SceneName);
		Host.Run("wait 0.1");
		Assert.AreEqual("Gameplay", Engine.SceneName);
		Host.Start();
		Host.Run("key");
		Assert.AreEqual("Gameplay", Engine.SceneName);
	}

	[TestMethod]
	public void Music_PlaysOnBelowStopAtSceneAndStopsAndGoesAtIt()
	{
		var music = Get<AudioSource>("Music");
		SceneManager.LoadScene("Title");
		Host.Run("wait 0.1");
		// Title is scene 0, below the music's StopAtScene of 1, so the object survives the reload.
		Assert.IsTrue(Engine.Objects.Contains(music.gameObject));
		Assert.IsTrue(music.isPlaying);
		// The key loads Gameplay, which is index 1, so the music should stop and be removed.
		Host.Run("key");
		Assert.IsFalse(music.isPlaying);
		Assert.IsNull(GameObject.Find("Music"));
	}
}
