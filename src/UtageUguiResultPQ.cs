/*
 * Result view that lights up the image for the ending reached by the story score, using the same
 * 270 and 140 thresholds as the ending view. It also keeps the best score per waNo.
 */
using Utage;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// テンプレートのインスタンス
/// </summary>

public class UtageUguiResultPQ : UguiView
{
	public UtageUguiEndingPQ ending;
	public GameObject gotoHomeButton;
	public GameObject lookbackButton;

	public Image HappyEnd;
	public Image NormalEnd;
	public Image BadEnd;

	public StoryMgr storyMgr;
	public enum endingTypes
	{
		Happy,
		HH,
		Bad
	}
	public endingTypes endType;

	int goodAns;

	void Start()
	{
		gotoHomeButton.SetActive(false);
		lookbackButton.SetActive(false);
		// All three images start as half-transparent grey; only the chosen one is set back to
		// white.
		HappyEnd.color = new Color( 0.5f, 0.5f,0.5f,0.5f);
		NormalEnd.color = new Color( 0.5f, 0.5f,0.5f,0.5f);
		BadEnd.color = new Color( 0.5f, 0.5f,0.5f,0.5f);

		// Only the happy ending offers the look-back button; the other endings offer the home
		// button.
		if (storyMgr.score >= 270)
		{
			endType = endingTypes.Happy;
			HappyEnd.color = Color.white;
			lookbackButton.SetActive(true);
		}else
		if (storyMgr.score >= 140)
		{
			endType = endingTypes.HH;
			NormalEnd.color = Color.white;
			gotoHomeButton.SetActive(true);
		}else
		{
			endType = endingTypes.Bad;
			BadEnd.color = Color.white;
			gotoHomeButton.SetActive(true);
		}

		int bestScore = PlayerPrefs.GetInt("score" + storyMgr.waNo, 0);
		if (storyMgr.score	> bestScore)
		{
			PlayerPrefs.SetInt("score" + storyMgr.waNo, storyMgr.score);
		}
	}


	void Update()
	{

	}
}
