/*
 * Shows the default button only when the starter loads scenario data locally, and the download
 * button only when it loads it from a server.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/ADV/Examples/ChapterTitle")]
public class SampleChapterTitle : MonoBehaviour
{
	public AdvEngineStarter starter;

	public GameObject defaultButton;
	public GameObject downloadButton;

	// Use this for initialization
	void Start()
	{
		defaultButton.SetActive(starter.ScenarioDataLoadType == AdvEngineStarter.LoadType.Local);
		downloadButton.SetActive(starter.ScenarioDataLoadType == AdvEngineStarter.LoadType.Server);
	}
}
