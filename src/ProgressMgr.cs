/*
 * Shows chapter progress. SetProGress reads the saved question number for storyMgr.waNo, treats 0
 * as 1, puts it on the slider and shows the matching sprite among ques1 to ques9.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressMgr : MonoBehaviour {
	public StoryMgr storyMgr;
	public Slider progressSlider;
	public Image proGressImage;
	public Sprite ques1;
	public Sprite ques2;
	public Sprite ques3;
	public Sprite ques4;
	public Sprite ques5;
	public Sprite ques6;
	public Sprite ques7;
	public Sprite ques8;
	public Sprite ques9;

	// Use this for initialization
	void Start () {
		// Disabling the Slider stops the player dragging it; code can still set its value.
		progressSlider.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetProGress(){
		Debug.Log("SetProGress");
		// Keyed per chapter, e.g. "nowQuesNo11" for waNo 11; a missing key reads 0.
		int nowQuesNo=PlayerPrefs.GetInt("nowQuesNo"+storyMgr.waNo);

		// Zero is what a missing key reads, so an unstarted chapter shows question 1.
		if(nowQuesNo==0)
		{
			nowQuesNo=1;
		}

		progressSlider.value=nowQuesNo;

		// A number outside 1 to 9 still goes to the slider but leaves the sprite unchanged.
		if(nowQuesNo==1){
			proGressImage.sprite=ques1;
		}else if(nowQuesNo==2){
			proGressImage.sprite=ques2;
		}else if(nowQuesNo==3){
			proGressImage.sprite=ques3;
		}else if(nowQuesNo==4){
			proGressImage.sprite=ques4;
		}else if(nowQuesNo==5){
			proGressImage.sprite=ques5;
		}else if(nowQuesNo==6){
			proGressImage.sprite=ques6;
		}else if(nowQuesNo==7){
			proGressImage.sprite=ques7;
		}else if(nowQuesNo==8){
			proGressImage.sprite=ques8;
		}else if(nowQuesNo==9){
			proGressImage.sprite=ques9;
		}
	}
}
