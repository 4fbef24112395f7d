/*
 * Checks the rules the jobs depend on: how unlockNextLevel moves the level and mission counters,
 * how many shots each walker can take and still win, that a finished game ignores a second end,
 * endless scoring and best score, the paid Stop freeze, skipped videos, and the Next and Restart
 * buttons. Some tests set controller fields and call its methods directly, while others play
 * through the GameTest helpers.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void UnlockNextLevelMovesOnlyFromTheFurthestLevel()
    {
        Controller.totalLevels = 12;
        PlayerPrefs.SetInt("Mission1Levels", 3);
        Controller.selected_Level = 2;
        // The counter moves only when the selected level equals the saved one. For example, 2
        // against 3 leaves 3, while 3 against 3 gives 4.
        Controller.unlockNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("Mission1Levels"));
        Controller.selected_Level = 3;
        Controller.unlockNextLevel();
        Assert.Equal(4, PlayerPrefs.GetInt("Mission1Levels"));
        PlayerPrefs.SetInt("Mission3Levels", 12);
        Controller.selected_Mission = 3;
        Controller.selected_Level = 12;
        // At level 12 of 12 the counter stays put, and raising mission 3 from 5 to 6 leaves
        // UnlockedMissions at 0.
        Controller.unlockNextLevel();
        Assert.Equal(12, PlayerPrefs.GetInt("Mission3Levels"));
        PlayerPrefs.SetInt("Mission3Levels", 5);
        Controller.selected_Level = 5;
        Controller.unlockNextLevel();
        Assert.Equal(6, PlayerPrefs.GetInt("Mission3Levels"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockedMissions"));
    }

    [Fact]
    public void WinningLevelFiveOfTheNewestMissionUnlocksTheNextMission()
    {
        Play(5);
        // Winning level 5 of mission 1 raises UnlockedMissions to 2, while Mission1Levels stays at
        // 5.
        Shoot(1, 2);
        Run("wait 4");
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedMissions"));
        Assert.Equal(5, PlayerPrefs.GetInt("Mission1Levels"));
        Controller.selected_Mission = 2;
        Controller.selected_Level = 5;
        // With 3 missions already unlocked, winning level 5 of mission 2 leaves the count at 3.
        PlayerPrefs.SetInt("UnlockedMissions", 3);
        Controller.unlockNextLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedMissions"));
    }

    [Theory]
    [InlineData(1, 2, true)]
    [InlineData(1, 3, false)]
    [InlineData(2, 3, true)]
    [InlineData(2, 4, false)]
    [InlineData(3, 4, true)]
    [InlineData(3, 5, false)]
    [InlineData(4, 5, true)]
    [InlineData(4, 6, false)]
    public void LandingWinsOnlyAboveTheWalkersThreshold(int level, int shots, bool won)
    {
        // For levels 1 to 4, level L wins with Shoot(1, L + 1) and loses with Shoot(1, L + 2). The
        // 8 second wait covers the fall and the delay before the panel appears.
        Play(level);
        Shoot(1, shots);
        Run("wait 8");
        Assert.Equal(won, Shown("Complete_Panel"));
        Assert.Equal(!won, Shown("Fail_Panel"));
    }

    [Fact]
    public void ABalloonAtTheTopLosesAndTheFirstEndStands()
    {
        Play(1);
        // With no shots the game ends as lost within 9 seconds. Calling GameCompleted afterwards
        // must not turn it into a win, pay gold or show the best score.
        Run("wait 9");
        Assert.Equal(Game_play_Handler.GameStatus.Complete, Controller.ref_GP_Handler.ref_gameStatus);
        Controller.ref_GP_Handler.GameCompleted();
        Run("wait 3");
        Assert.True(Shown("Fail_Panel") && !Shown("Complete_Panel"));
        Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
        Assert.False(Controller.ref_GP_Handler.ref_best_Score.enabled);
    }

    [Fact]
    public void EndlessCountsSafeLandingsAndKeepsTheBestScore()
    {
        // Endless shows ∞ arrows and hides the Stop button.
        Play(12, "Endless");
        Run("wait 0.1");
        Assert.Equal("∞", Label("Arrow_Counter"));
        Assert.False(Shown("Stop_Button"));
        // A safe landing counts 1 and brings the next walker. The later loss saves 1 as the best
        // score under "best".
        Shoot(1, 2);
        Run("wait 4");
        Assert.Equal(1, Controller.ref_GP_Handler.Endless_Walker_Counter);
        Assert.False(Shown("Walker_1"));
        Assert.True(Shown("Walker_2"));
        Shoot(1, 5);
        Run("wait 5");
        Assert.True(Shown("Fail_Panel"));
        Assert.Equal("Your Best Score is 1", Label("Best_Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("best"));
        Run("click Game_play_Handler ButtonClicked Restart", "click Game_play_Handler ButtonClicked OK");
        // After a restart, a 0-point loss shows the new score next to the kept best score of 1.
        Shoot(1, 3);
        Run("wait 5");
        Assert.Equal("Your Score is 0 Best Score is 1", Label("Best_Score"));
    }

    [Fact]
    public void StopFreezesTheWalkerOnceWithAPaidVideo()
    {
        Play(1);
        Flying_Handling walker = Script<Flying_Handling>();
        // Stop pays the 150 video gold (200 to 350) and can be used once. The walker holds its
        // height for about 5 seconds while the bar stays between 0.85 and 1 full, then rises again
        // at F_speed.
        Run("click Game_play_Handler ButtonClicked Stop");
        Assert.Equal(350, PlayerPrefs.GetInt("Gold"));
        Assert.False(GameObject.Find("Stop_Button").GetComponent<Button>().interactable);
        float y = walker.transform.position.y;
        Run("wait 5");
        Assert.Equal(y, walker.transform.position.y);
        Assert.InRange(GameObject.Find("Stop_Bar").GetComponent<Image>().fillAmount, 0.85f, 1f);
        Run("wait 0.6");
        Assert.Equal(walker.F_speed, walker.vertical_speed);
        Assert.True(walker.transform.position.y > y);
    }

    [Fact]
    public void SkippedVideosGiveNoGold()
    {
        // A skipped video pays nothing, either in the store or for Stop.
        Advertisement.result = ShowResult.Skipped;
        Run("click UIScreens setScreen 4", "click Store_Selection_Handler Buy_Item 10");
        Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
        Play(1);
        Run("click Game_play_Handler ButtonClicked Stop");
        Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
    }

    [Fact]
    public void NextAndRestartReloadTheGamePlay()
    {
        Play(1);
        Shoot(1, 1);
        // Restart from the pause panel sets timeScale back to 1 and restores the 3 children of
        // Walker_1 after a shot. Next moves on to level 2 and shows its walker.
        Run("click Game_play_Handler ButtonClicked Pause", "click Game_play_Handler ButtonClicked Restart");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(3, GameObject.Find("Walker_1").transform.childCount);
        Run("click Game_play_Handler ButtonClicked Next");
        Assert.Equal(2, Controller.selected_Level);
        Assert.True(Shown("Walker_2") && !Shown("Walker_1"));
    }
}
