/*
 * Level selection screen for the current mission. On each enable it reads from PlayerPrefs how
 * many levels the mission has unlocked, enables those level buttons and shows lock images on the
 * rest. A level click plays the sound, records the level in Game_Controller.selected_Level and,
 * after a further 0.1-second wait, switches to UI screen 3. Start registers this instance and the
 * level count with Game_Controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_SelectionUI : MonoBehaviour {
	public Sprite NormalSprite;
	public Sprite ClickedSprite;

	public GameObject LoadingScreen;
	public Levels_Meta[] ref_total_levels;
	public Level_Reward_Texts[] Rewarded_Texts;
	private int availableLevels;
	private int selectedMission;
	private int LevelClicked;
	private int pre_level_Clicked;
	private int current_level_Clicked;

	public Text Level_Gold_Reward;
	public Text Level_Cash_Reward;
	public Text Level_Reward_Description;


	[System.Serializable]
	public class Levels_Meta
	{
		public GameObject ref_level;
		public GameObject ref_lockImg;
	}
	[System.Serializable]
	public class Level_Reward_Texts
	{
		public string Name;
		public string L_Gold_Reward;
		public string L_Cash_Reward;
		public string L_Reward_Description;
	}

	void Start () {
		LoadingScreen.SetActive (false);
		// Both trackers start at 1, so the changeSprite call leaves them both at 1.
		current_level_Clicked = pre_level_Clicked = 1;
		changeSprite (current_level_Clicked);
		Game_Controller.Instance.ref_Level_SelectionUI = this;
		Game_Controller.Instance.totalLevels = ref_total_levels.Length;
	}

	private void OnEnable () {
		current_level_Clicked = 1;
		// The selected level falls back to 1 each time the screen opens, so a choice from an
		// earlier visit is not reused.
		Game_Controller.Instance.selected_Level = 1; 		
		selectedMission = Game_Controller.Instance.selected_Mission;
		availableLevels = getAvailableLevels (selectedMission); 
		unlockedLevels (); 
	}

	private void unlockedLevels(){ 
		for(int i = 0; i < ref_total_levels.Length; i++){ 
		
			// availableLevels is a count and i is zero-based: with a stored value of 3, buttons 0
			// to 2 are enabled and the rest locked.
			if(i < availableLevels){ 
			
				ref_total_levels [i].ref_level.GetComponent<Button> ().enabled = true; 
				ref_total_levels [i].ref_lockImg.transform.gameObject.SetActive(false);

			
			} else {
			
				ref_total_levels [i].ref_level.GetComponent<Button> ().enabled = false;
				ref_total_levels [i].ref_lockImg.transform.gameObject.SetActive(true);
			 
			}
		
		}
	} 

	// Update is called once per frame
	void Update () {

	}

	private int getAvailableLevels(int selectedMission){
		// For mission 2 the key is "Mission2Levels"; a key that was never written gives 1, leaving
		// only the first level open.
		return PlayerPrefs.GetInt ("Mission" + selectedMission + "Levels", 1); 
	}

	// level button clicked
	public void ButtonClicked(int levelNO)
	{
		StartCoroutine(buttonClick(levelNO));
	}

	private IEnumerator buttonClick(int level_NO)
	{
		Game_Controller.Instance.ref_soundController._BtnSound();
		yield return new WaitForSeconds(0.1f);
		changeSprite (level_NO);
		LevelClicked = level_NO;
		Game_Controller.Instance.selected_Level = level_NO; 

		// Reuses the Next branch, which waits another 0.1 seconds, so a level tap reaches screen 3
		// about 0.2 seconds after the click.
		StartCoroutine (BasicButtonClicked ("Next"));
	}


	private void changeSprite(int levelno){
		// Only shifts the current value into the previous one; no sprite is assigned here.
		pre_level_Clicked = current_level_Clicked;
		current_level_Clicked = levelno;
	}

	public void BasicButtonClick(string name)
	{
		StartCoroutine(BasicButtonClicked(name));
	}

	void showInterstitial()
	{
	}

	private IEnumerator BasicButtonClicked(string name)
	{

		yield return new WaitForSeconds(0.1f);

		switch (name)
		{

		case "Next":
				Game_Controller.Instance.ref_UIScreens.setScreen (3);
			break;

		default:
			break;

		}
	}
}
