/*
 * Drives the timed questions of a Utage scenario: SendMessage commands arrive in OnDoCommand,
 * which shows or hides the question panel, starts or ends a countdown coroutine, and loads,
 * continues or deletes the saved progress through mainGame. The countdown redraws a label and
 * digit images each second, starts a pulsing red border at five seconds and, at zero, clears the
 * score and shows a timeout picture picked by waNo. EndCountTime adds the command's score and
 * advances or resets the question number, HideQuestion saves the score, and the PlayerPrefs keys
 * for both end in waNo. Start resets the static flags and applies the saved sound settings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Utage;


public class StoryMgr : MonoBehaviour {
    /// <summary>
    /// Suffix of every per-chapter PlayerPrefs key here (11 gives savedScore11 and nowQuesNo11) and
    /// the selector of the timeout picture.
    /// </summary>
    public  int	waNo = 11;	//11
	public int	quesNum = 9;	//9
	public AdvEngine                    advEngine;
	public UtageUguiMainGamePQ              mainGame;
	public GameObject                   saveLoadItemGrid;
	public GameObject                   TimeGroup;
	public GameObject                   QuestionGroup;
	public Text                         TextTimer;
	public Text                         TextQuestion;
    /// <summary>
    /// Seconds left in the countdown; StartCountTime sets and lowers it, StartAlert reads it and
    /// HideQuestion zeroes it.
    /// </summary>
    private float timer;
    /// <summary>
    /// StartAlert lowers this by 0.1 every 0.1 s to drive the pulse; HideQuestion sets it to 0,
    /// which ends that loop at its next check.
    /// </summary>
    private float timerDec;
    private float	rotSpeed;
	public Image                        queryChan;
	public Sprite                       imageBoy;
	public Sprite                       imageGirl;
	public GameObject                   timeOut;
	public Sprite                       timeoutSho;
	public Sprite                       timeoutTaku;
	public Sprite                       timeoutKarin;
	public Sprite                       timeoutSakura;
	public Sprite                       timeoutEriko;
	public Sprite                       timeoutHeroF;
	public Sprite                       timeoutHeroM;

	public AudioClip                    selectionHappen;
	public AudioClip 					selectionTouch;
	public AudioClip 					selectionConfirm;

	/// <summary>
	/// Static, so both flags outlive scene loads; Start clears them and LoadAutoSave sets them.
	/// </summary>
	public static bool                  isStartScrenario = false;
	public static bool                  isStart = false;
	public  SoundManager                soundControl;
	public ShowStatusMgr                showSttMgr;

    private bool isInit                      = false;
	/// <summary>
	/// Cleared by EndCountTime, but the countdown loop tests it only after its one-second wait, so
	/// one more decrement and alert check still run.
	/// </summary>
	private bool isCountdown                 = false;
	IEnumerator                     countEnum;

    public Transform                ContentSelection;

    [SerializeField] private AdvEngine engine;
	public GameObject               LoadingGroup;
	public UtageUguiSaveLoad        UtageSaveLoad;
	public GameObject               ContinueGroup;
    private uTools.uTweenPosition[] QuestionTweens;
    private Utage.AdvSelectionManager SelectionManager
    {
        get { return engine.SelectionManager; }
    }
	/// <summary>
	/// 1 or 0 read in Start from PlayerPrefs with default 1; each sound effect here plays only when
	/// it is 1.
	/// </summary>
	private int isSeOn;
	private int isBgmOn;

	/* Save Image For score counting*/
	public Sprite[] S;
	public Image M0;
	public Image M1;
	public Image S0;
	public Image S1;

 	/* For alert */
	private	bool			isAlert		= false;
	IEnumerator				currentEnum;
	public	GameObject		AlertBorder;

	/// <summary>
	/// EndCountTime adds to it, a timeout sets it to 0, HideQuestion saves it and LoadAutoSave
	/// restores it.
	/// </summary>
	public int score = 0;	//number
	/// <summary>
	/// Static and reset to 1 in Start; LoadAutoSave restores it and EndCountTime advances or resets
	/// it.
	/// </summary>
	public static int quesNo = 1;	//number

	public void replay(){
		// Reloading the current scene reruns Start, which resets the static flags and quesNo.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void nextChapter(String wa){
		Application.LoadLevel (wa);
	}

	public void changeScreen(string screenName)
	{
        Debug.Log(screenName);
        // Found by name, so a LoadScreen object that already exists is reused instead of a second
        // one being made.
        var obj = GameObject.Find("LoadScreen");
        var scenename = Application.loadedLevelName;

        /*check if we are changing from ending to home screen don't show loading screen*/
        if (advEngine.IsEndScenario == true)
        {
            // After the scenario ends in either ending scene, a new LoadScreen is made even if one
            // exists, and the load skips the loading panel and the status change below.
            if (scenename == "BRINEBEX PQ Ending" || scenename == "BRINEBEX PQ Ending f")
            {
                obj = new GameObject("LoadScreen");
                obj.AddComponent<LoadScreenMgr>();
                obj.GetComponent<LoadScreenMgr>().LoadSceen(screenName);
                return;
            }
        }

        // In every other case the loading panel shows and the status turns to noShow before the
        // load starts.
        LoadingGroup.SetActive (true);
        //consider the screen status at the Title Screen are the same for all screens
        showSttMgr.showStt = ShowStatusMgr.ShowStatus.noShow;
        showSttMgr.ChangeShowStatus();

        // A newly made object gets LoadScreenMgr attached before LoadSceen is called on it.
        if (obj != null)
        {
            print("load");
            obj.GetComponent<LoadScreenMgr>().LoadSceen(screenName);
        }else
        {
            /*create obj and load scene */
            obj = new GameObject("LoadScreen");
            obj.AddComponent<LoadScreenMgr>();
            obj.GetComponent<LoadScreenMgr>().LoadSceen(screenName);

        }
    }

	/*
	 * get the message from AM for storyscenario
	 */
	void OnDoCommand(AdvCommandSendMessage command)
	{
		// Each command name maps to one handler; unlisted names are only logged.
		switch(command.Name){
			case "ShowQuestion":
				ShowQuestion(command);
				break;
			case "HideQuestion":
				HideQuestion(command);
				break;
			case "StartCountTime":
				// A countdown still in its one-second wait is stopped, so only one loop runs the timer.
				if(countEnum!=null){
					StopCoroutine(countEnum);
				}
				countEnum = StartCountTime(command);
				StartCoroutine(countEnum);
				break;
			case "EndCountTime":
				EndCountTime(command);
				break;
			case "LoadAutoSave":
				LoadAutoSave();
				break;
			case "ShowLoadButton":
				ShowLoadButton();
				break;
			case "DeleteData":
				DeleteQSave();
				break;
		    default:
				Debug.Log("Unknown Message:" + command.Name);
				break;
		}
	}

	void OnWait(AdvCommandSendMessage command)
	{
		// No name has its own case, so every wait request is released at once by clearing IsWait.
		switch(command.Name)
		{
		default:
			command.IsWait = false;//send width+ false after done your function
			break;
		}
	}

 	/* 
	 timerAction
 	 */
	private void ShowQuestion(AdvCommandSendMessage command){

        // Resets the panel to the start point of its first uTweenPosition before activating it, so
        // each showing begins from the same place; QuestionTweens, filled in Start, needs at least
        // one entry.
        QuestionGroup.GetComponent<RectTransform>().localPosition = QuestionTweens[0].from;
        QuestionGroup.SetActive (true);
        // Play Sound EFFect
        if (isSeOn == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(selectionHappen);
        }
    }

	private void HideQuestion(AdvCommandSendMessage command){

		// Zeroing timer while the countdown sits in its one-second wait lets the pending decrement
		// take it to -1, which ends that loop without entering the timeout branch.
		timer = 0;
		timerDec = 0;
		turnOffAlert();
		QuestionGroup.gameObject.SetActive (false);
		TimeGroup.SetActive (false);
		// The save is requested here, and the score is kept under savedScore plus waNo for
		// LoadAutoSave to restore.
		mainGame.OnTapQSave ();
		/* Save score for showDetail in home page*/
		PlayerPrefs.SetInt ("savedScore" + waNo, score);
	}

	private void turnOffAlert(){
		isAlert = false;
		AlertBorder.SetActive (false);
	}

	public void ShowLoadButton(){

		Debug.Log ("ShowLoadButton");
		ContinueGroup.SetActive (true);
    	LoadingGroup.SetActive (false);
		// The two ending scenes keep their current status; every other scene gets noShow.
		string scenename = Application.loadedLevelName;
		/*check if we are changing from ending to home screen*/
		if (scenename != "BRINEBEX PQ Ending" && scenename != "BRINEBEX PQ Ending f") {
			//consider the screen status at the Title Screen are the same for all screens
			showSttMgr.showStt = ShowStatusMgr.ShowStatus.noShow;
			showSttMgr.ChangeShowStatus ();
		}
	}

	public void DeleteQSave(){
		Debug.Log ("delete saved data");
        mainGame.OnTapDeleteSavedData ();
		Debug.Log (waNo);
		// With both keys gone, LoadAutoSave falls back to question 1 and score 0.
		PlayerPrefs.DeleteKey ("savedScore" + waNo);
		PlayerPrefs.DeleteKey ("nowQuesNo" + waNo);
	}

	public void LoadAutoSave(){

		isStart = true;
		ShowStatusMgr.isEndScrenario = false;
		Debug.Log ("LoadAutoSave");
		// UserInforMgr.DeleteDefaultFolder sets this flag to 1 for all ten chapters; the first
		// load afterwards wipes this chapter's save and clears the flag, so the wipe happens once.
		if (PlayerPrefs.GetInt ("autoSaveInit" + waNo, 0) == 1) {
			DeleteQSave ();
			PlayerPrefs.DeleteKey ("autoSaveInit" + waNo);
		}
		ContinueGroup.SetActive (false);
    	LoadingGroup.SetActive (false);
		// Both values are restored before OnTapQLoad runs; missing keys give question 1 and score
		// 0.
		quesNo = PlayerPrefs.GetInt("nowQuesNo" + waNo, 1);
		score = PlayerPrefs.GetInt("savedScore" + waNo, 0);
		mainGame.OnTapQLoad ();
		string scenename = Application.loadedLevelName;
		/*check if we are changing from ending to home screen*/
		if (scenename != "BRINEBEX PQ Ending" && scenename != "BRINEBEX PQ Ending f") {
			//consider the screen status at the Title Screen are the same for all screens
			showSttMgr.showStt = ShowStatusMgr.ShowStatus.pauseAndSlider;
			showSttMgr.ChangeShowStatus ();
		}
		isStartScrenario = true;
	}

	void OnGUI() {
	}

	// Use this for initialization
    void Start() {

		// These statics survive scene loads, so each scene start clears them before any command
		// arrives.
		isStart = false;
		isStartScrenario = false;
        // Cached once here because ShowQuestion reads the first tween's start position on every
        // showing.
        QuestionTweens = QuestionGroup.GetComponents<uTools.uTweenPosition>();
		int isMale = PlayerPrefs.GetInt ("isMale", 0);
		if (isMale == 1) {
			queryChan.sprite = imageGirl;
		} else {
			queryChan.sprite = imageBoy;
		}
		quesNo = 1;
		// The SE setting governs effect, voice and ambience volume together, BGM has its own
		// setting, and DefaultVolume drops to 0 only when both are off.
		isSeOn = PlayerPrefs.GetInt ("isSeOn", 1);
		isBgmOn = PlayerPrefs.GetInt ("isBgmOn", 1);
		/*sound control*/
		if (isSeOn == 1) {
			soundControl.SeVolume = 1;
			soundControl.VoiceVolume = 1;
			soundControl.AmbienceVolume = 1;
		} else {
			soundControl.SeVolume = 0;
			soundControl.VoiceVolume = 0;
			soundControl.AmbienceVolume = 0;
		}

		if (isBgmOn == 1) {
			soundControl.BgmVolume = 1;
		} else {
			soundControl.BgmVolume = 0;
		}

		if (isSeOn == 0 && isBgmOn == 0) {
			soundControl.DefaultVolume = 0;
		} else {
			soundControl.DefaultVolume = 1;
		}

		// Array.Find returns null for a name that is not among the loaded sprites, so each field
		// here replaces its Inspector value even in that case.
		Sprite[] timeoutArr = Resources.LoadAll<Sprite>("Timeout/");
		timeoutSho		= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_m_A_7"));
		timeoutTaku		= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_m_B_7"));
		timeoutKarin	= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_f_A_7"));
		timeoutSakura	= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_f_M_7"));
		timeoutEriko	= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_f_C_7"));
		timeoutHeroF	= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_hero_f_nukegara"));
		timeoutHeroM	= Array.Find(timeoutArr, sprite => sprite.name.Equals("bg_hero_m_nukegara"));
	}

	public void PlaySoundTouchAns()
	{
		if (isSeOn == 1) {
			GetComponent<AudioSource> ().PlayOneShot (selectionTouch);
		}
	}

	public void PlaySoundConfirmAns ()
	{
		if (isSeOn == 1) {
			GetComponent<AudioSource> ().PlayOneShot (selectionConfirm);
		}
	}

    /*
	 * custom function for counting down*/
    private IEnumerator StartCountTime(AdvCommandSendMessage command)
    {

		isCountdown = true;
		TimeGroup.SetActive(true);
        try
        {
            // A null or non-numeric Arg2 throws, and the countdown falls back to 10 seconds.
            timer = float.Parse(command.Arg2);
        }
        catch (Exception) {
            timer = 10;
            Debug.LogError("argument wrong fomat, default 10s");
        }
        // Without a TextTimer the loop never runs, so the timer panel stays shown but never
        // changes.
        if (TextTimer != null)
        {
			while (timer>=0 && isCountdown) {

				// At 0 the timeout view replaces the question, the else branch below still shows
				// 00:00 and waits a second, and then timer becomes -1 and the loop ends.
				if (timer == 0)
				{
					showSttMgr.showStt = ShowStatusMgr.ShowStatus.noShow;
					showSttMgr.ChangeShowStatus ();
					score = 0;
					QuestionGroup.gameObject.SetActive (false);
					TimeGroup.SetActive (false);
					timeOut.SetActive (true);
					// Only these ten waNo values set a picture; any other value leaves the current
					// sprite in place.
					switch (waNo) {
					case 11:
						timeOut.GetComponent<Image>().sprite = timeoutSho;
						break;
					case 12:
						timeOut.GetComponent<Image>().sprite = timeoutSho;
						break;
					case 21:
						timeOut.GetComponent<Image>().sprite = timeoutKarin;
						break;
					case 22:
						timeOut.GetComponent<Image>().sprite = timeoutTaku;
						break;
					case 31:
						timeOut.GetComponent<Image>().sprite = timeoutSho;
						break;
					case 32:
						timeOut.GetComponent<Image>().sprite = timeoutEriko;
						break;
					case 41:
						timeOut.GetComponent<Image>().sprite = timeoutSakura;
						break;
					case 42:
						timeOut.GetComponent<Image>().sprite = timeoutTaku;
						break;
					case 51:
						timeOut.GetComponent<Image>().sprite = timeoutSakura;
						break;
					case 52:
						timeOut.GetComponent<Image>().sprite = timeoutKarin;
						break;
					}
				}
				// 60 is the only value drawn with a minute part: M1 gets S[1] and the other three
				// get S[0].
				if(timer==60)
				{
					TextTimer.text = "01:00";
					M0.sprite = S[0];
					M1.sprite = S[1];
					S0.sprite = S[0];
					S1.sprite = S[0];
					yield return new WaitForSeconds(1f);
					timer -= 1.0f;
				}else{
					// Example: 23 shows 00:23 with S0 = S[2] and S1 = S[3], and 7 shows 00:07 with
					// S0 = S[0] and S1 = S[7]; int.Parse needs timer to hold a whole number, as it
					// does when Arg2 is one.
					TextTimer.text = timer<10?"00:0" + timer.ToString():"00:" + timer.ToString();
					int timerInt = int.Parse(timer.ToString());
					M0.sprite = S[0];
					M1.sprite = S[0];
					S0.sprite = timer<10?S[0]:S[(timerInt/10)];
					S1.sprite = timer<10?S[timerInt]:S[(timerInt%10)];
					yield return new WaitForSeconds(1f);
					timer -= 1.0f;
				}
				/* For alert*/
				if(timer==5 && isAlert == false){
					// Reaching exactly 5 after a decrement starts one alert, and any value above 5
					// in the branch below stops a running pulse coroutine.
					isAlert = true;
					currentEnum = StartAlert();
					StartCoroutine(currentEnum);
				}else if(timer>5){
					isAlert = false;
					if(currentEnum!=null){
						StopCoroutine(currentEnum);
					}
				}
			}
        }
    }

    /*
	 * create alert animation
	 */
    private IEnumerator StartAlert()
    {
		// The alert starts when timer is exactly 5, so this wait normally passes at once;
		// otherwise it polls every 0.2 s.
		while (5 < timer) {
			yield return new WaitForSeconds (0.2f);
		}

		AlertBorder.SetActive (true);
		// Starting from timer, timerDec falls by 0.1 every 0.1 s, roughly tracking the remaining
		// seconds down to 1, about 40 steps from 5.
		timerDec = timer;
		while (1<timerDec) {
			timerDec-=0.1f;
			// The absolute value of cos((t+0.5)*pi)*0.5 pulses once a second: t = 4.5 gives 0.5, t
			// = 4.0 gives 0, and t = 4.9 gives about 0.15.
			float alpha = Mathf.Cos((timerDec + .5f) * Mathf.PI) * 0.5f;
			alpha = alpha < 0 ? -alpha : alpha;
			// The four border images are looked up by name at every step, so each must exist in
			// the scene while the alert runs.
			GameObject.Find("ImageLeft").GetComponent<Image>().color = new Color(1,0,0, alpha);
			GameObject.Find("ImageRight").GetComponent<Image>().color = new Color(1,0,0, alpha);
			GameObject.Find("ImageTop").GetComponent<Image>().color = new Color(1,0,0, alpha);
			GameObject.Find("ImageBottom").GetComponent<Image>().color = new Color(1,0,0, alpha);
			yield return new WaitForSeconds(0.1f);
		}
		// Reached when timerDec falls to 1, or sooner when HideQuestion zeroes it.
		AlertBorder.SetActive (false);

    }

    private void EndCountTime(AdvCommandSendMessage command)
    {
        // The countdown loop stops at its next condition check, after its current one-second wait.
        isCountdown = false;
        int scoreEnd;
        try
        {
            scoreEnd = int.Parse(command.Arg2);
        }
        catch (Exception) {
            scoreEnd = 10;
            Debug.LogError("argument wrong fomat");
        }
        // The fallback 10 is added only when Arg2 is present but not numeric; a null Arg2 adds
        // nothing.
        if (command.Arg2 != null)
        {
            score += scoreEnd;
        }
        /*if score = 0, reset for nowQuesNo; above 0, go on to the next question*/
		if (score == 0) {
			// Example with waNo 11: after a timeout score is 0, so nowQuesNo11 resets to 1, while
			// score 0 plus Arg2 30 takes the branch below and moves quesNo from 1 to 2; a negative
			// total changes neither.
			quesNo = 1;
			PlayerPrefs.SetInt("nowQuesNo" + waNo, quesNo);
		} else if (score > 0) {
			quesNo++;
			PlayerPrefs.SetInt("nowQuesNo" + waNo, quesNo);
		}
    }

    // Update is called once per frame
    void Update() {
    }
}
