/*
 * Drives the game through its screens and levels as a player would, by sending the shared GameTest
 * helpers text steps such as clicks, waits, key presses and shots, then checking PlayerPrefs,
 * controller fields and which objects are shown. Several tests rely on the stock the game gives at
 * first start: 50 arrows and 200 gold. Commands.Start restarts the menu without clearing
 * PlayerPrefs, so tests call it to check what a new run keeps.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game, played as a player would.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void PrivacyDialogShowsUntilAccepted()
    {
        Assert.True(Shown("Privacy_Dialog"));
        // The Privacy button is checked through the captured output, which must record an OpenURL
        // call for an https address.
        Assert.Contains("OpenURL https://", Output("click Privacy_Policy Button_Clicked Privacy"));
        // Declining only hides the dialog for this run, so the Start below must show it again.
        Run("click Privacy_Policy Button_Clicked Decline");
        Assert.False(Shown("Privacy_Dialog"));
        Commands.Start();
        Assert.True(Shown("Privacy_Dialog"));
        // Accepting stores 1 under the key read below, and the next Start reads it and keeps the
        // dialog closed.
        Run("click Privacy_Policy Button_Clicked Accept");
        Assert.Equal(1, PlayerPrefs.GetInt("PriavacyPolicy"));
        Commands.Start();
        Assert.False(Shown("Privacy_Dialog"));
    }

    [Fact]
    public void MainMenuGivesStartingStockOnceAndOpensScreens()
    {
        // Start must request an interstitial ad and leave the looping music clip on the shared
        // audio source.
        Assert.Contains("interstitial requested", Output(Commands.Start));
        AudioSource audio = Controller.ref_soundController.ref_Audio_Source;
        Assert.Equal("music", audio.clip.name);
        Assert.True(audio.loop);
        // Each dialog check comes after a 0.2 second wait, so every dialog is expected to open
        // within that time of its click.
        Run("click MainMenuUI ButtonClicked Daily_Reward", "wait 0.2");
        Assert.True(Shown("Daily_Dialog"));
        Assert.Equal("click", audio.lastPlayed.name);
        // These are the values later tests build on: 50 arrows, 200 gold and adno at 2.
        Assert.Equal(50, Controller.total_Arrow());
        Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(2, PlayerPrefs.GetInt("adno"));
        // Each menu button must open its own dialog, and FreeCoins leads to the video dialog.
        foreach (var (button, dialog) in new[] { ("Setting", "Setting_Dialog"), ("FreeCoins", "Video_Dialog"), ("Exit", "Exit_Dialog") })
        {
            Run("click MainMenuUI ButtonClicked " + button, "wait 0.2");
            Assert.True(Shown(dialog));
        }
        Run("click MainMenuUI ButtonClicked Play", "wait 0.2");
        Assert.True(Shown("Levels_Screen"));
        // On the levels screen the Back button replaces the Settings button, and setScreen 1
        // returns to the menu, where Settings_Button shows again.
        Assert.True(Shown("Back_Button") && !Shown("Settings_Button"));
        Run("click UIScreens setScreen 1");
        Assert.True(Shown("Settings_Button"));
        Run("click MainMenuUI ButtonClicked Language", "wait 0.2");
        Assert.True(Shown("Languages_Screen"));
        // Endless skips level selection and goes straight to the cars with selected_Level at 12,
        // the level the endless game is played on in the rule tests.
        Run("click UIScreens setScreen 1", "click MainMenuUI ButtonClicked Endless", "wait 0.2");
        Assert.True(Shown("Cars_Screen"));
        Assert.Equal(12, Controller.selected_Level);
    }

    [Fact]
    public void ExitDialogShowsHotGamesOpensLinksAndQuits()
    {
        Run("click MainMenuUI ButtonClicked Exit", "wait 0.2");
        Assert.Equal("hot_game_2", GameObject.Find("HotGame_2").GetComponent<Image>().sprite.name);
        // Hot game slot 1 must open its own link, seen in the captured output.
        Assert.Contains("OpenURL https://example.com/hot-game-2", Output("click Exit_Screen ButtonClicked 1", "wait 0.2"));
        // Whether NO shows a banner depends on adno. At the value Start leaves there is none, and
        // after setting adno to 10 and restarting there is one.
        Assert.DoesNotContain("banner shown", Output("click Exit_Screen BaiscButton NO", "wait 0.2"));
        Assert.False(Shown("Exit_Dialog"));
        PlayerPrefs.SetInt("adno", 10);
        Commands.Start();
        Run("click MainMenuUI ButtonClicked Exit", "wait 0.2");
        Assert.Contains("banner shown", Output("click Exit_Screen BaiscButton NO", "wait 0.2"));
        // YES does not close the process itself. It sets Host.QuitRequested, which the test reads.
        Run("click MainMenuUI ButtonClicked Exit", "wait 0.2", "click Exit_Screen BaiscButton YES", "wait 0.2");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LevelSelectionOpensSavedLevelsAndRecordsTheClick()
    {
        // With 3 saved levels, levels 1 to 3 have enabled buttons and an inactive second child.
        // Levels 4 to 12 have disabled buttons and an active second child. For example, i = 4
        // expects false and true.
        PlayerPrefs.SetInt("Mission1Levels", 3);
        Run("click MainMenuUI ButtonClicked Play", "wait 0.2");
        for (int i = 1; i <= 12; i++)
        {
            GameObject level = GameObject.Find("Level_" + i);
            Assert.Equal(i <= 3, level.GetComponent<Button>().enabled);
            Assert.Equal(i > 3, level.transform.GetChild(1).gameObject.activeSelf);
        }
        // Picking level 3 must store it as the selected level and open the car screen within 0.3
        // seconds.
        Run("click Level_SelectionUI ButtonClicked 3", "wait 0.3");
        Assert.Equal(3, Controller.selected_Level);
        Assert.True(Shown("Cars_Screen"));
    }

    [Fact]
    public void CarSelectionBuysACarWithEnoughGold()
    {
        // The first car is owned from the start without any purchase.
        ToCars();
        Assert.Equal(1, PlayerPrefs.GetInt("Car_1"));
        // click_Car 1 selects the car named Car_2 priced at 500, whose sprite is car_1. A car that
        // is not owned shows Buy instead of Play.
        Run("click car_selection_Handler click_Car 1");
        Assert.Equal("Car_2", Label("Car_Name"));
        Assert.Equal("500", Label("Car_Price"));
        Assert.Equal("car_1", GameObject.Find("Car_Image").GetComponent<Image>().sprite.name);
        Assert.True(Shown("Buy_Button") && !Shown("Play_Button"));
        // With the starting 200 gold the 500 price fails. A video offer appears and the Car_2 key
        // stays 0.
        Run("click car_selection_Handler buy_Car_Btn");
        Assert.True(Shown("Buy_Fail") && Shown("Video_Button"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car_2"));
        // With 501 gold the purchase goes through and leaves 501 - 500 = 1.
        PlayerPrefs.SetInt("Gold", 501);
        Run("click car_selection_Handler buy_Car_Btn");
        Assert.True(Shown("Buy_Success") && !Shown("Buy_Fail"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gold"));
        // Cancel closes the buy popup, and the now-owned car shows Play.
        Run("click car_selection_Handler other_buttons_Clicks Cancel");
        Assert.True(Shown("Play_Button") && !Shown("Buy_Popup"));
        Run("click car_selection_Handler other_buttons_Clicks Video");
        Assert.True(Shown("Video_Dialog"));
        // Play opens the loading screen and Store opens the store.
        Run("click car_selection_Handler other_buttons_Clicks Play");
        Assert.True(Shown("Loading_Screen"));
        Run("click car_selection_Handler other_buttons_Clicks Store");
        Assert.True(Shown("Store_Screen"));
    }

    [Fact]
    public void StoreBuysAWeaponAndMakesItActive()
    {
        // setScreen 4 opens the store. The Weapon tab first shows Weapon_2 before any item is
        // clicked.
        Run("click UIScreens setScreen 4", "click Store_Selection_Handler Clicks_Handler Weapon");
        Assert.Equal("Weapon_2", Label("Item_Name"));
        // Click_weapon 0 selects the item stored under the Weapon_1 key, priced at 300.
        Run("click Store_Selection_Handler Click_weapon 0");
        Assert.Equal("300", Label("Item_Price"));
        Assert.True(Shown("Buy_Button") && !Shown("Continue_Button"));
        // Buying with 500 gold leaves 500 - 300 = 200 and makes weapon 1 the active one. Its tile
        // turns white, while the unowned Weapon_3 tile stays black.
        PlayerPrefs.SetInt("Gold", 500);
        Run("click Store_Selection_Handler Buy_Click");
        Assert.True(Shown("Bought") && !Shown("Buy_Failed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon_1"));
        Assert.Equal(1, Controller.active_weapon_no);
        Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(Color.white, GameObject.Find("Weapon_1_Tile").GetComponent<Image>().color);
        Assert.Equal(Color.black, GameObject.Find("Weapon_3_Tile").GetComponent<Image>().color);
        // Index 4 maps to the Weapon_5 key. The 200 gold left is not enough, so the purchase fails
        // and the key stays 0.
        Run("click Store_Selection_Handler Click_weapon 4", "click Store_Selection_Handler Buy_Click");
        Assert.True(Shown("Buy_Failed"));
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon_5"));
    }

    [Fact]
    public void StoreBuysAMedikit()
    {
        // In the Medikit tab, index 1 is priced at 250.
        Run("click UIScreens setScreen 4", "click Store_Selection_Handler Clicks_Handler Medikit", "click Store_Selection_Handler click_Medikit 1");
        Assert.Equal("250", Label("Item_Price"));
        PlayerPrefs.SetInt("Gold", 350);
        // Leaving the tab and coming back resets the selection to the first medikit. This
        // Buy_Click therefore buys Medikit_1, not the 250 item chosen before.
        Run("click Store_Selection_Handler Clicks_Handler Weapon", "click Store_Selection_Handler Clicks_Handler Medikit", "click Store_Selection_Handler Buy_Click");
        Assert.Equal(1, PlayerPrefs.GetInt("Medikit_1"));
        Run("click Store_Selection_Handler click_Medikit 1");
        // Before it is bought, Medikit_2's tile is gray and the owned Medikit_1's tile is white.
        Assert.Equal(Color.gray, GameObject.Find("Medikit_2_Tile").GetComponent<Image>().color);
        Assert.Equal(Color.white, GameObject.Find("Medikit_1_Tile").GetComponent<Image>().color);
        Run("click Store_Selection_Handler Buy_Click");
        Assert.True(Shown("Bought"));
        Assert.Equal(1, PlayerPrefs.GetInt("Medikit_2"));
        // Gold ends at 0. After 250 for Medikit_2, that means Medikit_1 cost 350 - 250 = 100.
        Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void StoreSellsArrowsForGoldAndGivesGoldForAVideo()
    {
        PlayerPrefs.SetInt("Gold", 2000);
        // Buy_Item 2 adds 100 arrows, from 50 to 150, and updates the on-screen counter.
        Run("click UIScreens setScreen 4", "click Store_Selection_Handler Buy_Item 2");
        Assert.Equal(150, Controller.total_Arrow());
        Assert.Equal("150", Label("Arrows"));
        // Buy_Item 1 cannot be paid from the gold that is left. The arrows stay at 150 and a
        // cant-buy notice appears with a video offer.
        Run("click Store_Selection_Handler Buy_Item 1");
        Assert.Equal(150, Controller.total_Arrow());
        Assert.True(Shown("Cant_Buy") && Script<Store_Selection_Handler>().ref_cant_buy.enabled && Shown("Video_Button"));
        // The notice turns itself off within 2.6 seconds.
        Run("wait 2.6");
        Assert.False(Script<Store_Selection_Handler>().ref_cant_buy.enabled);
        // Buy_Item 10 is the video reward, after which gold must read 150.
        Run("click Store_Selection_Handler Buy_Item 10");
        Assert.Equal(150, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void LanguagesFollowTheSystemAndRelabelButtons()
    {
        // Sets the process culture, clears PlayerPrefs so the language is chosen again from the
        // culture, and starts the game. The finally block restores the old culture even if Start
        // throws, so later steps run in the original culture.
        void StartIn(string name)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            PlayerPrefs.DeleteAll();
            try { Commands.Start(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }
        // A Chinese system culture must be saved as the Chinese language on first start.
        StartIn("zh-CN");
        Assert.Equal("Chinese", PlayerPrefs.GetString("setlanguage"));
        StartIn("fr-FR");
        // Under a French culture, the default entry is labelled and flagged French.
        Run("click MainMenuUI ButtonClicked Language", "wait 0.2");
        Assert.Equal("Default(French)", Label("Default_Language"));
        Assert.Equal("flag_French", GameObject.Find("Default_Language").GetComponent<Image>().sprite.name);
        Assert.Equal("French", PlayerPrefs.GetString("setlanguage"));
        // Change_Lang 6 picks Arabic. Its button gets the selected sprite and green text, and
        // French goes back to the normal sprite.
        Run("click Language_Handler Change_Lang 6");
        Assert.Equal("Arabic", PlayerPrefs.GetString("setlanguage"));
        Assert.Equal("language_selected", GameObject.Find("Language_Arabic").GetComponent<Image>().sprite.name);
        Assert.Equal(Color.green, GameObject.Find("Language_Arabic").transform.GetChild(0).GetComponent<Text>().color);
        Assert.Equal("language_normal", GameObject.Find("Language_French").GetComponent<Image>().sprite.name);
        // Labels are compared with exact code points, on this screen and on the exit dialog.
        Assert.Equal("\uFEC9\uFEEE\uFE9F\uFEAD", Label("Back_Button"));
        Run("click UIScreens setScreen 1", "click MainMenuUI ButtonClicked Exit", "wait 0.2");
        Assert.Equal("\uFE90\uFECC\uFEDF\uFE8D", Label("Play_Button"));
        Assert.Equal("\uFEFB", Label("No_Button"));
        // The choice survives a restart because PlayerPrefs are kept, and the labels are applied
        // again on start.
        Commands.Start();
        Assert.Equal("Arabic", PlayerPrefs.GetString("setlanguage"));
        Assert.Equal("\uFE90\uFECC\uFEDF\uFE8D", Label("Play_Button"));
    }

    [Fact]
    public void LoadingScreenLoadsGamePlayAndBack()
    {
        ToCars();
        // After 1.9 seconds the spinner has turned past -90 degrees and MainMenu is still loaded.
        // By 2.1 seconds GamePlay is loaded, so loading ends between those two times.
        Run("click car_selection_Handler other_buttons_Clicks Play", "wait 1.9");
        Assert.True(GameObject.Find("Spinner").transform.eulerAngles.z < -90);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // Home returns to the main menu screen within 2.1 seconds.
        Run("click Game_play_Handler ButtonClicked Home", "wait 2.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(Shown("MainMenu_Screen"));
    }

    [Fact]
    public void PlayingALevelShowsItsWalkerCounterPauseAndEmptyStock()
    {
        // Level 2 shows only its own walker, Walker_2, among the walkers checked.
        ToCars(level: 2);
        Run("click car_selection_Handler other_buttons_Clicks Play", "wait 2.1");
        Assert.True(Shown("Walker_2") && !Shown("Walker_1") && !Shown("Walker_12"));
        // The starting dialog holds timeScale at 0 until OK sets it back to 1.
        Assert.True(Shown("Starting_Dialog"));
        Assert.Equal(0f, Time.timeScale);
        Run("click Game_play_Handler ButtonClicked OK");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("50", Label("Arrow_Counter"));
        Run("click Game_play_Handler ButtonClicked Pause");
        Assert.True(Shown("Pause_Panel"));
        Assert.Equal(0f, Time.timeScale);
        // Escape while playing opens the pause panel just as the Pause button does.
        Run("click Game_play_Handler ButtonClicked Resume", "key Escape");
        Assert.True(Shown("Pause_Panel"));
        Run("click Game_play_Handler ButtonClicked Resume");
        // With ta set to 0, the empty-arrow dialog must open within half a second and the walker's
        // vertical speed must drop to 0.
        PlayerPrefs.SetInt("ta", 0);
        Run("wait 0.5");
        Assert.True(Shown("Empty_Arrow_Dialog"));
        Assert.Equal(0f, GameObject.Find("Walker_2").GetComponent<Flying_Handling>().vertical_speed);
    }

    [Fact]
    public void WinningAddsGoldShowsTheScoreAndOpensTheNextLevel()
    {
        Play(1);
        // Winning level 1 pays 150 gold (200 + 150) and shows the score after 3.6 seconds. The
        // complete panel only appears later, by 6.6 seconds.
        Shoot(1, 2);
        Run("wait 3.6");
        Assert.Equal(200 + 150, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("Your Score is 150", Controller.ref_GP_Handler.ref_Level_Score.text);
        Assert.False(Shown("Complete_Panel"));
        Run("wait 3");
        Assert.True(Shown("Complete_Panel") && !Shown("Fail_Panel"));
        // Winning the furthest level raises Mission1Levels from 1 to 2, so Level_2 becomes
        // clickable on the next visit.
        Assert.Equal(2, PlayerPrefs.GetInt("Mission1Levels"));
        Run("click Game_play_Handler ButtonClicked Home", "wait 2.1", "click MainMenuUI ButtonClicked Play", "wait 0.2");
        Assert.True(GameObject.Find("Level_2").GetComponent<Button>().enabled);
    }

    [Fact]
    public void FlightSpeedFollowsTheBalloonsLeft()
    {
        Play(1);
        Flying_Handling walker = Script<Flying_Handling>();
        // The shot's arrow hides its mesh, and the walker keeps rising while it still has
        // balloons.
        Run("shoot Walker_1");
        Assert.False(GameObject.Find("Arrow").GetComponent<MeshRenderer>().enabled);
        float start = walker.transform.position.y;
        Run("wait 0.5");
        Assert.True(walker.transform.position.y > start);
        // Speed steps down with each balloon lost: M_speed after the first, D_speed after the
        // second. After the third, gravity takes over and the flying script is disabled.
        Shoot(1, 1);
        Assert.Equal(walker.M_speed, walker.vertical_speed);
        Shoot(2, 2);
        Assert.Equal(walker.D_speed, walker.vertical_speed);
        Shoot(3, 3);
        Assert.True(walker.GetComponent<Rigidbody>().useGravity && !walker.enabled);
        Run("wait 2");
        // Ended games use the Complete status even when lost. Here three shots on level 1 lose,
        // and the fail panel follows while the walker stays at the height where it landed.
        Assert.Equal(Game_play_Handler.GameStatus.Complete, Controller.ref_GP_Handler.ref_gameStatus);
        float landed = walker.transform.position.y;
        Run("wait 3.5");
        Assert.True(Shown("Fail_Panel"));
        Assert.Equal(landed, walker.transform.position.y);
    }

    [Fact]
    public void DangerBalloonBlastPopsEveryBalloon()
    {
        Play(3);
        GameObject walker = GameObject.Find("Walker_3");
        // Level 3 has a danger balloon with its own material, and each other balloon uses one of
        // four materials.
        Assert.Equal("danger_balloon", GameObject.Find("Danger_Balloon").GetComponent<MeshRenderer>().material.name);
        Assert.Contains(GameObject.Find("Balloon_1").GetComponent<MeshRenderer>().material.name, new[] { "balloon_0", "balloon_1", "balloon_2", "balloon_3" });
        Shoot(1, 1);
        // One shot leaves 6 children and shows the boom effect. Shooting the danger balloon then
        // removes every child.
        Assert.Equal(6, walker.transform.childCount);
        Assert.True(Shown("Boom_Effect"));
        Run("shoot Danger_Balloon", "wait 0.2");
        Assert.Equal(0, walker.transform.childCount);
    }

    [Fact]
    public void BackgroundsFollowTheirRules()
    {
        // The menu background follows Ran_BG_No. Level 1 uses gameplay background 7, and the
        // pumpkin has one of two sprites after 1.1 seconds.
        Assert.Equal("menu_bg_" + Controller.Ran_BG_No, GameObject.Find("BG").GetComponent<Image>().sprite.name);
        Play(1);
        Assert.Equal("gameplay_bg_7", GameObject.Find("BG_Quad").GetComponent<MeshRenderer>().material.name);
        Run("wait 1.1");
        Assert.Contains(GameObject.Find("Pumpkin").GetComponent<Image>().sprite.name, new[] { "pumpkin_1", "pumpkin_2" });
    }

    [Fact]
    public void ArrowStockIsKeptAcrossStarts()
    {
        // 50 + 5 - 2 = 53 arrows, and the total must survive the restart.
        Controller.Add_Arrow(5);
        Controller.Consume_Arrow(2);
        Commands.Start();
        Assert.Equal(53, Controller.total_Arrow());
    }
}
