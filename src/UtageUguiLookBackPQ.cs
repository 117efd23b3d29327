/*
 * Look-back view that, on start, fills its feedback text with ConfirmQuesList's feedback for the
 * story's waNo.
 */
using Utage;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// テンプレートのインスタンス
/// </summary>

public class UtageUguiLookBackPQ : UguiView
{
	public UtageUguiEndingPQ ending;
	public Text feedbackText;
	public ConfirmQuesList confirmText;
	public StoryMgr storyMgr;

	void Start()
	{
		confirmText = new ConfirmQuesList();
		feedbackText.text = confirmText.GetFeedBack(storyMgr.waNo);

	}
	void Update()
	{

	}
}
