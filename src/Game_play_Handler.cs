/*
 * Runs one level scene. On start it registers with Game_Controller, shows the walker of the
 * selected level or sets up endless mode, and may pause on a starting dialog. Update watches the
 * stored arrows, pauses play when they run out and fills the stop gauge. The first of
 * GameCompleted or GameFailed to run locks the status to Complete, and 3 seconds later it opens
 * the win or fail panel and requests an ad. ButtonClicked handles UI buttons by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public class Game_play_Handler : MonoBehaviour
{
	public GameObject ref_LoadingScreen;
	/// <summary>
	/// Index 0 is the pause panel, 1 the completion panel and 2 the failure panel.
	/// </summary>
	public GameObject[] ref_gameStatusPanel;
	[Space]
	public GameStatus ref_gameStatus;
	[Space]
	public AudioSource ref_Audio_Source;
	/// <summary>
	/// Indexed by level minus one, or by Endless_Walker_Counter in endless mode.
	/// </summary>
	public GameObject[] ref_level_walkers;
	int current_Level;
	/// <summary>
	/// Holds the walker's vertical speed while Stop freezes it, until callmewithdelay restores it.
	/// </summary>
	float temp_speed;
	public GameObject ref_stop_button;
	public GameObject ref_stop_amount;
	public Text ref_Arrow_Counter;
	[HideInInspector]
	public bool is_Endless;
	[HideInInspector]
	public int Endless_Walker_Counter;
	[Space]
	public Text ref_Level_Score;
	public Text ref_best_Score;
	public GameObject ref_Starting_Dialoug;
	public GameObject ref_Empty_Arrow_Dialouge;
	/// <summary>
	/// None means play is in progress. Complete blocks further result handling and pausing.
	/// </summary>
	public enum GameStatus
	{
		None,
		Running,
		Complete
	}

	private void Awake()
	{
		// Every walker is hidden; set_basic_Setting shows the one of the selected level.
		for (int i = 0; i < this.ref_level_walkers.Length; i++)
		{
			this.ref_level_walkers[i].SetActive(false);
		}
	}

	private void Start()
	{
		for (int i = 0; i < this.ref_gameStatusPanel.Length; i++)
		{
			this.ref_gameStatusPanel[i].SetActive(false);
		}
		// Game_Over_Script reaches this instance through this field.
		Singleton<Game_Controller>.Instance.ref_GP_Handler = this;
		this.current_Level = Singleton<Game_Controller>.Instance.selected_Level;
		// The dialog shows only when the counter is 0 or 5 and the level is 0, 1, 2, 11 or 12. A
		// timeScale of 0 freezes play until the "OK" button restores it.
		if (PlayerPrefs.GetInt("startD", 0) == 0 || PlayerPrefs.GetInt("startD", 0) == 5)
		{
			switch (this.current_Level)
			{
			case 0:
				this.ref_Starting_Dialoug.SetActive(true);
				Time.timeScale = 0f;
				break;
			case 1:
				this.ref_Starting_Dialoug.SetActive(true);
				Time.timeScale = 0f;
				break;
			case 2:
				this.ref_Starting_Dialoug.SetActive(true);
				Time.timeScale = 0f;
				break;
			case 12:
				this.ref_Starting_Dialoug.SetActive(true);
				Time.timeScale = 0f;
				break;
			case 11:
				this.ref_Starting_Dialoug.SetActive(true);
				Time.timeScale = 0f;
				break;
			}
		}
        Debug.Log("current level no is " + this.current_Level);
		// Every start counts, so the dialog shows again at 5 and the count restarts after 11.
		if (PlayerPrefs.GetInt("startD", 0) > 10)
		{
			PlayerPrefs.SetInt("startD", 0);
		}
		else
		{
			PlayerPrefs.SetInt("startD", PlayerPrefs.GetInt("startD", 0) + 1);
		}
		this.set_basic_Setting();
		// The banner is shown only once "adno" exceeds 15. The same gate guards HideBanner below.
		if (PlayerPrefs.GetInt("adno", 0) > 15)
		{
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowBanner();
		}
	}

	private void set_basic_Setting()
	{
        Debug.Log("The current level is ===>> " + Singleton<Game_Controller>.Instance.selected_Level);
		this.current_Level = Singleton<Game_Controller>.Instance.selected_Level;
		this.ref_stop_amount.gameObject.GetComponent<Image>().fillAmount = 0f;
		// Level 12 is endless. For example, 12 - 1 == 11 hides the stop button and picks the
		// walker by counter instead of by level.
		if (this.current_Level - 1 == 11)
		{
			this.is_Endless = true;
			this.Endless_Walker_Counter = 0;
			this.ref_stop_button.SetActive(false);
			this.EndLess_Called();
			return;
		}
		this.is_Endless = false;
		this.ref_stop_button.SetActive(true);
		// Level 1 shows element 0. Awake has already hidden every walker.
		this.ref_level_walkers[this.current_Level - 1].SetActive(true);
	}

	public void EndLess_Called()
	{
        Debug.Log("Endless walker counter is " + this.Endless_Walker_Counter + "  total length is " + this.ref_level_walkers.Length);
		// Clamps to the last index. For example, with 6 walkers and a counter of 9, walker 5 is
		// shown.
		if (this.Endless_Walker_Counter >= this.ref_level_walkers.Length - 1)
		{
			this.Endless_Walker_Counter = this.ref_level_walkers.Length - 1;
		}
		this.ref_level_walkers[this.Endless_Walker_Counter].SetActive(true);
	}

	private void Update()
	{
		if (Singleton<Game_Controller>.Instance.stop_once && Singleton<Game_Controller>.Instance.total_Arrow() != 0)
		{
			// 0.18181819 per second fills the gauge to about 1 after 5.5 seconds, which matches
			// the delay before callmewithdelay.
			this.ref_stop_amount.gameObject.GetComponent<Image>().fillAmount += 0.18181819f * Time.deltaTime;
		}
		// Outside endless mode this runs every frame while arrows are at or below zero, so the
		// walker's vertical speed stays at zero.
		if (Singleton<Game_Controller>.Instance.total_Arrow() <= 0 && !this.is_Endless)
		{
			this.ref_Empty_Arrow_Dialouge.SetActive(true);
			Singleton<Game_Controller>.Instance.stop_once = true;
			this.ref_level_walkers[this.current_Level - 1].gameObject.GetComponent<Flying_Handling>().vertical_speed = 0f;
		}
		if (!this.is_Endless)
		{
			this.ref_Arrow_Counter.text = string.Empty + Singleton<Game_Controller>.Instance.total_Arrow();
			this.ref_Arrow_Counter.fontSize = 45;
		}
		else
		{
			this.ref_Arrow_Counter.text = "∞";
			this.ref_Arrow_Counter.fontSize = 55;
		}
		// Escape opens the same pause as the "Pause" button, but only during play and while the
		// pause panel is closed, so holding the key does not repeat it.
		if (Input.GetKey(KeyCode.Escape) && this.ref_gameStatus.Equals(GameStatus.None) && !this.ref_gameStatusPanel[0].activeSelf)
		{
			if (PlayerPrefs.GetInt("adno", 0) > 15)
			{
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
			}
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
			Time.timeScale = 0f;
			this.ref_gameStatusPanel[0].SetActive(true);
		}
	}

	public void GameCompleted()
	{
		if (this.ref_gameStatus.Equals(GameStatus.Complete))
		{
			return;
		}
		// The reward is selected_Level × 150; for example, level 4 adds 600 to "Gold".
		PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold", 0) + Singleton<Game_Controller>.Instance.selected_Level * 150);
		this.ref_Level_Score.text = "Your Score is " + Singleton<Game_Controller>.Instance.selected_Level * 150;
		this.ref_gameStatus = GameStatus.Complete;
		// Uses the current selected_Level, before "Next" increments it.
		Singleton<Game_Controller>.Instance.unlockNextLevel();
		// Invoke is called by method name and runs on scaled time, so it waits while timeScale is
		// 0.
		Invoke("GameComplete", 3f);
	}

	public void GameFailed()
	{
		if (this.ref_gameStatus.Equals(GameStatus.Complete))
		{
			return;
		}
		// The best-score text is visible only in endless mode, but the "best" key is updated in
		// every mode from Endless_Walker_Counter.
		if (this.is_Endless)
		{
			this.ref_best_Score.enabled = true;
		}
		else
		{
			this.ref_best_Score.enabled = false;
		}
		// A stored best of 0 counts as no record. For example, with best 4 and a counter of 6, the
		// new-best branch stores 6.
		if (PlayerPrefs.GetInt("best", 0) == 0)
		{
			this.ref_best_Score.text = "Your Best Score is " + this.Endless_Walker_Counter;
			PlayerPrefs.SetInt("best", this.Endless_Walker_Counter);
		}
		else if (this.Endless_Walker_Counter > PlayerPrefs.GetInt("best", 0))
		{
			this.ref_best_Score.text = "Your New Best Score is " + this.Endless_Walker_Counter;
			PlayerPrefs.SetInt("best", this.Endless_Walker_Counter);
		}
		else
		{
			this.ref_best_Score.text = "Your Score is " + this.Endless_Walker_Counter + " Best Score is " + PlayerPrefs.GetInt("best", 0);
		}
		this.ref_gameStatus = GameStatus.Complete;
		Invoke("GameFail", 3f);
	}

	private void GameComplete()
	{
		this.ref_gameStatusPanel[1].SetActive(true);
		if (PlayerPrefs.GetInt("adno", 0) > 15)
		{
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
		}
		GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_rewarded_Video_Admob_Unity();
	}

	private void GameFail()
	{
		this.ref_gameStatusPanel[2].SetActive(true);
		if (PlayerPrefs.GetInt("adno", 0) > 15)
		{
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
		}
		GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_rewarded_Video_Admob_Unity();
	}

	public void ResetTime()
	{
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Names come from the UI buttons. Unmatched names, "show_text", "hide_text" and "reward" do
	/// nothing.
	/// </summary>
	public void ButtonClicked(string name)
	{
        Debug.Log("bt clicked");
		switch (name)
		{
		case "Pause":
			if (this.ref_gameStatus.Equals(GameStatus.None))
			{
				if (PlayerPrefs.GetInt("adno", 0) > 15)
				{
					GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
				}
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
				Time.timeScale = 0f;
				this.ref_gameStatusPanel[0].SetActive(true);
			}
			break;
		case "Resume":
			Time.timeScale = 1f;
			this.ref_gameStatusPanel[0].SetActive(false);
			break;
		case "Home":
			if (PlayerPrefs.GetInt("adno", 0) > 15)
			{
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			}
			Time.timeScale = 1f;
			// Only shows the loading screen; the scene is not changed here.
			this.ref_LoadingScreen.SetActive(true);
			break;
		case "Restart":
			Time.timeScale = 1f;
			if (PlayerPrefs.GetInt("adno", 0) > 15)
			{
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().show_custom_Video();
			}
			// Reloads the current scene, so Start runs again and reads selected_Level.
			SceneManager.LoadScene(Application.loadedLevelName);
			break;
		case "Next":
			if (PlayerPrefs.GetInt("adno", 0) > 15)
			{
				GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().HideBanner();
				ShowOptions showOptions = new ShowOptions();
				showOptions.resultCallback = delegate (ShowResult result)
				{
					Debug.Log(result.ToString());
				};
				Advertisement.Show(null, showOptions);
			}
			Time.timeScale = 1f;
			this.ref_LoadingScreen.SetActive(true);
			// Increments the level before reloading, so the new scene's Start shows the next
			// walker. No upper bound is checked here.
			Singleton<Game_Controller>.Instance.selected_Level++;
			SceneManager.LoadScene(Application.loadedLevelName);
			break;
		case "Skip":
			Time.timeScale = 1f;
			break;
		case "Stop":
			// Starts a rewarded ad and freezes the walker for 5.5 seconds. The button is disabled,
			// so Stop works once per scene load.
			this.ShowRewardedVideo();
			Singleton<Game_Controller>.Instance.stop_once = true;
			this.ref_stop_button.gameObject.GetComponent<Button>().interactable = false;
			this.temp_speed = this.ref_level_walkers[this.current_Level - 1].gameObject.GetComponent<Flying_Handling>().vertical_speed;
			this.ref_level_walkers[this.current_Level - 1].gameObject.GetComponent<Flying_Handling>().vertical_speed = 0f;
			Invoke("callmewithdelay", 5.5f);
			break;
		case "OK":
			this.ref_Starting_Dialoug.SetActive(false);
			Time.timeScale = 1f;
			break;
		case "show_text":
			break;
		case "hide_text":
			break;
		case "reward":
			break;
		}
	}

	private void callmewithdelay()
	{
		// Clearing stop_once stops the gauge from filling.
		Singleton<Game_Controller>.Instance.stop_once = false;
		this.ref_level_walkers[this.current_Level - 1].gameObject.GetComponent<Flying_Handling>().vertical_speed = this.temp_speed;
	}

	private void ShowRewardedVideo()
	{
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = this.HandleShowResult;
		Advertisement.Show("rewardedVideo", showOptions);
	}

	private void HandleShowResult(ShowResult result)
	{
		// Only a finished video passes 150 to Set_Total_Gold. A skipped video returns without a
		// reward, and a failed one only logs.
		if (result == ShowResult.Finished)
		{
            Debug.Log("Video completed - Offer a reward to the player");
			Singleton<Game_Controller>.Instance.ref_Store_Inventory.Set_Total_Gold(150);
		}
		else
		{
			if (result == ShowResult.Skipped)
			{
                Debug.LogWarning("Video was skipped - Do NOT reward the player");
				return;
			}
			if (result == ShowResult.Failed)
			{
                Debug.LogError("Video failed to show");
			}
		}
	}
}
