/*
 * Test component that calls the title's start handler once the time since it was enabled exceeds
 * timeLimit seconds.
 */
using UnityEngine;

/// <summary>
/// 時間になったら勝手にゲーム開始するテスト用コンポーネント
/// </summary>
[AddComponentMenu("Utage/ADV/Examples/AutoStartGame")]
public class AutoStartGame : MonoBehaviour
{
	public UtageUguiTitlePQ title;
	public float timeLimit;
	float time;
	void OnEnable()
	{
		time = 0;
	}
	void Update()
	{
		if (time > timeLimit)
		{
			title.OnTapStart();
		}
		time += Time.deltaTime;
	}
}
