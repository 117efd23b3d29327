/*
 * Boot screen for a scene. On the first run it waits for boot loading and asset downloads while
 * filling a progress bar, then records a per-scene flag and starts the game. When the flag is
 * already set, it hides the download view and starts at once.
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
[AddComponentMenu("Utage/TemplateUI/Title")]
public class UtageUguiBootPQ : UguiView
{
	const string downloadedFlagKey = "downloadedFlag";

	[SerializeField]
	AdvEngine engine;

	public UguiFadeTextureStream fadeTextureStream;

	//タイトル
	public UtageUguiTitlePQ title;


	public int count;

	public Image donwloadBar;

	public Text textDownload;

	public GameObject DonwloadGroup;

	public GameObject LoadingGroup;

	bool isWaitLoading = true;

	public bool isWaitDownLoad = true;
	/// <summary>
	/// エンジンの取得
	/// </summary>
	public AdvEngine Engine { get { return engine = engine ?? FindObjectOfType<AdvEngine>(); } }

	public void Start()
	{
		title.gameObject.SetActive(false);
		StartCoroutine(CoWaitLoading());
	}

	/// <summary>
	/// Plays the optional fade stream, waits for boot loading, then closes this view and opens the
	/// title.
	/// </summary>
	IEnumerator CoUpdate()
	{
		if (fadeTextureStream)
		{
			fadeTextureStream.gameObject.SetActive(true);
			fadeTextureStream.Play();
			while (fadeTextureStream.IsPlaying)
			{
				yield return 0;
			}
		}
		while (Engine.IsWaitBootLoading)
		{
			yield return 0;
		}
		Close();
		title.Open();
	}

	IEnumerator CoWaitLoading()
	{
		isWaitLoading = true;

		// The key joins the flag name with the current scene name, so each scene is tracked on its
		// own.
		if (PlayerPrefs.GetInt(downloadedFlagKey + Application.loadedLevelName) == 1)
		{
			DonwloadGroup.SetActive(false);
			LoadingGroup.SetActive(true);
			title.OnTapStart();
			isWaitDownLoad = false;
		}
		else
		{
			LoadingGroup.SetActive(false);
			DonwloadGroup.SetActive(true);
		}


		if (isWaitDownLoad)
		{
			while (Engine.IsWaitBootLoading)
			{
				yield return 0;
			}

			int maxDownLoadCount = 0;
			while (!AssetFileManager.IsDownloadEnd())
			{
				yield return 0;

				count = AssetFileManager.CountDownloading();
				// The largest pending count seen is taken as the total, because the count only
				// drops as files finish.
				maxDownLoadCount = Mathf.Max(maxDownLoadCount, count);
				if (donwloadBar != null && maxDownLoadCount > 0)
				{
					// Example: with a peak of 10 and 4 still downloading, the bar is 0.6 and the
					// text shows 60.0 %.
					donwloadBar.fillAmount = 1 - 1.0f * count / maxDownLoadCount;
					textDownload.text = string.Format("{0:0.0}", (1 - 1.0f * count / maxDownLoadCount) * 100) + " %  ダウンロード中";
				}
			}

			LoadingGroup.SetActive(true);
			DonwloadGroup.SetActive(false);

			PlayerPrefs.SetInt(downloadedFlagKey + Application.loadedLevelName, 1);
			title.OnTapStart();

		}
		else
		{
			while (Engine.IsWaitBootLoading)
			{
				yield return 0;
			}
		}
		isWaitLoading = false;
	}
}
