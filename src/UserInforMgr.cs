/*
 * Runs the title-to-home flow: Awake counts launches through ES2 and reads the sound preferences,
 * TouchStart sends the player to character creation or home depending on whether a name is stored,
 * and the creation screen validates, stores and briefly locks name and gender input. It also plays
 * the opening clip for the chosen gender, holds an in-memory sound-effect switch, and
 * DeleteDefaultFolder removes the player and flags all ten chapter saves for wiping on their next
 * load.
 */
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class UserInforMgr : MonoBehaviour {

    public static String PlayedTimeKey = "PlayedTime";
    public static String playerNameKey = "playerName";
    public static String isMaleKey = "isMale";

    public bool isFirstTimePlay = true;

    public string playerName{ set; get;}
    public bool isMale{ set; get;}
    /// <summary>
    /// The same threshold as GameMgr.scoreLevel, which WaController.Start uses.
    /// </summary>
    public int totalScore = 2700;

	private bool isSeOn = true;
	private bool isBgmOn = true;

    public GameObject btnSkip;
    public GameObject TitleScreen;
    public GameObject HomeScreen;
    public GameObject CharaCreateScreen;
    public CreateCharacterMgr CharaMgr;
    public AudioClip opBoyclip;
    public AudioClip opGirlclip;
    public AudioClip onClickclip;

    public GameObject opGirl;
    public GameObject opBoy;

    public Button confirmBtn;

    void Awake()
    {
        // On the first launch 0 is saved and isFirstTimePlay keeps its default true; the second
        // launch loads 0, stays true and saves 1; the third loads 1, turns false and saves 2.
        if (ES2.Exists(PlayedTimeKey))
        {
            int playedTime = ES2.Load<int>(PlayedTimeKey);
            isFirstTimePlay = playedTime <= 0;
            playedTime += 1;
            ES2.Save<int>(playedTime, PlayedTimeKey);
        }
        else
        {
            ES2.Save<int>(0, PlayedTimeKey);
        }

        // This default holds until TouchStart or confirmCreateUser sets the stored choice.
        isMale = true;

		int isSeOnPref = PlayerPrefs.GetInt ("isSeOn", 1);
		int isBgmOnPref = PlayerPrefs.GetInt ("isBgmOn", 1);

		if (isSeOnPref == 1) {
			isSeOn = true;
		} else {
			isSeOn = false;
		}

		if (isBgmOnPref == 1) {
			isBgmOn = true;
		} else {
			isBgmOn = false;
		}
    }

    // Use this for initialization
    void Start () {
    }

    public void TouchStart()
    {
        Debug.Log("isFirstTimePlay: " + isFirstTimePlay);
        TitleScreen.SetActive(false);

        // The name key alone decides the route; the gender key is then loaded on the basis that
        // confirmCreateUser saved both together.
        if(ES2.Exists(playerNameKey)==false)
        {
            CharaCreateScreen.SetActive(true);
            
        }else
        {
            HomeScreen.SetActive(true);
            playerName = ES2.Load<string>(playerNameKey);
            isMale = ES2.Load<int>(isMaleKey) != 0;
        }

    }

    public void confirmCreateUser()
    {
        playerName = CharaMgr.inputedName.text;
        isMale = CharaMgr.isMale;
        // Gender is stored as 1 or 0, and TouchStart reads any non-zero value as male.
        ES2.Save<string>(CharaMgr.inputedName.text, playerNameKey);
        ES2.Save<int>(isMale ? 1 : 0, isMaleKey);
    }

    public void CheckInputName()
    {
        String privateUseRange = "[\\uE000-\\uF8FF]";
        String spaceBarRange = " ";
        
        // Any character from U+E000 to U+F8FF or any space rejects the name, and Length counts
        // UTF-16 units, so 1 to 10 pass: "ab c" fails on the space, while "abc" passes.
        bool isNameOk = !Regex.IsMatch(CharaMgr.inputName.text, privateUseRange) && !Regex.IsMatch(CharaMgr.inputName.text, spaceBarRange);

        bool lengthOk = (CharaMgr.inputName.text.Length > 0 && CharaMgr.inputName.text.Length <= 10);

        if (isNameOk && lengthOk) 
        {
            confirmBtn.interactable = true;
        }else
        {
            confirmBtn.interactable = false;
        }
          
    }

    public void changingGender()
    {
        //if the confirm button is interact-able, this script needs to change interact-ability to true after change gender
        if (confirmBtn.interactable == false)
        {
            return;
        }
        // After each gender change the button stays disabled for 0.8 s until waitingForChanging
        // re-enables it; a button already disabled by CheckInputName stays disabled.
        confirmBtn.interactable = false;
        StartCoroutine(waitingForChanging());
    }

    IEnumerator waitingForChanging()
    {
        yield return new WaitForSeconds(0.8f);
        confirmBtn.interactable = true;
    }

    public void playOpeningBGM()
    {
        StartCoroutine(PlayOpeningBGMEnum());
    }

    IEnumerator PlayOpeningBGMEnum()
    {
        // The zero-second wait still yields, so isMale is read only when the coroutine resumes;
        // the BGM setting read in Awake is the only gate on the clip.
        yield return new WaitForSeconds(0f);
        if (isMale)
        {
            if (isBgmOn == true) {
                GetComponent<AudioSource> ().PlayOneShot (opBoyclip);
            }
        }
        else
        {
            if (isBgmOn == true) {
                GetComponent<AudioSource> ().PlayOneShot (opGirlclip);
            }
        }
    }

    // Update is called once per frame
    void Update () {
        
    }

    void OnGUI()
    {
    }

    public void DeleteDefaultFolder()
    {
        ES2.Delete(playerNameKey);
        ES2.Delete(isMaleKey);
        for (int i = 1; i <= 5;i++)
        {
            for (int k = 1; k <= 2;k++)
            {
                // Keys run from autoSaveInit11 to autoSaveInit52, for example i 3 and k 2 give
                // autoSaveInit32, matching StoryMgr's autoSaveInit plus waNo, so each chapter
                // wipes its save on its next load.
                PlayerPrefs.SetInt("autoSaveInit" + i + "" + k, 1);
            }
        }
        for (int i = 1; i <= 5;i++)
        {
            for (int k = 1; k <= 2;k++)
            {
                // Removes the score and goodAns keys for the same ten suffixes.
                PlayerPrefs.DeleteKey("score" + i + "" + k);
                PlayerPrefs.DeleteKey("goodAns" + i + "" + k);
            }
        }
    }

    public bool IsSeOn
    {
        get { return this.isSeOn; }
        set { this.isSeOn = value; }
    }

    /// <summary>
    /// Changes only the in-memory flag; the isSeOn PlayerPrefs key is not written.
    /// </summary>
    public void TurnOffSound()
    {
        isSeOn = false;
    }

    public void TurnOnSound()
    {
        isSeOn = true;
    }

    public void PlaySoundOnClick(){
        if (isSeOn == true) {
            GetComponent<AudioSource>().PlayOneShot(onClickclip);
        }
    }

}
