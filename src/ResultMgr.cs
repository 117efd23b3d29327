/*
 * Builds a results screen from values saved in PlayerPrefs. Ten score keys and ten answer keys
 * fill the matching int fields, and each of the ten result panels then gets an ending sprite
 * chosen by its score band. A single summary icon is then picked from the average of all ten
 * scores and a stored gender flag. Start runs refreshResult once, and calling it again rereads
 * every key and redraws all panels and the icon. The fields are shared state, so the loads must
 * finish before setResult11 through setResult52 and setresultIcon read them, which is the order
 * refreshResult keeps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultMgr : MonoBehaviour
{
    /// <summary>
    /// Result panels, one per score key. Each must have direct children named end, Ans, A, B, C and
    /// D, because the setResult methods look them up by name and FindChild returns null when a name
    /// is missing.
    /// </summary>
    public GameObject result11;
    public GameObject result12;
    public GameObject result21;
    public GameObject result22;
    public GameObject result31;
    public GameObject result32;
    public GameObject result41;
    public GameObject result42;
    public GameObject result51;
    public GameObject result52;
    /// <summary>
    /// Scores loaded from the score11 to score52 keys; 0, which is also what a missing key reads
    /// as, hides the panel's ending, and 140 and 270 are the band edges.
    /// </summary>
    int wa11Score;
    int wa12Score;
    int wa21Score;
    int wa22Score;
    int wa31Score;
    int wa32Score;
    int wa41Score;
    int wa42Score;
    int wa51Score;
    int wa52Score;

    /// <summary>
    /// Answer values from the goodAns keys, read only when the matching score is at least 270: 3, 2
    /// and 1 pick child A, B and C, and any other value picks D.
    /// </summary>
    int wa11Ans;
    int wa12Ans;
    int wa21Ans;
    int wa22Ans;
    int wa31Ans;
    int wa32Ans;
    int wa41Ans;
    int wa42Ans;
    int wa51Ans;
    int wa52Ans;
    /// <summary>
    /// Integer mean of the ten scores, written by setresultIcon each time it runs.
    /// </summary>
    int avgScore;
    /// <summary>
    /// Ending sprites for the score bands: Hending at 270 and above, HHending from 140 to 269, and
    /// Bending for anything below 140 except 0.
    /// </summary>
    public Sprite Hending;
    public Sprite HHending;
    public Sprite Bending;
    /// <summary>
    /// Summary Image whose sprite setresultIcon swaps among the six icon sprites below, three score
    /// bands for each gender value.
    /// </summary>
    public Image resultIcon;
    public Sprite resultIconMaleHappy;
    public Sprite resultIconMaleHH;
    public Sprite resultIconMaleBad;
    public Sprite resultIconFemaleHappy;
    public Sprite resultIconFemaleHH;
    public Sprite resultIconFemaleBad;
    // Use this for initialization
    void Start()
    {
        // Loads and draws once at start; the empty Update never refreshes it.
        refreshResult();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Averages all ten scores, zeros included, with integer division, so the remainder is dropped.
    /// A total of 2695 gives 269 and the middle icon, while one panel at 300 with nine at 0 gives
    /// 30 and the bad icon. The bands match the per-panel ones, 270 and 140, both inclusive.
    /// </summary>
    public void setresultIcon()
    {
        avgScore = (wa11Score + wa12Score + wa21Score + wa22Score + wa31Score + wa32Score + wa41Score + wa42Score + wa51Score + wa52Score) / 10;
        // A stored value of 1 picks the male icons; 0, a missing key or any other value picks
        // the female set.
        int male = PlayerPrefs.GetInt("isMale",0);
        if (male == 1)
        {
            if (avgScore >= 270)
            {
                resultIcon.sprite = resultIconMaleHappy;
            }
            else if (avgScore >= 140)
            {
                resultIcon.sprite = resultIconMaleHH;
            }
            else
            {
                resultIcon.sprite = resultIconMaleBad;

            }
        }
        else
        {
            if (avgScore >= 270)
            {
                resultIcon.sprite = resultIconFemaleHappy;
            }
            else if (avgScore >= 140)
            {
                resultIcon.sprite = resultIconFemaleHH;
            }
            else
            {
                resultIcon.sprite = resultIconFemaleBad;

            }
        }
    }

    /// <summary>
    /// Reads every key first and only then draws, because each setResult method and setresultIcon
    /// read the fields rather than PlayerPrefs; a key never saved reads as 0 and so draws as an
    /// empty panel.
    /// </summary>
    public void refreshResult()
    {
        wa11Score = PlayerPrefs.GetInt("score11", 0);
        wa12Score = PlayerPrefs.GetInt("score12", 0);
        wa21Score = PlayerPrefs.GetInt("score21", 0);
        wa22Score = PlayerPrefs.GetInt("score22", 0);
        wa31Score = PlayerPrefs.GetInt("score31", 0);
        wa32Score = PlayerPrefs.GetInt("score32", 0);
        wa41Score = PlayerPrefs.GetInt("score41", 0);
        wa42Score = PlayerPrefs.GetInt("score42", 0);
        wa51Score = PlayerPrefs.GetInt("score51", 0);
        wa52Score = PlayerPrefs.GetInt("score52", 0);

        wa11Ans = PlayerPrefs.GetInt("goodAns11", 0);
        wa12Ans = PlayerPrefs.GetInt("goodAns12", 0);
        wa21Ans = PlayerPrefs.GetInt("goodAns21", 0);
        wa22Ans = PlayerPrefs.GetInt("goodAns22", 0);
        wa31Ans = PlayerPrefs.GetInt("goodAns31", 0);
        wa32Ans = PlayerPrefs.GetInt("goodAns32", 0);
        wa41Ans = PlayerPrefs.GetInt("goodAns41", 0);
        wa42Ans = PlayerPrefs.GetInt("goodAns42", 0);
        wa51Ans = PlayerPrefs.GetInt("goodAns51", 0);
        wa52Ans = PlayerPrefs.GetInt("goodAns52", 0);
        setResult11();
        setResult12();
        setResult21();
        setResult22();
        setResult31();
        setResult32();
        setResult41();
        setResult42();
        setResult51();
        setResult52();
        // Runs last so the average uses the scores just loaded above.
        setresultIcon();
    }

    /// <summary>
    /// Draws result11 from wa11Score and wa11Ans. Every branch sets the active state of both end
    /// and Ans explicitly, so a second refreshResult after the scores change leaves no marker from
    /// the previous draw.
    /// </summary>
    void setResult11()
    {
        // A score of 0 means no result for this panel, so both the ending and the marker are
        // hidden.
        if (wa11Score == 0)
        {
            result11.transform.FindChild("end").gameObject.SetActive(false);
            result11.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result11.transform.FindChild("end").gameObject.SetActive(true);
            // Checked from the top band down, so 270 lands here and not in the 140 band; a score
            // of 150 falls to HHending, and 90 or a negative value falls to Bending.
            if (wa11Score >= 270)
            {
                result11.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result11.transform.FindChild("Ans").gameObject.SetActive(true);
                // Moves the marker onto one of the sibling children A to D. All five share
                // result11 as parent, so copying localPosition puts Ans exactly over the chosen
                // child; wa11Ans 2 places it on B, and 0 or 4 place it on D.
                if (wa11Ans == 3)
                {
                    result11.transform.FindChild("Ans").transform.localPosition = result11.transform.FindChild("A").transform.localPosition;
                }else if (wa11Ans == 2)
                {
                    result11.transform.FindChild("Ans").transform.localPosition = result11.transform.FindChild("B").transform.localPosition;
                }else if (wa11Ans == 1)
                {
                    result11.transform.FindChild("Ans").transform.localPosition = result11.transform.FindChild("C").transform.localPosition;
                }else
                {
                    result11.transform.FindChild("Ans").transform.localPosition = result11.transform.FindChild("D").transform.localPosition;
                }
                
            }
            else if (wa11Score >= 140)
            {
                // The middle band shows its ending but hides the marker, so answers appear only
                // for scores of 270 or more.
                result11.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result11.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result11.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result11.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Same rules as setResult11, applied to result12 with wa12Score and wa12Ans; wa12Score 140
    /// shows HHending with no marker, while 139 shows Bending.
    /// </summary>
    void setResult12()
    {
        if (wa12Score == 0)
        {
            result12.transform.FindChild("end").gameObject.SetActive(false);
            result12.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result12.transform.FindChild("end").gameObject.SetActive(true);
            if (wa12Score >= 270)
            {
                result12.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result12.transform.FindChild("Ans").gameObject.SetActive(true);
                // wa12Ans is consulted only here, so an answer value stored alongside a lower
                // score has no visible effect.
                if (wa12Ans == 3)
                {
                    result12.transform.FindChild("Ans").transform.localPosition = result12.transform.FindChild("A").transform.localPosition;
                }
                else if (wa12Ans == 2)
                {
                    result12.transform.FindChild("Ans").transform.localPosition = result12.transform.FindChild("B").transform.localPosition;
                }
                else if (wa12Ans == 1)
                {
                    result12.transform.FindChild("Ans").transform.localPosition = result12.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result12.transform.FindChild("Ans").transform.localPosition = result12.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa12Score >= 140)
            {
                result12.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result12.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result12.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result12.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result21 from wa21Score and wa21Ans with the same bands: 0 hidden, 1 to 139 Bending,
    /// 140 to 269 HHending, and 270 or more Hending plus the marker.
    /// </summary>
    void setResult21()
    {
        if (wa21Score == 0)
        {
            result21.transform.FindChild("end").gameObject.SetActive(false);
            result21.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result21.transform.FindChild("end").gameObject.SetActive(true);
            if (wa21Score >= 270)
            {
                result21.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result21.transform.FindChild("Ans").gameObject.SetActive(true);
                // wa21Ans 3 puts the marker on A; the chain tests 3, 2 and 1 in turn and sends
                // every other value to D.
                if (wa21Ans == 3)
                {
                    result21.transform.FindChild("Ans").transform.localPosition = result21.transform.FindChild("A").transform.localPosition;
                }
                else if (wa21Ans == 2)
                {
                    result21.transform.FindChild("Ans").transform.localPosition = result21.transform.FindChild("B").transform.localPosition;
                }
                else if (wa21Ans == 1)
                {
                    result21.transform.FindChild("Ans").transform.localPosition = result21.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result21.transform.FindChild("Ans").transform.localPosition = result21.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa21Score >= 140)
            {
                result21.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result21.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result21.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result21.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result22 from wa22Score and wa22Ans; a score of 500 is still just the top band, since
    /// no upper limit is checked.
    /// </summary>
    void setResult22()
    {
        if (wa22Score == 0)
        {
            result22.transform.FindChild("end").gameObject.SetActive(false);
            result22.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result22.transform.FindChild("end").gameObject.SetActive(true);
            if (wa22Score >= 270)
            {
                result22.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result22.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa22Ans == 3)
                {
                    result22.transform.FindChild("Ans").transform.localPosition = result22.transform.FindChild("A").transform.localPosition;
                }
                else if (wa22Ans == 2)
                {
                    result22.transform.FindChild("Ans").transform.localPosition = result22.transform.FindChild("B").transform.localPosition;
                }
                else if (wa22Ans == 1)
                {
                    result22.transform.FindChild("Ans").transform.localPosition = result22.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result22.transform.FindChild("Ans").transform.localPosition = result22.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa22Score >= 140)
            {
                result22.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result22.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result22.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result22.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result31 from wa31Score and wa31Ans using the same three bands and the same A to D
    /// marker placement.
    /// </summary>
    void setResult31()
    {
        if (wa31Score == 0)
        {
            result31.transform.FindChild("end").gameObject.SetActive(false);
            result31.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result31.transform.FindChild("end").gameObject.SetActive(true);
            // With wa31Score 270 and wa31Ans 1, end shows Hending and Ans moves to the local
            // position of C.
            if (wa31Score >= 270)
            {
                result31.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result31.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa31Ans == 3)
                {
                    result31.transform.FindChild("Ans").transform.localPosition = result31.transform.FindChild("A").transform.localPosition;
                }
                else if (wa31Ans == 2)
                {
                    result31.transform.FindChild("Ans").transform.localPosition = result31.transform.FindChild("B").transform.localPosition;
                }
                else if (wa31Ans == 1)
                {
                    result31.transform.FindChild("Ans").transform.localPosition = result31.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result31.transform.FindChild("Ans").transform.localPosition = result31.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa31Score >= 140)
            {
                result31.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result31.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result31.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result31.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result32 from wa32Score and wa32Ans; as in every panel, end is set active again in
    /// each non-zero branch, after an earlier zero score may have hidden it.
    /// </summary>
    void setResult32()
    {
        if (wa32Score == 0)
        {
            result32.transform.FindChild("end").gameObject.SetActive(false);
            result32.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result32.transform.FindChild("end").gameObject.SetActive(true);
            if (wa32Score >= 270)
            {
                result32.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result32.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa32Ans == 3)
                {
                    result32.transform.FindChild("Ans").transform.localPosition = result32.transform.FindChild("A").transform.localPosition;
                }
                else if (wa32Ans == 2)
                {
                    result32.transform.FindChild("Ans").transform.localPosition = result32.transform.FindChild("B").transform.localPosition;
                }
                else if (wa32Ans == 1)
                {
                    result32.transform.FindChild("Ans").transform.localPosition = result32.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result32.transform.FindChild("Ans").transform.localPosition = result32.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa32Score >= 140)
            {
                result32.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result32.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result32.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result32.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result41 from wa41Score and wa41Ans with the shared thresholds of 140 and 270.
    /// </summary>
    void setResult41()
    {
        if (wa41Score == 0)
        {
            result41.transform.FindChild("end").gameObject.SetActive(false);
            result41.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result41.transform.FindChild("end").gameObject.SetActive(true);
            if (wa41Score >= 270)
            {
                result41.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result41.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa41Ans == 3)
                {
                    result41.transform.FindChild("Ans").transform.localPosition = result41.transform.FindChild("A").transform.localPosition;
                }
                else if (wa41Ans == 2)
                {
                    result41.transform.FindChild("Ans").transform.localPosition = result41.transform.FindChild("B").transform.localPosition;
                }
                else if (wa41Ans == 1)
                {
                    result41.transform.FindChild("Ans").transform.localPosition = result41.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result41.transform.FindChild("Ans").transform.localPosition = result41.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa41Score >= 140)
            {
                result41.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result41.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result41.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result41.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result42 from wa42Score and wa42Ans; a negative score is not 0, so it shows Bending
    /// rather than an empty panel.
    /// </summary>
    void setResult42()
    {
        if (wa42Score == 0)
        {
            result42.transform.FindChild("end").gameObject.SetActive(false);
            result42.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result42.transform.FindChild("end").gameObject.SetActive(true);
            if (wa42Score >= 270)
            {
                result42.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result42.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa42Ans == 3)
                {
                    result42.transform.FindChild("Ans").transform.localPosition = result42.transform.FindChild("A").transform.localPosition;
                }
                else if (wa42Ans == 2)
                {
                    result42.transform.FindChild("Ans").transform.localPosition = result42.transform.FindChild("B").transform.localPosition;
                }
                else if (wa42Ans == 1)
                {
                    result42.transform.FindChild("Ans").transform.localPosition = result42.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result42.transform.FindChild("Ans").transform.localPosition = result42.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa42Score >= 140)
            {
                result42.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result42.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result42.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result42.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result51 from wa51Score and wa51Ans, following the same pattern as the other panels.
    /// </summary>
    void setResult51()
    {
        if (wa51Score == 0)
        {
            result51.transform.FindChild("end").gameObject.SetActive(false);
            result51.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result51.transform.FindChild("end").gameObject.SetActive(true);
            if (wa51Score >= 270)
            {
                result51.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result51.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa51Ans == 3)
                {
                    result51.transform.FindChild("Ans").transform.localPosition = result51.transform.FindChild("A").transform.localPosition;
                }
                else if (wa51Ans == 2)
                {
                    result51.transform.FindChild("Ans").transform.localPosition = result51.transform.FindChild("B").transform.localPosition;
                }
                else if (wa51Ans == 1)
                {
                    result51.transform.FindChild("Ans").transform.localPosition = result51.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    result51.transform.FindChild("Ans").transform.localPosition = result51.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa51Score >= 140)
            {
                result51.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result51.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result51.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result51.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }

    /// <summary>
    /// Draws result52 from wa52Score and wa52Ans; it is the last panel refreshResult draws before
    /// it picks the summary icon.
    /// </summary>
    void setResult52()
    {
        if (wa52Score == 0)
        {
            result52.transform.FindChild("end").gameObject.SetActive(false);
            result52.transform.FindChild("Ans").gameObject.SetActive(false);
        }
        else
        {
            result52.transform.FindChild("end").gameObject.SetActive(true);
            if (wa52Score >= 270)
            {
                result52.transform.FindChild("end").GetComponent<Image>().sprite = Hending;
                result52.transform.FindChild("Ans").gameObject.SetActive(true);
                if (wa52Ans == 3)
                {
                    result52.transform.FindChild("Ans").transform.localPosition = result52.transform.FindChild("A").transform.localPosition;
                }
                else if (wa52Ans == 2)
                {
                    result52.transform.FindChild("Ans").transform.localPosition = result52.transform.FindChild("B").transform.localPosition;
                }
                else if (wa52Ans == 1)
                {
                    result52.transform.FindChild("Ans").transform.localPosition = result52.transform.FindChild("C").transform.localPosition;
                }
                else
                {
                    // Any wa52Ans other than 3, 2 or 1, including the 0 read for a missing
                    // goodAns52 key, lands the marker on D.
                    result52.transform.FindChild("Ans").transform.localPosition = result52.transform.FindChild("D").transform.localPosition;
                }

            }
            else if (wa52Score >= 140)
            {
                result52.transform.FindChild("end").GetComponent<Image>().sprite = HHending;
                result52.transform.FindChild("Ans").gameObject.SetActive(false);
            }
            else
            {
                result52.transform.FindChild("end").GetComponent<Image>().sprite = Bending;
                result52.transform.FindChild("Ans").gameObject.SetActive(false);

            }
        }
    }
}
