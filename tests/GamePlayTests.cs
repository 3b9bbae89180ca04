/*
 * Plays the "GamePlay" scene through scripted steps given to Run, such as taps, joystick values,
 * object placements, waits and sent messages. After the steps, each test checks the animations,
 * sounds, colliders, cameras, time scale, bar scales and the scene that results. Time.deltaTime is
 * a fixed 0.02 s times timeScale, so a 0.02 wait covers a single frame at normal speed. Timings
 * are therefore checked between two waits that bracket the expected moment.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{

  [Fact]
  public void LevelStartLoadsTheAdClearsThePauseAndShowsTheTutorialOnce()
  {
    // Set to 1 beforehand, so the check below shows that starting the level puts time_chek back to
    // 0.
    GamePlay.time_chek = 1;
    Assert.True(Program.Start("GamePlay"));
    Assert.Equal(0, GamePlay.time_chek);
    Assert.Contains("MoPub: interstitial interstitial-ad-unit loaded", Printed);
    Assert.Contains("Analytics: start level 0", Printed);
    Assert.Contains("Analytics: screen GamePlay Level0  Screen", Printed);
    Assert.True(Active("Tutorial"));
    // The tutorial is expected to go between 4.9 and 5.1 s after the start.
    Run("wait 4.9");
    Assert.NotNull(Find("Tutorial"));
    Run("wait 0.2");
    Assert.Null(Find("Tutorial"));
    // A second start of the level shows no tutorial.
    Program.Start("GamePlay");
    Assert.False(Active("Tutorial"));
  }

  [Fact]
  public void PauseWaitsForTheObjectivesPanelAndResumeUndoesIt()
  {
    Program.Start("GamePlay");
    // While the Objectives panel is up, the pause tap only reports the Pause screen and opens no
    // dialog.
    Run("tap PauseButton");
    Assert.False(Active("PauseDialog"));
    Assert.Contains("Analytics: screen Pause Screen", Printed);
    Run("tap Objectives", "tap PauseButton");
    Assert.False(Active("Objectives"));
    float width = Find("TimeBar").transform.localScale.x;
    // While paused, a second of full forward stick moves neither the time bar nor the gorilla,
    // checked against the width read before.
    Run("stick 0 1", "wait 1");
    Assert.True(Active("PauseDialog"));
    Assert.False(Active("PauseButton"));
    Assert.False(Active("MapCamera"));
    Assert.Equal(width, Find("TimeBar").transform.localScale.x);
    Assert.Equal(0f, Find("Gorilla").transform.position.z);
    // After resume, the same second of full stick carries the gorilla past z = 4 and shrinks the
    // bar.
    Run("tap ResumeButton", "stick 0 1", "wait 1");
    Assert.False(Active("PauseDialog"));
    Assert.True(Active("PauseButton"));
    Assert.True(Active("MapCamera"));
    Assert.True(Find("TimeBar").transform.localScale.x < width);
    Assert.True(Find("Gorilla").transform.position.z > 4);
  }

  [Fact]
  public void PauseMenuRestartReloadsTheLevelAndMainMenuLeavesIt()
  {
    Program.Start("GamePlay");
    var gorilla = Find("Gorilla");
    Run("tap Objectives", "tap PauseButton", "tap RestartButton");
    // Restarting from pause shows the loaded interstitial. NotSame below shows the scene was
    // rebuilt with a new gorilla.
    Assert.Contains("MoPub: interstitial interstitial-ad-unit shown", Printed);
    Assert.Equal("GamePlay", Host.Scene);
    Assert.NotSame(gorilla, Find("Gorilla"));
    Assert.False(Run("tap Objectives", "tap PauseButton", "tap MainMenuButton"));
    Assert.Equal("Mainmenu2", Host.Scene);
  }

  [Fact]
  public void TheJoystickAndJumpDriveTheGorilla()
  {
    Program.Start("GamePlay");
    // A barrel 5 units ahead makes the first forward frame play attack. Moving the barrel far away
    // then lets the gorilla run.
    Run("place Barrel 0 0 5", "stick 0 1", "wait 0.02");
    Assert.Equal("attack", Anim("GorrilaObject"));
    Run("place Barrel -60 0 -60", "wait 1");
    var gorilla = Find("Gorilla").transform;
    // One second of full stick carries the gorilla about 5 units, so full speed is near 5 units a
    // second.
    Assert.InRange(gorilla.position.z, 4.8f, 5.2f);
    Assert.Equal("Gallop", Anim("GorrilaObject"));
    // A stick of 0.3 gives Trot, where full stick gives Gallop.
    Run("stick 0 0.3", "wait 0.1");
    Assert.Equal("Trot", Anim("GorrilaObject"));
    Run("stick 0 -1", "wait 1");
    Assert.InRange(gorilla.position.z, -0.5f, 0.5f);
    Run("stick 1 0", "wait 1");
    // A forward.x above 0.7 means the gorilla faces mostly along +x after a second of right stick.
    Assert.True(gorilla.forward.x > 0.7f);
    Run("stick 0 0", "wait 0.02");
    Assert.Equal("Idle01", Anim("GorrilaObject"));
    Run("tap JumpButton");
    Assert.Equal("Jump", Anim("GorrilaObject"));
    Assert.True(gorilla.position.y > 0);
    // Half a second into the jump, a Jump key press leaves the Jump clip playing.
    Run("wait 0.5", "key Jump");
    Assert.Equal("Jump", Anim("GorrilaObject"));
  }

  [Fact]
  public void AnimalsRestAttackOrWalkByTheirDistance()
  {
    Program.Start("GamePlay");
    Assert.Equal("idle", Anim("LION"));
    Assert.Equal("4LegsRoar", Anim("BEAR"));
    Assert.False(Get<Way_Points>("LION").enabled);
    // A bear 3 units from the gorilla turns to face it along -z, attacks, and slows time to
    // 0.8–0.85.
    Run("place BEAR 0 0 3", "wait 0.02");
    Assert.Equal("2LegsClawsAttackL", Anim("BEAR"));
    Assert.True(Find("BEAR").transform.forward.z < -0.99f);
    Assert.InRange(Time.timeScale, 0.8f, 0.85f);
    // With the bear far off and the lion 10 units away, the lion leaves its spot on its waypoints
    // and time returns to 1.
    Run("place BEAR -20 0 60", "place LION 0 0 10", "wait 0.2");
    Assert.True(Get<Way_Points>("LION").enabled);
    Assert.NotEqual(10f, Find("LION").transform.position.z);
    Assert.Equal(1f, Time.timeScale);
  }

  [Fact]
  public void DeathWaterEndsTheGameOneScaledSecondLater()
  {
    Program.Start("GamePlay");
    // At this point, in the death water, the gorilla dies at once and time slows to 0.7.
    Run("place Gorilla 140 0 120", "wait 0.02");
    Assert.Equal("Death", Anim("GorrilaObject"));
    Assert.Equal(0.7f, Time.timeScale);
    // One scaled second at timeScale 0.7 spans 1 / 0.7 ≈ 1.43 s, which the waits of 1 and a
    // further 0.5 bracket.
    Run("wait 1");
    Assert.Equal("GamePlay", Host.Scene);
    Run("wait 0.5");
    AssertGameOver();
  }

  [Fact]
  public void EachHurdleTakesAFifthOfTheHealthAndTheFifthEndsTheGame()
  {
    Program.Start("GamePlay");
    foreach (var hurdle in new[] { "Barrel", "Coffin", "Rod", "Stand" })
    {
      // Each hurdle's collider is expected to be off after its one hit.
      Run("place " + hurdle + " 0 0 0", "wait 0.02");
      Assert.False(Get<BoxCollider>(hurdle).enabled);
      Assert.Equal("hurdle", Sound("GorrilaObject"));
    }
    // Four hurdles at a fifth each leave 1 − 4 × 0.2 = 0.2 of the bar. The fifth hurdle, the
    // wagon, ends the game.
    Assert.Equal(0.2f, Find("HealthBar").transform.localScale.x, 3);
    Assert.Equal("GamePlay", Host.Scene);
    Run("place Wood_Wagon 0 0 0", "wait 0.02");
    AssertGameOver();
  }

  [Fact]
  public void HealthBarManagerLeavesTheBarAsItIs()
  {
    Program.Start("GamePlay");
    Run("place Barrel 0 0 0", "wait 1");
    // One barrel takes the bar to 0.8, and it is still there a second later. ToString compares to
    // two decimals, with y and z untouched at 2 and 1.
    Assert.Equal("(0.80, 2.00, 1.00)", Find("HealthBar").transform.localScale.ToString());
  }

  [Fact]
  public void AnEnemyHitPopsItsScoreAndTakesControlForFourSeconds()
  {
    Program.Start("GamePlay");
    // A lion touching the gorilla counts as a hit worth 20 and becomes untagged. For about four
    // seconds Cam2 takes over and the gorilla and jump button are disabled.
    Run("place LION 0 0 0", "wait 0.02");
    var popup = Find("ScoreText(Clone)");
    Assert.Equal("20", popup.GetComponent<TextMesh>().text);
    Assert.True(popup.GetComponent<Renderer>().enabled);
    Assert.Equal("hit", Sound("GUI Camera"));
    Assert.Equal("Untagged", Find("LION").tag);
    Assert.True(Get<Camera>("Cam2").enabled);
    Assert.False(Get<Gorrila>("Gorilla").enabled);
    Assert.False(Get<DialogButton>("JumpButton").enabled);
    Run("wait 0.5");
    // The popup is tweened: it is scaled first, then moved and faded to alpha 0 by 1.1 s, and it
    // is gone by 2.1 s.
    Assert.Equal(0.4f, popup.transform.localScale.x, 3);
    Run("wait 0.6");
    Assert.Equal(1002f, popup.transform.position.y, 3);
    Assert.InRange(popup.transform.position.x, 3.1f, 3.9f);
    Assert.Equal(0f, popup.GetComponent<Renderer>().material.color.a);
    Run("wait 1");
    Assert.Null(Find("ScoreText(Clone)"));
    // The waits total 0.02 + 0.5 + 0.6 + 1 + 2 = 4.12 s, just past the four seconds of lost
    // control.
    Run("wait 2");
    Assert.False(Get<Camera>("Cam2").enabled);
    Assert.True(Get<Gorrila>("Gorilla").enabled);
    Assert.True(Get<DialogButton>("JumpButton").enabled);
  }

  [Fact]
  public void GunsAndBombsLoseTheirRedSignAndTheFinalPointHides()
  {
    Program.Start("GamePlay");
    Run("place Bomb 0 0 0", "wait 0.02");
    // The hit hides the bomb's child named red and pops a score of 35.
    Assert.False(Find("Bomb").transform.Find("red").gameObject.activeSelf);
    Assert.Equal("35", Get<TextMesh>("ScoreText(Clone)").text);
    // The bomb is moved away first, so that the gun's hit is checked on its own.
    Run("place Bomb 20 0 120", "place Gun 0 0 0", "wait 0.02");
    Assert.False(Find("Gun").transform.Find("red").gameObject.activeSelf);
    Run("place FinalPoint 0 0 0", "wait 0.02");
    Assert.False(Active("FinalPoint"));
  }

  [Fact]
  public void TheWolfIsFoughtDownThenSleeps()
  {
    Program.Start("GamePlay");
    // Touching the wolf makes the gorilla attack. The wolf dies, stops following waypoints, and a
    // second later plays "lopp Sleep".
    Run("place Wolf 0 0 0", "wait 0.02");
    Assert.Equal("attack", Anim("GorrilaObject"));
    Assert.Equal("Death", Anim("Wolf"));
    Assert.False(Get<Way_Points>("Wolf").enabled);
    Run("wait 1");
    Assert.Equal("lopp Sleep", Anim("Wolf"));
  }

  [Fact]
  public void TheTimeBarBlinksTheHelperEarlyAndEndsTheGameAtHundredSeconds()
  {
    Program.Start("GamePlay");
    Run("wait 0.5");
    Assert.False(Active("Blinking_Button"));
    Run("wait 1.5");
    Assert.True(Active("Blinking_Button"));
    // After 2 s the bar is at 0.98, which is 1 − 2/100 for a 100-second limit.
    Assert.Equal(0.98f, Find("TimeBar").transform.localScale.x, 2);
    // The waits reach 0.5 + 1.5 + 97 = 99 s with the level still running, and 100 s at game over.
    Run("wait 97");
    Assert.Equal("GamePlay", Host.Scene);
    Run("wait 1");
    AssertGameOver();
  }

  [Fact]
  public void TheHunterShootsAGorillaThatComesNear()
  {
    Program.Start("GamePlay");
    // The gorilla goes near the hunter, steps back to z = 107, then comes near again, and the
    // hunter turns to face it along -z.
    Run("place Gorilla 60 0 112", "wait 2", "place Gorilla 60 0 107", "wait 1", "place Gorilla 60 0 112", "wait 0.02");
    Assert.True(Find("Hunter").transform.forward.z < -0.99f);
    // The shot is expected between 3.92 and 4.12 s after the last approach. It prints "8Seconds"
    // exactly once, leaves blood, and sends the hunter running on its waypoints.
    Run("wait 3.9");
    Assert.NotEqual("death", Anim("GorrilaObject"));
    Run("wait 0.2");
    Assert.Equal("death", Anim("GorrilaObject"));
    Assert.Single(Printed.Split('\n'), line => line == "8Seconds");
    Assert.Equal("shot", Sound("Hunter"));
    Assert.NotNull(Find("Blood(Clone)"));
    Assert.Equal("Run", Anim("Hunter"));
    Assert.True(Get<Way_Points>("Hunter").enabled);
    // The game ends between 4.8 and 5.1 s after the shot.
    Run("wait 4.8");
    Assert.Equal("GamePlay", Host.Scene);
    Run("wait 0.3");
    AssertGameOver();
  }

  [Fact]
  public void ASnakeKillsTheHunterSlowlyAndItShootsNoMore()
  {
    Program.Start("GamePlay");
    Run("place snake_anim_fbx 60 0 120", "wait 0.02");
    Assert.Equal("Daying_on_belt", Anim("Hunter"));
    // The dying clip plays at speed 0.1, and the Cam2 cut is over within the next 3 s.
    Assert.Equal(0.1f, Get<Animation>("Hunter")["Daying_on_belt"].speed);
    Assert.Equal("scream", Sound("Hunter"));
    Assert.True(Get<Camera>("Cam2").enabled);
    Assert.False(Get<Gorrila>("Gorilla").enabled);
    Run("wait 3");
    Assert.False(Get<Camera>("Cam2").enabled);
    Assert.True(Get<Gorrila>("Gorilla").enabled);
    // Once dead, the hunter no longer shoots: five seconds near it leave the gorilla alive, longer
    // than the roughly 4 s the shot takes in the test above.
    Run("place Gorilla 60 0 112", "wait 5");
    Assert.NotEqual("death", Anim("GorrilaObject"));
  }

  [Fact]
  public void ChestBeatPlaysAttack2ThenClean()
  {
    Program.Start("GamePlay");
    Run("tap BeetAnimationButton");
    Assert.True(Get<Camera>("Cam2").enabled);
    Assert.False(Get<Camera>("MainCam").enabled);
    Assert.False(Get<Gorrila>("Gorilla").enabled);
    Assert.False(Get<DialogButton>("BeetAnimationButton").enabled);
    // The chest beat cuts to Cam2 and disables the main camera, the gorilla and the button itself.
    Assert.Equal("Attack2", Anim("GorrilaObject"));
    Run("wait 1");
    Assert.Equal("Clean", Anim("GorrilaObject"));
  }

  [Fact]
  public void AnAnimationCompleteEventPlaysARandomIdleClip()
  {
    Program.Start("GamePlay");
    // One of two idle clips is picked at random, so either one is accepted.
    Run("send GorrilaObject onAnimationCompleteEvent");
    Assert.Contains(Anim("GorrilaObject"), new[] { "Idle02", "Idle03" });
  }

  [Fact]
  public void GameTimerDrawsItsBarAndCountsWithoutThePauses()
  {
    Program.Start("GamePlay");
    // Screen.width is raised to 1600 before drawing. The three rects checked below are the
    // DrawTexture calls of the last frame, in order.
    Screen.width = 1600;
    var timer = new GameObject("timer").AddComponent<GameTimer>();
    timer.SetTimeDuration(10);
    timer.StartTime();
    Run("wait 5.1");
    // Elapsed time is reported in whole seconds, so 5.1 s gives 5.
    Assert.Equal(5, timer.GetElapsedTime());
    Assert.Equal(new[] { 420f, 1050f, 80f }, new[] { GUI.drawn[0].width, GUI.drawn[1].x, GUI.drawn[2].width });
    Assert.InRange(GUI.drawn[1].width, 195f, 197f);
    timer.Pause();
    Run("wait 2");
    // The two paused seconds are not counted.
    Assert.Equal(5, timer.GetElapsedTime());
    timer.Resume();
    Run("wait 1");
    Assert.Equal(6, timer.GetElapsedTime());
    // Toggle's return value goes false, true, false over these three calls.
    Assert.False(timer.Toggle());
    Run("wait 4");
    Assert.True(timer.Toggle());
    Assert.False(timer.Toggle());
    // Increment and Decrement both change the reported count here: adding 3 gives 7, then 1 more
    // gives 8.
    timer.Increment(3);
    Assert.Equal(7, timer.GetElapsedTime());
    timer.Decrement(1);
    Assert.Equal(8, timer.GetElapsedTime());
  }
}
