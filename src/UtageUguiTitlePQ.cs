/*
 * Title menu whose buttons each close the title and open another view, passing this view to the
 * load, config and gallery views.
 */
using Utage;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// テンプレートのインスタンス
/// </summary>
[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiTitlePQ : UguiView
{
	//メインゲーム
	public UtageUguiMainGamePQ mainGame;
	//コンフィグ
	public UtageUguiConfig config;
	//セーブロード
	public UtageUguiSaveLoad load;
	//gallery
	public UtageUguiGallery gallery;

	//スタートボタン
	public void OnTapStart()
	{
		// The boot and auto-start components also call this to enter the game.
		Close();
		mainGame.OpenStartGame();
	}

	//章を指定して開始：その章のシナリオを読み込んでから、ラベルの位置から始める
	public void OnTapStartCapter(string url, string label)
	{
		Close();
		mainGame.Engine.LoadChapter(url);
		mainGame.OpenStartGame(label);
	}

	//ロードボタン
	public void OnTapLoad()
	{
		Close();
		load.OpenLoad(this );
	}

	//コンフィグボタン
	public void OnTapConfig()
	{
		Close();
		config.Open(this);
	}
	
	//ギャラリーボタン
	public void OnTapGallery()
	{
		Close();
		gallery.Open(this);
	}


}
