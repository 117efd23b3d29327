/*
 * Builds the chapter-select state: Start picks which of the ten chapter entries are available for
 * the version, reads the ten chapter scores from PlayerPrefs, clamps each to 0 to 270 and writes
 * them back. It stores their sum as TotalScoreFinal and opens the ending button only when the sum
 * reaches GameMgr.scoreLevel. ShowWa then shows the available entries of one chapter.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaController : MonoBehaviour {

	/// <summary>
	/// waSize is static, so it holds 10 before these instance arrays are sized, even though it is
	/// declared below them; serialized data can still replace the public arrays.
	/// </summary>
	private int[] scores = new int[waSize];

	public GameObject[] waList = new GameObject[waSize];
	static public int waSize = 10;
	public bool[] activeWa = new bool[waSize];
	public GameObject endWa;
	public Transform ChaptersObj;
    public Sprite EndingClose;
    public Sprite EndingOpen;
	public string version = "1.0";

	// Use this for initialization
	void Start () {
		int totalScore = 0;
		CheckVersion ();
		endWa.GetComponent<Button> ().interactable = false;
		// Index i reads key score(i/2+1)(i%2+1), so index 5 reads score32.
		scores [0] = PlayerPrefs.GetInt ("score11", 0);
		scores [1] = PlayerPrefs.GetInt ("score12", 0);
		scores [2] = PlayerPrefs.GetInt ("score21", 0);
		scores [3] = PlayerPrefs.GetInt ("score22", 0);
		scores [4] = PlayerPrefs.GetInt ("score31", 0);
		scores [5] = PlayerPrefs.GetInt ("score32", 0);
		scores [6] = PlayerPrefs.GetInt ("score41", 0);
		scores [7] = PlayerPrefs.GetInt ("score42", 0);
		scores [8] = PlayerPrefs.GetInt ("score51", 0);
		scores [9] = PlayerPrefs.GetInt ("score52", 0);
		//Max limited in each score
		for (int i = 0; i < waSize; i++) {
			// A stored 300 becomes 270 and -5 becomes 0, so the written total is at most 10 x 270
			// = 2700.
			if (scores [i] > 270) {
				scores [i] = 270;
			}
			if (scores [i] < 0) {
				scores [i] = 0;
			}
		}
		PlayerPrefs.SetInt ("score11", scores [0]);
		PlayerPrefs.SetInt ("score12", scores [1]);
		PlayerPrefs.SetInt ("score21", scores [2]);
		PlayerPrefs.SetInt ("score22", scores [3]);
		PlayerPrefs.SetInt ("score31", scores [4]);
		PlayerPrefs.SetInt ("score32", scores [5]);
		PlayerPrefs.SetInt ("score41", scores [6]);
		PlayerPrefs.SetInt ("score42", scores [7]);
		PlayerPrefs.SetInt ("score51", scores [8]);
		PlayerPrefs.SetInt ("score52", scores [9]);
		//Sum score
		for (int j = 0; j < waSize; j++) {
			totalScore += scores [j];
		}
		PlayerPrefs.SetInt ("TotalScoreFinal", totalScore);

		if (totalScore >= GameMgr.scoreLevel) {
			endWa.GetComponent<Button> ().interactable = true;
            endWa.GetComponent<Image>().sprite = EndingOpen;
        }
        else {
			endWa.GetComponent<Button> ().interactable = false;
            endWa.GetComponent<Image>().sprite = EndingClose;
        }


		            
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ShowWa (int chapterNo) {		//chapter(0-5)
		for (int i = 0; i < waSize; i++) {
			// chapterNo 2 shows indices 4 and 5 when they are active and hides every other entry.
			if (chapterNo == (i / 2) && activeWa[i]) {
				waList [i].SetActive (true);
			} else {
				waList [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Version 1.0 enables indices 0 to 4, 1.1 adds 5, 6 and 8, and 1.2 enables all; any other
	/// version string leaves activeWa as serialized.
	/// </summary>
	private void CheckVersion () {
		//Active and disable chapter button
		if (version.Equals ("1.0")) {
			for (int i = 0; i < WaController.waSize; i++) {
				switch (i) {
				case 0: case 1: case 2: case 3: case 4:
					activeWa [i] = true;
					break;
				default:
					activeWa [i] = false;
					break;
				}
			}
			Debug.Log ("version " + version);
		} else if (version.Equals ("1.1")) {
			for (int i = 0; i < WaController.waSize; i++) {
				switch (i) {
				case 0: case 1: case 2: case 3: case 4:
				case 5: case 6: case 8:
					activeWa[i] = true;
					break;
				default:
					activeWa[i] = false;
					break;
				}
			}
			Debug.Log ("version " + version);
		} else if (version.Equals ("1.2")) {
			for (int i = 0; i < WaController.waSize; i++) {
				activeWa[i] = true;
			}
			Debug.Log ("version " + version);
		}
	}
}
