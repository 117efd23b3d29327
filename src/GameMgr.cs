/*
 * Runs the home menu. On start it restores the SE and BGM toggles from PlayerPrefs and decides
 * whether btn6 is shown. ShowNewMark shows btn6, with its first child's Button disabled, only when
 * the saved total score reaches 2700 and "FlagOn" is not 1. ChangeOnFlag sets that flag, so the
 * next ShowNewMark hides btn6. LoadLevel picks a gender variant of a scene name and loads it after
 * a short delay behind LoadingGroup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameMgr : MonoBehaviour
{

    /// <summary>
    /// Saved total score at which btn6 becomes eligible to appear.
    /// </summary>
    public const int scoreLevel = 2700;


    int ChapterNum;

    public GameObject seOn;
    public GameObject seOff;

    public GameObject bgmOn;
    public GameObject bgmOff;

    public int isSeOn;//デフォルト設定:ON
    public int isBgmOn;//デフォルト設定:ON

    public int flagClicked;

    public GameObject black;

    public GameObject btn6;
    /// <summary>
    /// Static, refreshed from PlayerPrefs on every ShowNewMark call.
    /// </summary>
    public static int totalScore;

    public GameObject LoadingGroup;

    void Start()
    {
        ShowNewMark();
        black.SetActive(true);
        // SEと背景音楽は2種類があります、　1：ON  0:OFF
        isSeOn = PlayerPrefs.GetInt("isSeOn", 1);
        isBgmOn = PlayerPrefs.GetInt("isBgmOn", 1);

        if (isSeOn == 1)
        {
            seOn.SetActive(true);
            seOff.SetActive(false);
        }
        else
        {
            seOn.SetActive(false);
            seOff.SetActive(true);
        }

        if (isBgmOn == 1)
        {
            bgmOn.SetActive(true);
            bgmOff.SetActive(false);
        }
        else
        {
            bgmOn.SetActive(false);
            bgmOff.SetActive(true);
        }
    }

    void Update()
    {

    }

    public void ShowNewMark()
    {
        // A missing key reads 0, so with no saved score btn6 stays hidden.
        totalScore = PlayerPrefs.GetInt("TotalScoreFinal");
        flagClicked = PlayerPrefs.GetInt("FlagOn");

        if (totalScore >= scoreLevel)
        {
            if (flagClicked == 1)
            {
                btn6.SetActive(false);
            }
            else
            {
                btn6.SetActive(true);
                btn6.transform.GetChild(0).GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            btn6.SetActive(false);
        }
    }

    public void LoadLevel(string name)
    {
        // Defaults to 1, so with nothing saved the unsuffixed scene loads; e.g. "X" with isMale 0
        // becomes "X f".
        int boyOrGirl = PlayerPrefs.GetInt("isMale", 1);
        if (boyOrGirl == 0)
        {
            name += " f";
        }
        Debug.Log(name);
        LoadingGroup.SetActive(true);
        StartCoroutine(loadStoryBRINEBEX(name));
    }

    public void ChangeOnFlag()
    {
        PlayerPrefs.SetInt("FlagOn", 1);
        Debug.Log(PlayerPrefs.GetInt("FlagOn"));
    }

    IEnumerator loadStoryBRINEBEX(string name)
    {
        // The 0.1 s wait gives the just-activated LoadingGroup time to be drawn before the scene
        // load starts.
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(name);
    }

    public void OnClickSE()
    {
        // The saved value flips; isSeOn and the on/off objects follow it, as in Start.
        if (isSeOn == 1)
        {
            PlayerPrefs.SetInt("isSeOn", 0);
        }
        else
        {
            PlayerPrefs.SetInt("isSeOn", 1);
        }
        // Reading back with default 1 returns the value just written.
        isSeOn = PlayerPrefs.GetInt("isSeOn", 1);
        seOn.SetActive(isSeOn == 1);
        seOff.SetActive(isSeOn != 1);
    }

    public void OnClickBGM()
    {
        if (isBgmOn == 1)
        {
            PlayerPrefs.SetInt("isBgmOn", 0);
        }
        else
        {
            PlayerPrefs.SetInt("isBgmOn", 1);
        }
        // Same flip-and-mirror scheme as OnClickSE, on the BGM key and objects.
        isBgmOn = PlayerPrefs.GetInt("isBgmOn", 1);
        bgmOn.SetActive(isBgmOn == 1);
        bgmOff.SetActive(isBgmOn != 1);
    }
}
