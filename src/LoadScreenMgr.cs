/*
 * Carries a requested screen name across loads of the Story scene and opens that screen under the
 * canvas on start. LoadSceen stores the name in static defaultScreen and reloads Story. Start
 * removes the other surviving instance, then shows introScr or activates only the canvas child
 * with that name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreenMgr : MonoBehaviour
{
	public Transform canvas;

	public GameObject introScr;
	public GameObject StoryBRINEBEXScr;

	/// <summary>
	/// Static, so the name outlives the scene reload; empty leaves the canvas as the scene built
	/// it.
	/// </summary>
	public static string defaultScreen = string.Empty;

	void Awake ()
	{
		// Keeps this object across loads, which is why Start must remove duplicates.
		DontDestroyOnLoad(this);
	}

	public void LoadSceen(string screenName)
	{
		Debug.Log("sc name"+screenName);
		defaultScreen = screenName;
		Application.LoadLevel("Story");
	}

	public void LoadSceenNewEnding()
	{
		Application.LoadLevel("NewEnding1");
	}

	public void setDeaultScreen(string screenName)
	{
		defaultScreen = screenName;
	}

	// Use this for initialization
	void Start ()
	{
        LoadScreenMgr localObjDup = System.Array.Find(FindObjectsOfType<LoadScreenMgr>(), mgr => mgr != this);
		// Destroys the other LoadScreenMgr kept from an earlier load, so the one running Start survives.
		if (localObjDup != null)
		{
			Destroy(localObjDup.gameObject);
		} 

		Debug.Log("defaultScreen: "+defaultScreen);
		
		if(defaultScreen.Equals("introScr"))
		{
			introScr.SetActive(true);
			StoryBRINEBEXScr.SetActive(false);
		}else if(!defaultScreen.Equals(string.Empty))
		{
			Transform defaultScreenObj=null;

			if (canvas != null) {
				defaultScreenObj = canvas.FindChild (defaultScreen);
			}
			// If no child has that name, every screen is left as it was.
			if (defaultScreenObj != null) {
				for (int j = 0; j < canvas.childCount; j++)
				{
					canvas.GetChild(j).gameObject.SetActive (false);
				}
				canvas.FindChild (defaultScreen).gameObject.SetActive (true);
			}
		}

	}

	// Update is called once per frame
	void Update () {

	}
}
