/*
 * Holds the shared scene references and the selected mission and level, and keeps progress in
 * PlayerPrefs: the unlocked mission count, an unlocked level count per mission, and the arrow
 * count under "ta". Other scripts reach it through Singleton<Game_Controller>.Instance.
 * Game_play_Handler registers itself in ref_GP_Handler and calls unlockNextLevel after a win.
 * Update copies the stored arrow count into total_Arrows every frame.
 */
using System;
using UnityEngine;

public class Game_Controller : Singleton<Game_Controller>
{
	public Flying_Handling ref_flying_Handling;
	[Space]
	public level_Meta_Handler ref_level_meta_handler;
	public Game_play_Handler ref_GP_Handler;
	[Space]
	public Sound_Controller ref_soundController;
	[Space]
	public Constants ref_Constants;
	public UIScreens ref_UIScreens;
	public Mission_SelectionUI ref_Mission_SelectionUI;
	public Level_SelectionUI ref_Level_SelectionUI;
	public Store_Inventroy ref_Store_Inventory;
	public Store_ScreenUI ref_Store_ScreenUI;
	public MainMenuUI ref_MainMenuUI;
	public TopBarUI ref_TopBarUI;
	public UI_helpingHand ref_UIHelpingHand;
	public int totalMissions;
	public int totalLevels;
	/// <summary>
	/// These are 1-based. selected_Mission forms part of the PlayerPrefs level key, and
	/// Game_play_Handler uses selected_Level minus one as a walker index.
	/// </summary>
	public int selected_Mission = 1;
	public int selected_Level = 1;
	[Space]
	public UI_Theme ref_UI_Theme_Meta;
	public Language_Handler ref_Language_Handler;
	public int total_Guns = 5;
	public int active_Car_no;
	public int default_gun = 1;
	public int active_weapon_no;
	public bool stop_once;
	public int total_Arrows;
	public int Ran_BG_No;

	private int getAvailableMissions()
	{
		return PlayerPrefs.GetInt("UnlockedMissions", 1);
	}

	private int getTotalMissions()
	{
		return this.totalMissions;
	}

	/// <summary>
	/// Reads "Mission&lt;n&gt;Levels", which defaults to 1, and caps it at totalLevels. For
	/// example, with mission 2 storing 9 and totalLevels 7, this returns 7.
	/// </summary>
	private int getAvailableLevels()
	{
		int levels = PlayerPrefs.GetInt("Mission" + this.selected_Mission + "Levels", 1);
		if (levels >= this.getTotalLevels())
		{
			levels = this.getTotalLevels();
		}
		return levels;
	}

	private int getTotalLevels()
	{
		return this.totalLevels;
	}

	private void unlockNextMission()
	{
		// A missing key reads 1, as in getAvailableMissions. The result is capped at the number of
		// mission entries.
		int missions = PlayerPrefs.GetInt("UnlockedMissions", 1);
		missions++;
		if (missions >= Singleton<Game_Controller>.Instance.ref_Mission_SelectionUI.ref_total_missions.Length)
		{
			missions = Singleton<Game_Controller>.Instance.ref_Mission_SelectionUI.ref_total_missions.Length;
		}
		PlayerPrefs.SetInt("UnlockedMissions", missions);
	}

	/// <summary>
	/// Writes index directly, with no cap, unlike unlockNextMission.
	/// </summary>
	public void unlockMissionNO(int index)
	{
		PlayerPrefs.SetInt("UnlockedMissions", index);
	}

	public void unlockNextLevel()
	{
		Debug.Log(" SELECTED LEVEL IS " + this.selected_Level + "Total Level" + this.getAvailableLevels());
		// Finishing level 5 of the newest unlocked mission, when it is not the last mission, only
		// unlocks the next mission and writes no level count.
		if (this.selected_Level == 5 && this.selected_Mission == this.getAvailableMissions() && this.selected_Mission < this.getTotalMissions())
		{
			this.unlockNextMission();
			return;
		}
		// Only replaying the highest unlocked level advances progress. For example, with 3 stored
		// and level 3 won, 4 is stored if totalLevels is above 3. Winning an earlier level changes
		// nothing.
		if (this.selected_Level == this.getAvailableLevels())
		{
            Debug.Log("selected_Level" + this.selected_Level + "getTotalLevels" + this.getTotalLevels() + "selected_Mission" + this.selected_Mission
				+ "avaialbe Missions" + this.getAvailableMissions() + "selected_Mission" + this.selected_Mission + "Get Total MIssion" + this.getTotalMissions());
			if (this.selected_Level == this.getTotalLevels() && this.selected_Mission == this.getAvailableMissions() && this.selected_Mission < this.getTotalMissions())
			{
				this.unlockNextMission();
				return;
			}
			if (this.selected_Level >= this.getTotalLevels())
			{
				this.selected_Level = this.getTotalLevels();
				PlayerPrefs.SetInt("Mission" + this.selected_Mission + "Levels", this.selected_Level);
                return;
            }
            else
            {
                PlayerPrefs.SetInt("Mission" + this.selected_Mission + "Levels", this.selected_Level + 1);
            }
		}
	}

    private void Awake()
    {
        // The integer Range excludes its maximum, so this yields 0 to 7.
        this.Ran_BG_No = UnityEngine.Random.Range(0, 8);
    }

    private void Start()
	{
	}

	private void Update()
	{
		// Read again every frame so that total_Arrows follows Add_Arrow and Consume_Arrow.
		this.total_Arrows = this.total_Arrow();
	}

	public void Consume_Arrow(int no)
	{
		// The count is not clamped. Game_play_Handler treats any value at or below zero as out of
		// arrows.
		PlayerPrefs.SetInt("ta", PlayerPrefs.GetInt("ta", 0) - no);
	}

	public void Add_Arrow(int no)
	{
		PlayerPrefs.SetInt("ta", PlayerPrefs.GetInt("ta", 0) + no);
	}

	public int total_Arrow()
	{
		return PlayerPrefs.GetInt("ta", 0);
	}
}
