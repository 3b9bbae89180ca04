/*
 * Glues a level together. Start subscribes to the static collision event of GorrilaCollisionScript
 * and to the DialogButton touch events, shows a one-time tutorial, and reports the level start to
 * Analytics. Update drives the HealthBar countdown only while the static time_chek is 0, and
 * pause/resume flip that flag together with the joystick, pause dialog and MapCamers. Each
 * collision plays the hit sound on the camera's source and, for named hurdles, a second clip on
 * the goat's source. OnDisable removes the static collision handler, so this instance is not
 * called after it is gone.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour
{

						/// <summary>
						/// Start requires pauseButton, restartButton, resumeButton, mainMenuButton
						/// and BeetAnimationButton to carry a DialogButton, and camera and goat to
						/// carry an AudioSource.
						/// </summary>
						public GameObject goat, scoreObject, timeObject, joyStick, pauseButton, pauseDialouge, 
	                      tutorialDialouge, camera, restartButton, resumeButton, mainMenuButton;

						//sounds
						public AudioClip HorseHitSound, ObjSound, HurdleSound;
						AudioSource mainAudioSource, secondaryAudioSource;
	
						/// <summary>
						/// Set only by pauseGame and resumeGame. pauseButtonAction reads it to
						/// choose between them.
						/// </summary>
						bool gamePaused;

						/// <summary>
						/// Static, so it outlives a scene reload. Start sets it back to 0 so a
						/// restarted level ticks again. 0 lets Update run the time bar and 1 stops
						/// it.
						/// </summary>
						public static int time_chek;
		public GameObject BeetAnimationButton,GorrilaObject;
		public Camera MainCam, cam2;
		public GameObject MapCamers;

						/// <summary>
						/// Buckets of parent tags produced by getObjectType.
						/// </summary>
						private enum CollisionObjectType
						{
								livingObjects,
								poles,
								fences,
								vehicals,
								animals
						}
    // Use this for initialization
    
	void Awake() {
		
		// Loads the interstitial early so that the restart and main menu actions here, and the
		// game-over screen, can show it.
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);

	}

	void Start ()
    {
		// The banner stays hidden during play. GameOverScript shows it again.
		MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);

		time_chek=0;
						// The event is static, so this handler stays attached until OnDisable
						// removes it.
						GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
						//INIT CODE
						pauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonAction;
						
						//getting Audio source componetns atcahed with the some game object on canavas =  sneed to play sounds when collission or other events fire
						mainAudioSource = camera.GetComponent<AudioSource>();//thi sound source we should attach script from inspecto as because the sound will put in Camera layer
						// The hit sound plays on the camera's source and collision-specific clips
						// on goat's source.
						secondaryAudioSource = goat.GetComponent<AudioSource>();
						restartButton.GetComponent<DialogButton>().TouchDown_Click_Event += restartButtonAction;
						resumeButton.GetComponent<DialogButton>().TouchDown_Click_Event += resumeButtonAction;
						mainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += mainMenuButtonAction;
		BeetAnimationButton.GetComponent<DialogButton>().TouchDown_Click_Event += BeetAnimationButtonAction; 
						//END INIT CODE
			
						checkTutorialOnGamePlayStart();
		//Analytics: gameplay start
		Analytics.GamePlayStart(PlayerPrefs.GetInt("Level"));
		
		//Analytics: gameplay screen
		Analytics.LogScreen("GamePlay Level" + PlayerPrefs.GetInt("Level") + "  Screen");
    }
	
    // Update is called once per frame
    void Update ()
    {
        // While not paused (time_chek 0), the time bar counts down.
        if(time_chek == 0)
            timeObject.GetComponent<HealthBar>().gameCalculation();
    }

		 public void goatCollidedWithObjectType(GameObject collisionObject)
		{
				  // Reads the parent's tag, so every object passed here needs a parent transform.
				  Debug.Log("Game Play Goat Collision with object :" + collisionObject.transform.parent.tag );
			 //secondary audio source is added to gorilla object (game object)
						//first audio source is added to camera (attached in inspector)
						
						mainAudioSource.clip = HorseHitSound;
						// PlayOneShot plays the clip whatever clip is assigned, and overlapping
						// hits layer instead of cutting each other off.
						mainAudioSource.PlayOneShot(HorseHitSound);
						// Only the names listed in returnClipForCollisionObject give a second
						// sound. Any other name returns null and is skipped.
						AudioClip collisionClip = returnClipForCollisionObject(collisionObject);
						if(collisionClip != null)
						{
								secondaryAudioSource.PlayOneShot(collisionClip, 1.0f);
						}
		}
		
		void checkTutorialOnGamePlayStart()
		{
				// The dialog shows only until "tutorial" is stored as 1, and it is destroyed five
				// seconds after being shown.
				if(PlayerPrefs.GetInt("tutorial")!=1)
				{
						tutorialDialouge.SetActive(true);
						Destroy(tutorialDialouge, 5.00f);
						PlayerPrefs.SetInt("tutorial", 1);
						PlayerPrefs.Save();
				}
		}
		
		void pauseButtonAction(GameObject obj)
		{
				if(gamePaused)
						resumeGame();
				else
						pauseGame();
		}
		
		void pauseGame()
		{ 
		// Pausing takes effect only when Objectives.objective_chek is 1. Otherwise nothing changes
		// except the logged Pause Screen, and gamePaused stays false, so the next press tries to
		// pause again.
		if(Objectives.objective_chek == 1){
			time_chek=1;
					JoyStick joyStickScript = joyStick.GetComponent<JoyStick>();
					joyStickScript.joystickEnabled = false;
					
					//pause dialouge
					pauseDialouge.SetActive(true);//show dialouge
					
					gamePaused = true;//SET GAME STATE PAUSED
					
					pauseButton.SetActive(false);//HIDE PAUSE BUTTON
					MapCamers.SetActive(false);
			}
			//
			//Analytics: Pasue it Play
			//
			Analytics.LogScreen("Pause Screen");
					
		}
		
		void resumeGame()
		{ 
			// Undoes every step of pauseGame without checking objective_chek.
			time_chek=0;
					JoyStick joyStickScript = joyStick.GetComponent<JoyStick>();
					joyStickScript.joystickEnabled = true;
					
					//pause dialouge
					pauseDialouge.SetActive(false);//hide dialouge
					
					gamePaused = false;//SET GAME STATE RESUMED
					
					pauseButton.SetActive(true);//SHOW PAUSE BUTTON
					MapCamers.SetActive(true);
		}
		
		
		CollisionObjectType getObjectType(GameObject checkObject)
		{
						// Tags not listed keep the default, poles, and "container" falls into
						// animals along with the creature tags.
						CollisionObjectType actionObjectType = CollisionObjectType.poles;
						switch(checkObject.transform.parent.tag)
						{
								case "Poles": 
										actionObjectType = CollisionObjectType.poles;
										break;
								case "Fence": 
										actionObjectType = CollisionObjectType.fences;
										break;
								case "Living": 
										actionObjectType = CollisionObjectType.livingObjects;
										break;
								case "Vehicals": 
										actionObjectType = CollisionObjectType.vehicals;
										break;
								case "animal":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "container":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "horse":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "cow":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "elephant":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "lion":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "goat":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "deer":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "beer":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "hipo":
										actionObjectType = CollisionObjectType.animals;
										break;
								case "wolf":
										actionObjectType = CollisionObjectType.animals;
										break;
						}
						return actionObjectType;
		}
		int getScore()
		{
				return scoreObject.GetComponent<ScoreScript>().score;
		}
		
		AudioClip returnClipForCollisionObject(GameObject obj)
		{
						// Matches the object's own name, not its parent's tag as getObjectType
						// does. Names are compared exactly, so an instantiated copy named with a
						// "(Clone)" suffix would get no clip.
						string name = obj.transform.name;
						AudioClip clip = null;
						switch(name)
						{
								case "Coffin":
										clip = HurdleSound;
										break;
								case "Rod":
										clip = HurdleSound;
										break;
								case "FinalPoint":
										clip = ObjSound;
										break;
								case "Coffin_Box":
										clip = HurdleSound;
										break;
								case "Wood_Wagon":
										clip = HurdleSound;
										break;
								case "Stand":
										clip = HurdleSound;
										break;
								case "Square_Box":
						clip = HurdleSound;
						break;
				case "Grain_Sack":
						clip = HurdleSound;
						break;
				case "Barrel":
						clip = HurdleSound;
						break;
				}
				return clip;
		}

		void restartButtonAction(GameObject obj)
		{  
		
			// Shows the interstitial, then requests the reload. The event is still logged because
			// LoadLevel returns before the scene changes.
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			Application.LoadLevel("GamePlay");
			Analytics.LogEvent("Level Progression ", "Level " + PlayerPrefs.GetInt("Level") + "-Pause Menu and Restarted" , 
			                   0);
		}
		void resumeButtonAction(GameObject obj)
		{  
				// pauseButtonAction ignores its argument, hence null. It resumes if gamePaused is
				// true and pauses otherwise.
				pauseButtonAction(null);
				//
				//Aanalytics : Resume Clicked
				//
				Analytics.LogEvent("Level Progression ", "Level " + PlayerPrefs.GetInt("Level") + "-Pause Menu and Resume Button Pressed" , 
				                   0);
		}
		
		void mainMenuButtonAction(GameObject obj)
		{  
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			Application.LoadLevel("Mainmenu2");

				Analytics.LogEvent("Level Progression ", "Level " + PlayerPrefs.GetInt("Level") + "-Pause Menu and Quit" , 
			                   0);
		}
		
		void OnDisable()
		{ 
				GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
		}
	
	
		private void BeetAnimationButtonAction(GameObject obj)
		{
		// Switches to cam2 and disables the Gorrila script found on GorrilaObject or a parent. It
		// also disables this button's DialogButton, so the action cannot start twice, then plays
		// Attack2 at once and queues Clean to start after the other animations finish.
		MainCam.enabled = false;
		cam2.enabled = true;
		GorrilaObject.GetComponentInParent<Gorrila>().enabled= false;

		BeetAnimationButton.GetComponent<DialogButton>().enabled = false;
			GorrilaObject.GetComponent<Animation>().PlayQueued("Attack2", QueueMode.PlayNow);
			GorrilaObject.GetComponent<Animation>().PlayQueued("Clean", QueueMode.CompleteOthers);
		}

	

}
