/*
 * Drives the "Game Over" scene from saved preferences: each test writes the outcome, level and
 * unlocked level with Outcome, starts the scene with Program.Start, then checks the active panels
 * and buttons, the texts shown, the printed analytics, ad and URL lines, and the scene that a tap
 * leads to. Preferences carry over between starts within a test, so a later start sees what an
 * earlier one saved, which the unlock and rate-us checks rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameOverTests : Play
{

  /// <summary>
  /// Writes the three keys the end screen reads to choose its panel and to decide whether a level
  /// unlocks.
  /// </summary>
  static void Outcome(string gameOver, int level, int unlockedLevel)
  {
    PlayerPrefs.SetString("GameOver", gameOver);
    PlayerPrefs.SetInt("Level", level);
    PlayerPrefs.SetInt("UnlockedLevel", unlockedLevel);
  }

  [Fact]
  public void LevelCompleteUnlocksOnlyFromTheHighestLevelAndAddsTheEarning()
  {
    Outcome("LevelComplete", 3, 3);
    PlayerPrefs.SetInt("Earning", 30);
    PlayerPrefs.SetInt("TotalEarning", 150);
    PlayerPrefs.SetInt("Time", 42);
    PlayerPrefs.SetInt("scoreValue", 75);
    Program.Start("Game Over");
    // Level 3 equals UnlockedLevel 3, so completing it unlocks level 4.
    Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
    Assert.True(Active("levelComplete"));
    Assert.True(Active("LevelComplete"));
    Assert.True(Active("nextButton"));
    Assert.True(Active("removeads"));
    var texts = new[] { "levelTxt", "timeTxt", "earningTxt", "totalEarningTxt", "scoreFinal", "scoreFinal_total" };
    // The total is the saved total plus this earning, 150 + 30 = 180. The time gets a " Sec"
    // suffix, and both score texts show 75.
    Assert.Equal(new[] { "3", " 42 Sec", " 30", " 180", "75", "75" }, System.Array.ConvertAll(texts, t => Get<TextMesh>(t).text));
    Assert.Contains("Analytics: complete level 3", Printed);
    Assert.Contains("MoPub: banner banner-ad-unit shown", Printed);
    // Replaying the lower level 2 must leave the unlock at 4.
    PlayerPrefs.SetInt("Level", 2);
    Program.Start("Game Over");
    Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
  }

  [Fact]
  public void AFailureShowsItsPanelAndPutsRestartInPlaceOfNext()
  {
    Outcome("over", 2, 2);
    // With removeads set, the remove-ads button stays hidden.
    PlayerPrefs.SetInt("removeads", 1);
    Program.Start("Game Over");
    Assert.True(Active("crash"));
    Assert.False(Active("nextButton"));
    Assert.False(Active("LevelComplete"));
    Assert.False(Active("removeads"));
    // Positions are compared through Vector3.ToString, which rounds to two decimals, so tiny float
    // differences do not fail the check.
    Assert.Equal(Find("nextButton").transform.position.ToString(), Find("restartButton").transform.position.ToString());
    Assert.Equal("game over", Sound("GameOver"));
    Assert.Contains("Analytics: fail level 2", Printed);
    // A failure leaves UnlockedLevel at 2.
    Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
    Outcome("TimeUp", 2, 2);
    Program.Start("Game Over");
    Assert.True(Active("timeUp"));
    Assert.False(Active("crash"));
    Assert.False(Active("nextButton"));
  }

  [Fact]
  public void TheRateUsPromptComesOnTheThirdVisitAndEndsOnceRated()
  {
    Outcome("LevelComplete", 1, 5);
    var shown = new List<bool>();
    for (int visit = 1; visit <= 4; visit++)
    {
      Program.Start("Game Over");
      shown.Add(Active("dialog"));
    }
    // Over four starts the prompt shows on the third only. The fifth start below shows it again.
    Assert.Equal(new[] { false, false, true, false }, shown);
    Program.Start("Game Over");
    Assert.True(Active("dialog"));
    Run("tap dialogYesButton");
    // Yes opens the store page, built from Application.bundleIdentifier.
    Assert.Contains("OpenURL market://details?id=com.Company.ProductName", Printed);
    Assert.False(Active("dialog"));
    for (int visit = 6; visit <= 9; visit++)
    {
      Program.Start("Game Over");
      Assert.False(Active("dialog"));
    }
  }

  [Fact]
  public void FeedbackAndNoCloseThePromptAndLevelTenKeepsNoNext()
  {
    Outcome("LevelComplete", 10, 10);
    // Setting gameCount to 2 makes this start the third visit, when the prompt shows, as in the
    // test above.
    PlayerPrefs.SetInt("gameCount", 2);
    Program.Start("Game Over");
    Assert.True(Active("dialog"));
    Assert.False(Active("nextButton"));
    Run("tap dialogFeedBackButton");
    Assert.False(Active("dialog"));
    Assert.False(Active("nextButton"));
    PlayerPrefs.SetInt("gameCount", 2);
    Program.Start("Game Over");
    Run("tap dialogNoButton");
    Assert.False(Active("dialog"));
    Assert.False(Active("nextButton"));
  }

  [Fact]
  public void RestartNextAndMainMenuLeaveTheEndScreen()
  {
    Outcome("over", 4, 4);
    Program.Start("Game Over");
    Run("tap restartButton");
    Assert.Equal("GamePlay", Host.Scene);
    Outcome("LevelComplete", 4, 4);
    Program.Start("Game Over");
    Run("tap nextButton");
    Assert.Equal("GamePlay", Host.Scene);
    // Next raises Level from 4 to 5 before GamePlay loads.
    Assert.Equal(5, PlayerPrefs.GetInt("Level"));
    Program.Start("Game Over");
    // Run is expected to return false after the main-menu tap, as it is after the pause menu's
    // main-menu exit.
    Assert.False(Run("tap mainMenuButton"));
    Assert.Equal("Mainmenu2", Host.Scene);
  }
}
