/*
 * Main menu controller. Awake counts menu loads in the adno preference and requests ads from the
 * Admob object. Start registers with Game_Controller, hides the dialogs and grants a one-time
 * starter bundle. ButtonClicked routes named buttons to dialogs or UI screens after a 0.1-second
 * delay. OnEnable and OnDisable pair their calls to the top bar's ChangeButton, so it is toggled
 * when the menu hides and again when it returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


public class MainMenuUI : MonoBehaviour {
	public GameObject SettingDialouge;
	public GameObject ExitDialouge;
	public GameObject removeAdsButton;
	public GameObject Daily_Panel;
	private bool enable;
	public GameObject Video_Dialouge;
	public GameObject Language_Pannel;

	public bool isplaypressed = false;

	public void ButtonClicked(string name)
	{
		StartCoroutine(buttonClick(name));
	}

	void showInterstitial()
	{
	}

	private IEnumerator buttonClick(string name)
	{
		// Exit gets no click sound here; the exit panel plays its own when its buttons are
		// pressed.
		if (name != "Exit")
		{
			Game_Controller.Instance.ref_soundController._BtnSound();
		}
		yield return new WaitForSeconds(0.1f);

		switch (name)
		{
		case "Play":
			Game_Controller.Instance.ref_UIScreens.setScreen (2);
			break;

		case "Endless":
			// Endless mode forces level 12 and goes straight to screen 3, skipping screen 2.
			Game_Controller.Instance.selected_Level = 12;
			Game_Controller.Instance.ref_UIScreens.setScreen (3);
			break;

		case "MoreApps":
			break;

		case "RateUs":
			break;

		case "Setting":
			SettingDialouge.SetActive (true);
			break;
		case "FreeCoins":
			Video_Dialouge.SetActive (true);
			break;
		case "Exit":		
			ExitDialouge.SetActive (true);
			break;	
		case "Daily_Reward":
			Daily_Panel.SetActive (true);
			break;	
		case "Game_Featured":
			break;	
		case "Language":
			Game_Controller.Instance.ref_UIScreens.setScreen (6);
			break;

		default:
			break;
		}
	}

	void OnEnable()
	{

		// enable is only set by OnDisable, so the first enable does not call ChangeButton; each
		// later re-enable undoes the call made when the menu was disabled.
		if (enable) {
			Game_Controller.Instance.ref_TopBarUI.ChangeButton ();
			enable = false;
			Debug.Log ("OnEnalbe called "); 

		}

		isplaypressed = false;
		Language_Pannel.SetActive (false);

	} 

	void OnDisable()
	{ 
		Game_Controller.Instance.ref_TopBarUI.ChangeButton (); 
		enable = true;
	} 

	void Awake () {

		// Runs once per menu Awake, and the count keeps growing across sessions because it is
		// stored in PlayerPrefs. Banners are requested once the count passes 15, while Exit_Screen
		// shows one once it passes 10.
		PlayerPrefs.SetInt("adno", PlayerPrefs.GetInt("adno",0) + 1 );

		if (PlayerPrefs.GetInt("adno",0) > 15)
		{
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestBanner();

		}


		GameObject ad = GameObject.Find("Admob");
		ad.GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		ad.GetComponent<GoogleMobileAdsDemoScript>().RequestRewardBasedVideo();

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
	
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		}
		else {
			Debug.Log("Platform not supported");
		}
	}
	
	// Use this for initialization
	void Start () {
		Game_Controller.Instance.ref_MainMenuUI = this;


		Video_Dialouge.SetActive (false);
		SettingDialouge.SetActive (false);
		ExitDialouge.SetActive (false);
		Game_Controller.Instance.ref_soundController.Play_backGroundMusic();


		// once1 guards the starter bundle of 50 arrows and 200 gold, so it is granted only until
		// that preference has been written.
		if (PlayerPrefs.GetInt ("once1", 0) == 0)
		{
			Game_Controller.Instance.Add_Arrow (50);
			Game_Controller.Instance.ref_Store_Inventory.Set_Total_Gold (200);
			PlayerPrefs.SetInt ("once1", 1);
		}

	}

	void ShowChart()
	{
		Debug.Log ("showing chart boost "); 
	}

	#region Connection
	/// <summary>
	/// Checks for a connection.
	/// Pings a public address for a few seconds and prints whether it answered.
	/// </summary>
	IEnumerator CheckForConnection() {
		Ping ping = new Ping ("8.8.8.8");
		float startTime = Time.time;
		// Waits the full eight seconds in 0.1-second steps and checks the ping only once
		// afterwards, so even a quick reply takes eight seconds to report.
		while (Time.time < startTime + 8) {
			yield return new WaitForSeconds (0.1f);
		}
		if (ping.isDone)
			print ("Connected!");
		else
			print ("Not Connected!");
	}

	#endregion


}
