/*
 * Sends the player from the ending to the 05_Home scene, either straight away or after opening a
 * YouTube address with Application.OpenURL, and can start a web view through UYoutubePlugins.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEndingManager : MonoBehaviour {

    [SerializeField]
    private GameObject rawImage;

    [SerializeField]
    private Button doneBtn;

    [SerializeField]
    private Image blackBG;

    /// <summary>
    /// As a serialized public field, any value set in the Inspector replaces this initializer.
    /// </summary>
    public string URLVideoYoutube = "https://www.youtube.com/embed/BlCv5DT6vFA?autoplay=1&autohide=1&controls=0&rel=0&showinfo=0&playsinline=0&modestbranding=1&cc_load_policy%20=%201";

    public string youtubeID;

    public void StartWebView()
    {
        Debug.Log("Start webview ");
        UYoutubePlugins.StartWebview();
    }

    public void StartYoutube()
    {
        Application.OpenURL(URLVideoYoutube);
        Debug.Log("Start youtube");
        // Home loads as soon as OpenURL returns, without waiting for the video.
        OnDoneYoutube();
    }

    private void OnYoutubeClose(string message)
    {
        Debug.Log("Close youtube");
    }

    public void OnDoneYoutube()
    {
        var obj = GameObject.Find("LoadScreen");
        // An existing LoadScreen is reused; otherwise a new one gets LoadScreenMgr attached before
        // loading.
        if (obj != null)
        {
            obj.GetComponent<LoadScreenMgr>().LoadSceen("05_Home");
        }
        else
        {
            /*create obj and load scene */
            obj = new GameObject("LoadScreen");
            obj.AddComponent<LoadScreenMgr>();
            obj.GetComponent<LoadScreenMgr>().LoadSceen("05_Home");
        }
    }
}
