/*
 * Parses the JSON content once per run and takes the next activity from it each time a GameData
 * instance wakes.
 */
using UnityEngine;
using DataImport;

public class GameData : MonoBehaviour
{
	/// <summary>
	/// Static, so the parsed content survives scene reloads and is loaded only once.
	/// </summary>
	private static ContentFile _content;

	public Activity CurrentActivity;

	private void Awake()
	{
		if (_content == null) {
			LoadContent();
		}

		CurrentActivity = _content.GetNextActivity();
	}

	private void LoadContent()
	{
		var resource = Resources.Load<TextAsset>("Gogopo_Content");
		_content = JsonImport.Import<ContentFile>(resource.text);
	}

	public bool HasFollowupText()
	{
		return !string.IsNullOrEmpty(CurrentActivity.followup);
	}
}
