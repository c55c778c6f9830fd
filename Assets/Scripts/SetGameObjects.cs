/*
 * Sets up the activity screen at Start from GameData's current activity, choosing a border sprite,
 * background color, title sprite, question layout and followup text by ActivityType. Border and
 * title sprites are loaded from Resources once into static dictionaries and reused after scene
 * reloads. GameData must be on the same object; its Awake sets CurrentActivity before Start here
 * reads it. DeactivateTimer is public so other scripts, such as AnimationFunctions, can hide the
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;
using DataImport;
using System.Collections.Generic;

public class SetGameObjects : MonoBehaviour
{
	/// <summary>
	/// Each constant is both a resource file name and a dictionary key; for example, Angles loads
	/// "Borders/anglesTexture".
	/// </summary>
	private const string Angles = "anglesTexture";
	private const string Circle = "circleTexture";
	private const string Liquidish = "liquidishTexture";
	private const string Polygon = "polygonTexture";
	private const string Rectangle = "rectTexture";

	/// <summary>
	/// Title keys follow the same pattern under the "Titles/" folder; for example, Smart loads
	/// "Titles/smart".
	/// </summary>
	private const string BasicMath = "basicMath";
	private const string Break = "break";
	private const string FeatsOfStrength = "featsOfStrength";
	private const string Smart = "smart";
	private const string WhichIsBetter = "whichIsBetter";

	public GameObject Background;
	public GameObject Border;
	public GameObject Title;
	public GameObject Question;
	public GameObject LeftQuestion;
	public GameObject RightQuestion;
	public GameObject Followup;
	public GameObject Timer;
	public GameObject Arrows;

	/// <summary>
	/// Color channels run from 0 to 1; for example, Blue is about (0, 98, 223) in 0–255 terms.
	/// </summary>
	private readonly Color Green = new Color(0.0f, 0.93f, 0.0f);
	private readonly Color Red = new Color(1.0f, 0.0f, 0.0f); 
	private readonly Color Blue = new Color(0.0f, 0.3843f, 0.8745f);
	private readonly Color Yellow = new Color(1.0f, 1.0f, 0.0f);

	private GameData _gameData;
	/// <summary>
	/// Static, so the dictionaries are shared by all instances and kept across scene loads; the
	/// null checks in Awake fill them only on the first Awake.
	/// </summary>
	private static Dictionary<string, Sprite> _borders;
	private static Dictionary<string, Sprite> _titles;


	private void Awake()
	{
		_gameData = GetComponent<GameData>();

		if (_borders == null) {
			_borders = new Dictionary<string, Sprite>();
			LoadBorders();
		}

		if (_titles == null) {
			_titles = new Dictionary<string, Sprite>();
			LoadTitles();
		}
	}

	private void LoadBorders()
	{
		string borderPath = "Borders/";

		_borders[Angles] = Resources.Load<Sprite>(borderPath + Angles);
		_borders[Circle] = Resources.Load<Sprite>(borderPath + Circle);
		_borders[Liquidish] = Resources.Load<Sprite>(borderPath + Liquidish);
		_borders[Polygon] = Resources.Load<Sprite>(borderPath + Polygon);
		_borders[Rectangle] = Resources.Load<Sprite>(borderPath + Rectangle);
	}

	private void LoadTitles()
	{
		string titlePath = "Titles/";
		
		_titles[BasicMath] = Resources.Load<Sprite>(titlePath + BasicMath);
		_titles[Break] = Resources.Load<Sprite>(titlePath + Break);
		_titles[FeatsOfStrength] = Resources.Load<Sprite>(titlePath + FeatsOfStrength);
		_titles[Smart] = Resources.Load<Sprite>(titlePath + Smart);
		_titles[WhichIsBetter] = Resources.Load<Sprite>(titlePath + WhichIsBetter);
	}

	private void Start() 
	{
		Activity activity = _gameData.CurrentActivity;
		SetBorder(activity);
		SetBackgroundColor(activity);
		SetTitleImage(activity);
		SetQuestionText(activity);
		SetFollowupText(activity);
	}

	/// <summary>
	/// Activity types without a case return null, which leaves the border Image without a sprite.
	/// </summary>
	private Sprite GetBorder(ActivityType type) 
	{
		switch(type) 
		{
		case ActivityType.AvB :
			return _borders[Angles];
		case ActivityType.BasicMath:
			return _borders[Polygon];
		case ActivityType.Break:
			return _borders[Liquidish];
		case ActivityType.FeatsOfStrength:
			return _borders[Rectangle];
		case ActivityType.Trivia:
			return _borders[Circle];
		default:
			return null;
		}
	}

	private Sprite GetTitle(ActivityType type)
	{
		switch(type) 
		{
		case ActivityType.AvB :
			return _titles[WhichIsBetter];
		case ActivityType.BasicMath:
			return _titles[BasicMath];
		case ActivityType.Break:
			return _titles[Break];
		case ActivityType.FeatsOfStrength:
			return _titles[FeatsOfStrength];
		case ActivityType.Trivia:
			return _titles[Smart];
		default:
			return null;
		}
	}

	/// <summary>
	/// BasicMath and Trivia share Red; types without a case get white.
	/// </summary>
	private Color GetBackgroundColor(ActivityType type)
	{
		switch(type) {
		case ActivityType.AvB :
			return Green;
		case ActivityType.BasicMath:
			return Red;
		case ActivityType.Break:
			return Blue;
		case ActivityType.FeatsOfStrength:
			return Yellow;
		case ActivityType.Trivia:
			return Red;
		default:
			return Color.white;
		}
	}

	private void SetBorder(Activity activity)
	{
		var image = Border.GetComponent<Image>();
		image.sprite = GetBorder(activity.activityType);
	}

	private void SetBackgroundColor(Activity activity)
	{
		Background.GetComponent<Image>().color = GetBackgroundColor(activity.activityType);
	}

	private void SetTitleImage(Activity activity)
	{
		var image = Title.GetComponent<Image>();
		var sprite = GetTitle(activity.activityType);
		image.sprite = sprite;

		// Sizing the title to its sprite's pixel rect lets titles of different dimensions display
		// without stretching; for example, a 512×128 sprite gives a sizeDelta of (512, 128).
		var transform = Title.GetComponent<RectTransform>();
		transform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
	}

	private void SetQuestionText(Activity activity) 
	{
		// All three question objects are hidden first, so only the layout chosen below stays
		// visible.
		Question.SetActive(false);
		LeftQuestion.SetActive(false);
		RightQuestion.SetActive(false);


		// AvB shows two texts side by side, with text on the left and text2 on the right, plus the
		// arrows.
		if (activity.activityType == ActivityType.AvB) {
			LeftQuestion.SetActive(true);
			RightQuestion.SetActive(true);
			Arrows.SetActive(true);
			
			var leftText = LeftQuestion.GetComponent<Text>();
			leftText.text = activity.text;
			
			var rightText = RightQuestion.GetComponent<Text>();
			rightText.text = activity.text2;
		}
		else {
			// Every other type shows only activity.text in the single Question object.
			Question.SetActive(true);
			var text = Question.GetComponent<Text>();
			text.text = activity.text;
		}
	}

	private void SetFollowupText(Activity activity)
	{
		// With no followup text, the Followup object's text is left unchanged.
		if (_gameData.HasFollowupText()) {
			var text = Followup.GetComponent<Text>();
			text.text = activity.followup;
		}
	}

	public void DeactivateTimer()
	{
		Timer.SetActive(false);
	}
}
