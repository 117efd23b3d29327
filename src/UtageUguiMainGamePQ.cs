using Utage;
using UnityEngine;

/// <summary>
/// テンプレートのインスタンス
/// </summary>
[AddComponentMenu("Utage/TemplateUI/MainGame")]
public class UtageUguiMainGamePQ : UguiView
{
	[SerializeField]
	AdvEngine engine;

	//物語の後に開く画面（章では結果画面、エンディングでは動画画面）
	public GameObject result;

	/// <summary>
	/// エンジンの取得
	/// </summary>
	public AdvEngine Engine { get { return engine = engine ?? FindObjectOfType<AdvEngine>(); } }

	//最初から（ラベルを指定したときはそこから）開始
	public void OpenStartGame(string label = "")
	{
		Open();
		Engine.StartGame(label);
	}

	//クイックセーブ
	public void OnTapQSave()
	{
		Engine.QuickSave();
	}

	//クイックロード：セーブがあればそこから再開
	public void OnTapQLoad()
	{
		Engine.QuickLoad();
	}

	public void OnTapDeleteSavedData()
	{
		Engine.DeleteQuickSave();
	}

	void Update()
	{
		// The story has ended: this view closes and the one that follows the story opens.
		if (Engine.IsEndScenario)
		{
			Close();
			result.SetActive(true);
		}
	}
}
