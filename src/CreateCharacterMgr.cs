/*
 * Runs a character-creation screen: two buttons pick a gender, a flip animation swaps the preview
 * picture, and a final step copies the name, gender icons and preview into a second display and
 * saves the gender. setGender records the choice and raises isChangeGender. Update then turns
 * CharaImageSelecting about Y frame by frame, swapping its sprite at the halfway point.
 * setInputedCharaInfor reads isMale and the preview sprite as they stand. It stores "isMale" as 1
 * or 0, which GameMgr.LoadLevel and PauseMgr.RestartStory read to choose scenes.
 */
using UnityEngine;
using UnityEngine.UI;


public class CreateCharacterMgr : MonoBehaviour {
	/// <summary>
	/// male and female are the highlighted gender icons; the default pair below are the dimmed
	/// ones.
	/// </summary>
	public Sprite male;
	public Sprite female;

	public Sprite maledefault;
	public Sprite femaledefault;

	public Sprite maleChara;
	public Sprite femaleChara;

	public InputField inputName;
	public Text inputedName;

	public Transform genderIcon;

	public Image CharaImageSelecting;
	public Image CharaImageSelected;

	public GameObject oplwfboy;
	public GameObject oplwfgirl;

	public bool isMale=true;
	/// <summary>
	/// True only while the flip animation in Update is running.
	/// </summary>
	private bool isChangeGender;

	public Button buttonMale;
	public Button buttonFemale;


	// Use this for initialization
	void Start () {
		buttonMale.image.color = new Color (1, 1, 1);
		buttonFemale.image.color = new Color (0.5f, 0.5f, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (isChangeGender)
		{
			// Both gender buttons stay locked until the flip ends, so isMale cannot change
			// mid-animation.
			buttonMale.interactable=false;
			buttonFemale.interactable=false;
			// Trace from 0: y rises 5° a frame to about 90. The else branch then jumps to 270 and
			// swaps the sprite while the image is edge-on. Then 3° a frame runs 270 to 351, and
			// the ≥350 check snaps y back to 0.
			if (CharaImageSelecting.transform.eulerAngles.y < 90)
			{
				CharaImageSelecting.transform.Rotate (-Vector3.down * 5);
			}else if (CharaImageSelecting.transform.eulerAngles.y >= 270)
			{
				CharaImageSelecting.transform.Rotate(-Vector3.down*3);
				if(CharaImageSelecting.transform.eulerAngles.y>=350){
					CharaImageSelecting.transform.eulerAngles = new Vector3(0,0,0);
					isChangeGender = false;

					buttonMale.interactable=true;
					buttonFemale.interactable=true;
				}

			}else
			{
				CharaImageSelecting.transform.eulerAngles = new Vector3(0,270,0);
				CharaImageSelecting.sprite = isMale?maleChara:femaleChara;
			}
		}
	}

	public void setGender(bool gender)
	{
		// Picking the gender already chosen only recolors the buttons, with no flip.
		if(gender!=isMale){
			isMale = gender;
			isChangeGender = true;
		}		
		if (gender) {
			buttonMale.image.color = new Color (1, 1, 1);
			buttonFemale.image.color = new Color (0.5f, 0.5f, 0.5f);
		} else {
			buttonMale.image.color = new Color (0.5f, 0.5f, 0.5f);
			buttonFemale.image.color = new Color (1, 1, 1);
		}

	}

	//　ゲートのキャラ画像とキャラ名を設定する
	public void setInputedCharaInfor()
	{
		inputedName.text = (inputName.text == null || string.Empty.Equals(inputName.text)) ? string.Empty : inputName.text;
		if (isMale) {
			genderIcon.FindChild ("Image_Man").gameObject.GetComponent<Image> ().sprite = male;
			genderIcon.FindChild ("Image_Lady").gameObject.GetComponent<Image> ().sprite = femaledefault;
			genderIcon.FindChild ("Image_Man").gameObject.GetComponent<Image> ().color = new Color (1, 1, 1);
			genderIcon.FindChild ("Image_Lady").gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
		} else {
			genderIcon.FindChild ("Image_Lady").gameObject.GetComponent<Image> ().sprite = female;
			genderIcon.FindChild ("Image_Man").gameObject.GetComponent<Image> ().sprite = maledefault;
			genderIcon.FindChild ("Image_Lady").gameObject.GetComponent<Image> ().color = new Color (1, 1, 1);
			genderIcon.FindChild ("Image_Man").gameObject.GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f);
		}
		// The preview takes the new gender's sprite only at the flip's midpoint in Update.
		CharaImageSelected.sprite = CharaImageSelecting.sprite;

		if (isMale) {
			PlayerPrefs.SetInt ("isMale", 1);
		} else {
			PlayerPrefs.SetInt ("isMale", 0);
		}
	}

	public void confirmCharaInfo()
	{
		
	}




}
