/*
 * Register hands Host one builder per scene name, and Host.Load clears every object before calling
 * one, so each builder makes its whole scene from nothing. Make places an object at an offset from
 * its parent's world position, and Solid, Hud, Button and Hidden build on it. Each builder first
 * makes objects, then adds the game's scripts and fills in their fields. Add sends Awake at once
 * to a script on an active object, so those fields are set only in time for Start on the next
 * frame.
 */
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, in their plainest working form, as the editor's scene files
/// would: the game's classes with their inspector fields set. The HUD stands in front of the "GUI
/// Camera", far above the level; everything that the gorilla can meet stands at least 30 units from
/// everything else.
/// </summary>
public static class Scenes
{

  public static void Register()
  {
    // Host.Register stores builders by key, so registering again replaces them rather than adding
    // duplicates.
    Host.Register("GamePlay", GamePlay);
    Host.Register("Game Over", GameOver);
  }

  static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
  {
    var made = new GameObject(name) { tag = tag };
    // The parent is set before the position because the parent setter keeps the world position.
    // The offset is added to the parent's world position without turning. Example: TimeBar with
    // lifeAndTime at (0, 1004, 0) and offset (-2, 0, 0) lands at (-2, 1004, 0).
    made.transform.parent = parent == null ? null : parent.transform;
    made.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
    return made;
  }

  /// <summary>
  /// A level object whose collider stands 5 units tall, so that the gorilla's forward ray meets it.
  /// </summary>
  static GameObject Solid(string name, GameObject parent, string tag)
  {
    var solid = Make(name, parent, 0, 0, 0, tag);
    var box = solid.AddComponent<BoxCollider>();
    // A centre of 2.5 and a height of 5 make the box run from the object's feet at y 0 up to y 5.
    box.center = new Vector3(0, 2.5f, 0);
    box.size = new Vector3(1, 5, 1);
    return solid;
  }

  /// <summary>
  /// A HUD object with a collider, on the plane z = 0 that the "GUI Camera" sees 10 units ahead.
  /// </summary>
  static GameObject Hud(string name, GameObject parent, float x, float y)
  {
    // The z offset cancels the parent's z, so the world z is 0 whatever the parent. For the
    // JoyStick, gui at (0, 1000, -10) plus (-6, -3, 10) gives (-6, 997, 0).
    var hud = Make(name, parent, x, y, -parent.transform.position.z);
    hud.AddComponent<BoxCollider>();
    return hud;
  }

  static GameObject Button(string name, GameObject parent, float x, float y)
  {
    var button = Hud(name, parent, x, y);
    // DialogButton fires only when its raycast hits this object's own collider, which Hud has just
    // added.
    button.AddComponent<DialogButton>();
    return button;
  }

  static GameObject Hidden(GameObject made)
  {
    // activeInHierarchy checks every parent, so the children go inactive too. GameObject.Find and
    // the frame's Start and Update skip them, while Host.Find still finds them.
    made.SetActive(false);
    return made;
  }

  static Transform[] Waypoints(GameObject parent, float x, float z)
  {
    // The walk loops between the parent's own position and the point (x, 0, z) from it. So the
    // animals pace 5 units along x and the hunter 60 units along z.
    return new[] { Make(parent.name + " waypoint 1", parent, 0, 0, 0).transform, Make(parent.name + " waypoint 2", parent, x, 0, z).transform };
  }

  static AudioClip Clip(string name)
  {
    // Only the name is set, and it is what Program's show command prints for the last clip a
    // source played.
    return new AudioClip { name = name };
  }

  static void GamePlay()
  {
    var gui = Make("GUI Camera", null, 0, 1000, -10, "MainCamera");
    gui.AddComponent<Camera>();
    gui.AddComponent<AudioSource>();
    var joyStick = Hud("JoyStick", gui, -6, -3);
    // JoyStick's RequireComponent adds a DialogButton first, since Hud gave none. The 2 by 2 box
    // is what a touch must hit to grab the stick.
    joyStick.GetComponent<BoxCollider>().size = new Vector3(2, 2, 1);
    joyStick.AddComponent<JoyStick>();
    var jumpButton = Button("JumpButton", gui, 6, -3);
    var pauseButton = Button("PauseButton", gui, 7, 4);
    var beetButton = Button("BeetAnimationButton", gui, 6, 0);
    var pauseDialog = Make("PauseDialog", gui, 0, 0, 10);
    var resumeButton = Button("ResumeButton", pauseDialog, 0, 2);
    var restartButton = Button("RestartButton", pauseDialog, 0, 0);
    var mainMenuButton = Button("MainMenuButton", pauseDialog, 0, -2);
    // The dialog is hidden only after its three buttons are added, so Add sent them Awake while
    // they were still active.
    Hidden(pauseDialog);
    var tutorial = Hidden(Make("Tutorial", gui, -3, 3, 10));
    // Button already added a DialogButton, so Objectives' RequireComponent adds no second one.
    Button("Objectives", gui, -4, 0).AddComponent<Objectives>();
    var blinking = Hidden(Make("Blinking_Button", gui, 3, 3, 10));
    var lifeAndTime = Make("life and time", gui, 0, 4, 10);
    var timeBar = Make("TimeBar", lifeAndTime, -2, 0, 0);
    timeBar.AddComponent<HealthBar>().Blinking_Button = blinking;
    var healthBar = Make("HealthBar", lifeAndTime, 2, 0, 0);
    healthBar.AddComponent<HealthBarManager>().HealthBar = healthBar;
    var scoreText = Make("ScoreText", gui, 3, 1, 10);
    scoreText.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    scoreText.AddComponent<TextMesh>();
    scoreText.AddComponent<Renderer>().enabled = false;

    var mainCam = Make("MainCam", null, 0, 5, -10).AddComponent<Camera>();
    var cam2 = Make("Cam2", null, 0, 5, 10).AddComponent<Camera>();
    cam2.enabled = false;
    var mapCamera = Make("MapCamera", null, 0, 50, 0);
    mapCamera.AddComponent<Camera>();

    var gorilla = Make("Gorilla", null, 0, 0, 0).AddComponent<Gorrila>();
    var body = Make("GorrilaObject", gorilla.gameObject, 0, 0, 0);
    // Program.Start puts these layer names into Host.Layers before any scene is loaded.
    body.layer = LayerMask.NameToLayer("ShipsLayer_Hunter");
    body.AddComponent<Animation>();
    // Host.Collide counts a pair only when one side has a Rigidbody, so this one makes the body's
    // box meet every other collider.
    body.AddComponent<Rigidbody>();
    var bodyBox = body.AddComponent<BoxCollider>();
    // The box runs from y 0 to 1.8.
    bodyBox.center = new Vector3(0, 0.9f, 0);
    bodyBox.size = new Vector3(1, 1.8f, 1);
    body.AddComponent<AudioSource>();
    body.AddComponent<GorrilaAnimationSwitcher>().RandomAnimationNames = new[] { new AnimationClip { name = "Idle02" }, new AnimationClip { name = "Idle03" } };
    gorilla.moveJoystickObject = joyStick;
    gorilla.GorrilaObject = body;
    gorilla.camera = gui;
    gorilla.cam1 = mainCam;
    gorilla.cam2 = cam2;
    var collisions = body.AddComponent<GorrilaCollisionScript>();
    collisions.scoreObject = scoreText;
    collisions.healthBar = healthBar;
    collisions.Blinking_Button = blinking;
    collisions.cam1 = mainCam;
    collisions.cam2 = cam2;

    // Each animal's parent carries the tag that gives its score.
    string[,] animals = { { "LION", "lion" }, { "BEAR", "beer" }, { "Wolf", "wolf" }, { "HIPPOPOTAMUS", "hipo" }, { "cheetahh", "cheetah" } };
    // The groups stand at x = -60, -20, 20, 60 and 100 with z 60. With each 5-unit walk along x,
    // two neighbours come no closer than 35.
    for (int i = 0; i < animals.GetLength(0); i++)
    {
      var group = Make(animals[i, 0] + " group", null, -60 + 40 * i, 0, 60, animals[i, 1]);
      var animal = Solid(animals[i, 0], group, "Enemy");
      animal.layer = LayerMask.NameToLayer("ShipsLayer");
      animal.AddComponent<Animation>();
      animal.AddComponent<Way_Points>().waypoints = Waypoints(group, 5, 0);
    }
    var hurdles = Make("Hurdles", null, 0, 0, -60);
    string[] hurdleNames = { "Barrel", "Coffin", "Rod", "Stand", "Wood_Wagon" };
    for (int i = 0; i < hurdleNames.Length; i++)
    {
      // Solid places each hurdle at the Hurdles object, and setting the world position afterwards
      // spreads them along x from -60 to 100 at z -60.
      Solid(hurdleNames[i], hurdles, "Hurdle").transform.position = new Vector3(-60 + 40 * i, 0, -60);
    }

    Solid("FinalPoint", Make("Finish", null, -60, 0, 120), "Untagged");
    // The red marker is a child 6 units above the pickup, just over its 5-unit collider.
    Make("red", Solid("Gun", Make("Guns", null, -20, 0, 120), "guns"), 0, 6, 0);
    Make("red", Solid("Bomb", Make("Bombs", null, 20, 0, 120, "bomb_parent"), "bomb"), 0, 6, 0);
    var hunterGroup = Make("Hunters", null, 60, 0, 120, "hunter_parent");
    var hunterObject = Solid("Hunter", hunterGroup, "hunt");
    hunterObject.AddComponent<Animation>();
    hunterObject.AddComponent<AudioSource>();
    var runOff = hunterObject.AddComponent<Way_Points>();
    runOff.waypoints = Waypoints(hunterGroup, 0, 60);
    // While disabled, the frame loop skips its Update, so the hunter stands still until something
    // enables it.
    runOff.enabled = false;
    var hunter = hunterObject.AddComponent<HunterScript>();
    hunter.Gorrila_Object = body;
    hunter.CamMain = mainCam;
    hunter.Cam2 = cam2;
    // The blood prefab: active, as a prefab is, so that its copies show; it stands out of the level.
    hunter.Blood = Make("Blood", null, 0, -50, 0);
    hunter.fire = Clip("shot");
    hunter.maleScream = Clip("scream");
    // The Rigidbody makes the snake collide with any collider it overlaps.
    Solid("snake_anim_fbx", Make("Snakes", null, 100, 0, 120), "Untagged").AddComponent<Rigidbody>();
    // The water's top lies just below the ground, so the gorilla's downward ray meets it.
    var water = Make("Water", null, 140, 0, 120, "death").AddComponent<BoxCollider>();
    // The box spans y -1.5 to -0.5 over a 6 by 6 area around (140, 0, 120).
    water.center = new Vector3(0, -1, 0);
    water.size = new Vector3(6, 1, 6);

    // The GamePlay script goes on last, once every object it is given exists.
    var play = gui.AddComponent<GamePlay>();
    play.goat = body;
    play.scoreObject = scoreText;
    play.timeObject = timeBar;
    play.joyStick = joyStick;
    play.pauseButton = pauseButton;
    play.pauseDialouge = pauseDialog;
    play.tutorialDialouge = tutorial;
    play.camera = gui;
    play.restartButton = restartButton;
    play.resumeButton = resumeButton;
    play.mainMenuButton = mainMenuButton;
    play.HorseHitSound = Clip("hit");
    play.ObjSound = Clip("point");
    play.HurdleSound = Clip("hurdle");
    play.BeetAnimationButton = beetButton;
    play.GorrilaObject = body;
    play.MainCam = mainCam;
    play.cam2 = cam2;
    play.MapCamers = mapCamera;
  }

  static void GameOver()
  {
    var gui = Make("GUI Camera", null, 0, 1000, -10, "MainCamera");
    gui.AddComponent<Camera>();
    gui.AddComponent<AudioSource>();
    var screen = Make("GameOver", null, 0, 0, 0).AddComponent<GameOverScript>();
    screen.camera = gui;
    screen.removeads = Hud("removeads", gui, 7, 4);
    screen.crash = Hidden(Make("crash", gui, 0, 3, 10));
    screen.timeUp = Hidden(Make("timeUp", gui, 0, 3, 10));
    screen.levelComplete = Hidden(Make("levelComplete", gui, 0, 3, 10));
    Make("LevelComplete", gui, 0, 3, 10);
    // The three buttons are children of buttons, so hiding or moving that one object carries all
    // three.
    screen.buttons = Make("buttons", gui, 0, -4, 10);
    screen.restartButton = Hud("restartButton", screen.buttons, -4, 0);
    screen.mainMenuButton = Hud("mainMenuButton", screen.buttons, 0, 0);
    screen.nextButton = Hud("nextButton", screen.buttons, 4, 0);
    screen.loading = Hidden(Make("loading", gui, 0, 0, 10));
    var texts = new TextMesh[6];
    string[] textNames = { "earningTxt", "totalEarningTxt", "timeTxt", "levelTxt", "scoreFinal", "scoreFinal_total" };
    for (int i = 0; i < texts.Length; i++)
    {
      // Each text stands one unit below the last: offsets y 2 down to -3 give world heights 1002
      // down to 997, at z 0.
      texts[i] = Make(textNames[i], gui, -6, 2 - i, 10).AddComponent<TextMesh>();
    }
    screen.earningTxt = texts[0].gameObject;
    screen.totalEarningTxt = texts[1].gameObject;
    screen.timeTxt = texts[2].gameObject;
    screen.levelTxt = texts[3].gameObject;
    screen.scoreFinal = texts[4];
    screen.scoreFinal_total = texts[5];
    screen.dialog = Make("dialog", gui, 2, 1, 10);
    screen.dialogYesButton = Hud("dialogYesButton", screen.dialog, -2, 0);
    screen.dialogFeedBackButton = Hud("dialogFeedBackButton", screen.dialog, 0, 0);
    screen.dialogNoButton = Hud("dialogNoButton", screen.dialog, 2, 0);
    // Hidden only after its buttons are made, as with the pause dialog.
    Hidden(screen.dialog);
    screen.levelCompleteClip = Clip("level complete");
    screen.gameOverClip = Clip("game over");
    screen.clciksound = Clip("click");
  }
}
