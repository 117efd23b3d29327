/*
 * Ending view that picks an ending from the story score. For the happy ending it asks three yes/no
 * questions, checked against ConfirmQuesList for storyMgr.waNo. It counts the correct answers,
 * keeps the best count per waNo in PlayerPrefs, then opens the look-back view. Other endings open
 * that view straight away, and a one-second loading overlay runs alongside.
 */
using Utage;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// テンプレートのインスタンス
/// </summary>

public class UtageUguiEndingPQ : UguiView
{
	public UtageUguiLookBackPQ lookback;
	public GameObject confirmQuestion;
	public StoryMgr storyMgr;
	public GameObject loadingGroup;

	public AudioClip badAnswer;
	public AudioClip goodAnswer;

	public enum endingTypes
	{
		Happy,
		HH,
		Bad
	}

	AudioSource audioSource;
	int quesNo;

	public endingTypes endType;
	public Text quesText;

	public ConfirmQuesList confirmText;
	int goodAns;
	/// <summary>
	/// Blocks answer taps until the buttons are shown at full colour again.
	/// </summary>
	bool ansButtonActive = true;
	void Start()
	{
		audioSource = GetComponent<AudioSource>();
		quesNo = 1;
		goodAns = 0;
		confirmText = new ConfirmQuesList();

		loadingGroup.SetActive( true );
		StartCoroutine( showLoading() );

		// Example: a score of 200 fails the 270 test but passes 140, giving HH.
		if (storyMgr.score >= 270)
		{
			endType = endingTypes.Happy;
		}else
		if (storyMgr.score >= 140)
		{
			endType = endingTypes.HH;
		}else
		{
			endType = endingTypes.Bad;
		}

		onTapEnding();
	}
	IEnumerator showLoading()
	{
		yield return new WaitForSeconds( 1f );
		loadingGroup.SetActive( false);
	}
	void Update()
	{

	}
	public void onTapEnding()
	{
		switch (endType)
		{
			case endingTypes.Happy:
				confirmQuestion.SetActive(true);
				showQues(quesNo);
			break;
			// Normal and bad endings skip the questions.
			case endingTypes.Bad:
				lookback.Open();
			break;
			case endingTypes.HH:
				lookback.Open();
			break;
		}
	}


	IEnumerator ansButtonReactivate()
	{
		// The buttons stay half transparent for one second after an answer, then are restored and
		// accept taps for the next question.
		Button buttonYes = GameObject.Find("Ending/ConfirmQuestion/Ans1").GetComponent<Button>();
		Button buttonNo = GameObject.Find("Ending/ConfirmQuestion/Ans2").GetComponent<Button>();
		ColorBlock colors = buttonYes.colors;
		colors.normalColor = new Color(1, 1, 1, 0.5f);
		colors.highlightedColor = new Color(1, 1, 1, 0.5f);
		colors.pressedColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		colors.disabledColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		buttonYes.colors = colors;
		buttonNo.colors = colors;

		yield return new WaitForSeconds( 1.0f );
		colors.normalColor = new Color(1, 1, 1, 1);
		colors.highlightedColor = new Color(1, 1, 1, 1);
		colors.pressedColor = new Color(0.8f, 0.8f, 0.8f, 1);
		colors.disabledColor = new Color(0.8f, 0.8f, 0.8f, 1);
		buttonYes.colors = colors;
		buttonNo.colors = colors;

		ansButtonActive = true;
	}
	public void onTapAns( bool ans )
	{
		Debug.Log( "onTapAns = "+ans+"  "+quesNo);
		if (! ansButtonActive) return;

		ansButtonActive = false;
		// A correct answer raises goodAns and plays goodAnswer; a wrong one plays badAnswer.
		if (confirmText.GetAns(storyMgr.waNo, quesNo) == ans)
		{
			goodAns++;
			audioSource.clip = goodAnswer;
			audioSource.Play();
		}else
		{
			audioSource.clip = badAnswer;
			audioSource.Play();

		}
		// After the third question the flag stays false, so further taps are ignored while the
		// look-back view is awaited.
		if (quesNo == 3)
		{
			// Stores the correct-answer count only when it beats the saved best for this waNo.
			int bestScore = PlayerPrefs.GetInt("goodAns" + storyMgr.waNo, 0);
			if (goodAns	> bestScore)
			{
				PlayerPrefs.SetInt("goodAns" + storyMgr.waNo, goodAns);
			}
			StartCoroutine( OpenLookback() );
		}else
		{
			quesNo++;
			showQues(quesNo);
			StartCoroutine( ansButtonReactivate() );
		}

	}
	void showQues(int qNo)
	{
		quesText.text = confirmText.GetQues(storyMgr.waNo, qNo);
	}
	IEnumerator OpenLookback()
	{
		Button buttonYes = GameObject.Find("Ending/ConfirmQuestion/Ans1").GetComponent<Button>();
		Button buttonNo = GameObject.Find("Ending/ConfirmQuestion/Ans2").GetComponent<Button>();
		ColorBlock colors = buttonYes.colors;
		colors.normalColor = new Color(1, 1, 1, 0.5f);
		colors.highlightedColor = new Color(1, 1, 1, 0.5f);
		colors.pressedColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		colors.disabledColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		buttonYes.colors = colors;
		buttonNo.colors = colors;

		// The buttons stay dimmed for two seconds before the look-back view replaces this one.
		yield return new WaitForSeconds( 2.0f );
		lookback.Open();
		Close();
	}
}
