/*
 * Shows or hides the pause button, progress slider and progress image as one of four combinations.
 * Callers set showStt and then call ChangeShowStatus to apply it. Start applies noShow, which
 * hides all three.
 */
using UnityEngine;

public class ShowStatusMgr : MonoBehaviour
{
    public ProgressMgr proGressMgr;
    public PauseMgr pauseMgr;
    public ShowStatus showStt;
    public enum ShowStatus
    {
        pause,
        pauseAndSlider,
        sliderAndImage,
        noShow,

    }

    public static bool isEndScrenario = false;
    // Use this for initialization
    void Start()
    {
        showStt = ShowStatus.noShow;
        ChangeShowStatus();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeShowStatus()
    {
        switch (showStt)
        {
            case ShowStatus.pause:

                pauseMgr.pauseBtn.SetActive(true);
                proGressMgr.progressSlider.gameObject.SetActive(false);
                proGressMgr.proGressImage.gameObject.SetActive(false);
                break;
            case ShowStatus.pauseAndSlider:
                pauseMgr.pauseBtn.SetActive(true);
                // SetProGress runs before the slider is shown, in both states that show it.
                proGressMgr.SetProGress();
                proGressMgr.progressSlider.gameObject.SetActive(true);
                proGressMgr.proGressImage.gameObject.SetActive(false);
                break;
            case ShowStatus.sliderAndImage:
                pauseMgr.pauseBtn.SetActive(false);
                proGressMgr.SetProGress();
                proGressMgr.progressSlider.gameObject.SetActive(true);
                proGressMgr.proGressImage.gameObject.SetActive(true);
                break;
            case ShowStatus.noShow:
                // Unity's bool test is false for a missing or destroyed GameObject, so the state
                // Start applies still runs when pauseBtn is absent.
                if (pauseMgr.pauseBtn)
                {
                    pauseMgr.pauseBtn.SetActive(false);

                }
                proGressMgr.progressSlider.gameObject.SetActive(false);
                proGressMgr.proGressImage.gameObject.SetActive(false);
                break;
            // Reached only for a value outside the four members, such as a cast int, and hides all
            // three just as noShow does.
            default:
                pauseMgr.pauseBtn.SetActive(false);
                proGressMgr.progressSlider.gameObject.SetActive(false);
                proGressMgr.proGressImage.gameObject.SetActive(false);
                break;
        }
    }
}
