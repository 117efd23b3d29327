/*
 * Builds a pause overlay from a prefab at startup and wires its buttons to pause, resume, restart
 * the chapter or return home. Pause sets Time.timeScale to 0 and the static isPause flag. Each
 * exit path restores timeScale to 1 and clears isPause. Start also computes the static
 * pointNoClick once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseMgr : MonoBehaviour {
	public static bool isPause=false;
	GameObject pausePanel;
	public GameObject pauseBtn;
	public StoryMgr storyMgr;

	public GameObject pauseScreenInit;
	public static Vector2 pointNoClick;

	// Use this for initialization
	void Start () {
		GameObject pauseScreen = Instantiate (pauseScreenInit);
		pauseScreen.transform.position = this.transform.position;
		pauseScreen.transform.parent = this.transform;

		// Reparenting keeps world scale, so the local scale is reset to 1 under this transform.
		pauseScreen.transform.localScale = new Vector3 (1, 1, 1);

		// Relies on the prefab's order: child 0 is the pause button and child 1 the panel. The
		// panel's first child holds continue, restart and back-to-top at indices 0, 1 and 2.
		pauseBtn = pauseScreen.transform.GetChild (0).gameObject;
		pauseBtn.SetActive(false);

		pausePanel = pauseScreen.transform.GetChild (1).gameObject;
		pausePanel.SetActive (false);
		pauseBtn.GetComponent<Button> ().onClick.AddListener (() => {
			Pause ();
		});

		Button continueBtn = pausePanel.transform.GetChild (0).GetChild(0).GetComponent<Button> ();
		continueBtn.onClick.AddListener (() => {
			Continue ();
		});
		Button restartBtn = pausePanel.transform.GetChild (0).GetChild(1).GetComponent<Button> ();
		restartBtn.onClick.AddListener (() => {
			RestartStory ();
		});
		Button backToTopBtn = pausePanel.transform.GetChild (0).GetChild(2).GetComponent<Button> ();
		backToTopBtn.onClick.AddListener (() => {
			GotoMenu ();
		});

		// Offsets half the width right and half the height down from the button's local position,
		// e.g. position (100, 50) and size 80×40 give (140, 30). With a centered pivot that is its
		// bottom-right corner.
		Vector2 point = new Vector2 (pauseBtn.GetComponent<RectTransform> ().localPosition.x + pauseBtn.GetComponent<RectTransform> ().rect.width / 2, pauseBtn.GetComponent<RectTransform> ().localPosition.y - pauseBtn.GetComponent<RectTransform> ().rect.height / 2);
		pointNoClick = this.transform.TransformPoint (point);
	}
	
	// Update is called once per frame
	void Update () {
	
	} 

	public void Pause()
	{

		// A time scale of 0 halts anything driven by scaled time until one of the exit methods
		// restores 1.
		Time.timeScale = 0;
		pausePanel.SetActive(true);
		isPause=true;
	}

	public void Continue()
	{
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		isPause=false;
	}

	public void RestartStory(){
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		storyMgr.DeleteQSave ();

		// No default here, so a missing key reads 0 and the " f" scene is chosen; e.g. waNo 3
		// loads "BRINEBEX PQ 3 f".
		int boyOrGirl = PlayerPrefs.GetInt("isMale");
		if(boyOrGirl==1){
			Application.LoadLevel("BRINEBEX PQ "+storyMgr.waNo);
		}else{
			Application.LoadLevel("BRINEBEX PQ "+storyMgr.waNo+" f");
		}
		isPause=false;
	}

	public void GotoMenu()
	{
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		storyMgr.changeScreen ("05_Home");
		isPause=false;
	}
}
