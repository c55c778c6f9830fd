/*
 * Loads a fixed set of voice clips once in Awake, keyed by short strings, and offers parameterless
 * public methods that load the "Gameplay" scene, hide the timer or play a clip. The clip for the
 * title is picked from the current activity's type. Activity data and the followup check come from
 * the GameData and SetGameObjects components on the object named "GameState", so that object must
 * exist when Awake runs. NextActivityIfNoFollowupText and DeactiveTimerIfNoFollowupText act only
 * when the current activity has no followup text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DataImport;
using System.Collections.Generic;

public class AnimationFunctions : MonoBehaviour {

	private GameData _gameData;
	private SetGameObjects _gameObjectsSetter;
	private AudioSource _audioSource;
	private Dictionary<string, AudioClip> _audioClips;
	
	public void Awake()
	{
		_gameData = GameObject.Find("GameState").GetComponent<GameData>();
		_gameObjectsSetter = GameObject.Find("GameState").GetComponent<SetGameObjects>();
		_audioSource = GetComponent<AudioSource>();
		_audioClips = new Dictionary<string, AudioClip>();
		// These keys must match the strings used in PlayChant and PlayTitleVoiceover;
		// Dictionary.Add throws if a key is added twice.
		_audioClips.Add ("Chant", Resources.Load<AudioClip> ("Audio/Chant2"));
		_audioClips.Add ("FeatsOfStrength", Resources.Load<AudioClip> ("Audio/FeatsOfStrength"));
		_audioClips.Add ("Break", Resources.Load<AudioClip> ("Audio/Break"));
		_audioClips.Add ("BasicMath", Resources.Load<AudioClip> ("Audio/BasicMath"));
		_audioClips.Add ("AvB", Resources.Load<AudioClip> ("Audio/WhichIsBetter"));
		_audioClips.Add ("Trivia", Resources.Load<AudioClip> ("Audio/Smart"));
	}

	public void NextActivity()
	{
		SceneManager.LoadScene("Gameplay");
	}

	/// <summary>
	/// When followup text exists the scene is left as it is, so the followup can still be shown.
	/// </summary>
	public void NextActivityIfNoFollowupText()
	{
		if (!_gameData.HasFollowupText()) {
			SceneManager.LoadScene("Gameplay");
		}
	}

	public void DeactiveTimerIfNoFollowupText()
	{
		if (!_gameData.HasFollowupText()) {
			_gameObjectsSetter.DeactivateTimer();
		}
	}

	public void PlayChant()
	{
		_audioSource.PlayOneShot (_audioClips["Chant"]);
	}

	public void PlayTitleVoiceover()
	{
		// Stays null for activity types without a case below, and then nothing plays.
		string clip = null;

		switch(_gameData.CurrentActivity.activityType) 
		{
		case ActivityType.FeatsOfStrength :
			clip = "FeatsOfStrength";
			break;
		case ActivityType.Break :
			clip = "Break";
			break;
		case ActivityType.BasicMath :
			clip = "BasicMath";
			break;
		case ActivityType.AvB :
			clip = "AvB";
			break;
		// Trivia maps to the key "Trivia", which holds the clip loaded from Audio/Smart.
		case ActivityType.Trivia :
			clip = "Trivia";
			break;
		}
		
		if(clip != null)
		{
			_audioSource.PlayOneShot (_audioClips[clip]);
		}
	}
}
