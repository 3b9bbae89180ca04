/*
 * Builds the end-of-round screen from values the gameplay scene left in PlayerPrefs: the
 * "GameOver" string picks the time-up, crash/over or level-complete panel, while "Level", "Time",
 * "Earning" and "scoreValue" fill the text meshes. Start runs once. It counts non-failing visits
 * toward a rate dialog, raises "UnlockedLevel" when the newest level is completed, and adds this
 * round's earning to "TotalEarning". Update casts a ray from the main camera at the pointer each
 * frame. On a left mouse release over a collider it hands the hit to buttonFunctions, which
 * compares the hit object with each button field to load a scene or close the dialog.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour
{						public int totalEarning;
						
						/// <summary>
						/// Panels and buttons referenced from the scene. buttonFunctions identifies
						/// a press by comparing the hit collider's GameObject with these fields, so
						/// each button needs its own collider to be pressable.
						/// </summary>
						public GameObject removeads, crash, timeUp, levelComplete, buttons, restartButton, mainMenuButton,
						                  nextButton,  loading,  earningTxt, totalEarningTxt, timeTxt, levelTxt, dialog,
						                  dialogYesButton, dialogFeedBackButton, dialogNoButton,camera;

						public AudioClip levelCompleteClip, gameOverClip;
						/// <summary>
						/// mAudioSource1 is added at runtime, in the time-up and crash branches of
						/// Start, rather than assigned in the inspector.
						/// </summary>
						private AudioSource mAudioSource1, mAudioSource2;
						public AudioClip clciksound;
						/// <summary>
						/// Reused every frame by Update for the pointer raycast.
						/// </summary>
						RaycastHit hit;
						Ray myRay;
						public GameObject LevelCompleteObject;
						public TextMesh scoreFinal;
					    public TextMesh scoreFinal_total;
    // Use this for initialization
    void Start()
    {
         // Requests the banner and the interstitial whose unit GamePlay.Awake loads under the same
         // id.
         MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
		MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		//if banner add removed 
		if(PlayerPrefs.GetInt("removeads") == 1){
			// A stored 1 under "removeads" hides the remove-ads object. Any other value, including
			// the default 0 for a missing key, leaves it as set in the scene.
			removeads.SetActive(false);
		}

		// Only outcomes other than the three failure strings count toward the rate prompt, so a
		// level completion advances the count.
		if(PlayerPrefs.GetString("GameOver") != "Crash" && PlayerPrefs.GetString("GameOver") != "over" && 
		   PlayerPrefs.GetString("GameOver") != "TimeUp"){ 
		// The saved "gameCount" wins over the static value, so the count carries across app
		// restarts. Each visit that is not a failure adds one.
		GameConstants.gamePlayCount = PlayerPrefs.GetInt("gameCount", GameConstants.gamePlayCount);
					GameConstants.gamePlayCount = GameConstants.gamePlayCount+1;
					PlayerPrefs.SetInt("gameCount", GameConstants.gamePlayCount);
					PlayerPrefs.Save();
					
					Debug.Log("player" + PlayerPrefs.GetInt("gameCount"));
					
					
					// "RateUs" is set to 1 by the yes button in buttonFunctions, which stops this
					// branch from then on. While it is 1, or while "rateUs" is "rated", the count
					// keeps rising with no reset.
					if(PlayerPrefs.GetInt("RateUs") == 0)
					{ 
					if(PlayerPrefs.GetString("rateUs") == "rated")
					{
						dialog.SetActive(false);
						
						}else if(GameConstants.gamePlayCount == 3)
						{
							// Example: a stored count of 2 becomes 3 above, so the dialog shows
							// and the count resets to 1. The next prompt then comes after two more
							// counted visits.
							dialog.SetActive(true);
						GameConstants.gamePlayCount = 1;
						PlayerPrefs.SetInt("gameCount", GameConstants.gamePlayCount);
						PlayerPrefs.Save();
								}}
	     }
		// GameObject.Find only returns active objects, so "LevelComplete" must be active at load
		// for the branches below to toggle it.
		LevelCompleteObject = GameObject.Find("LevelComplete");
			
		//timeup
		if(PlayerPrefs.GetString("GameOver") == "TimeUp")
		{
						// Hides the rate dialog and plays gameOverClip on a source added here.
						// Because next is hidden, restartButton is moved to next's position.
						dialog.SetActive(false);
						
						mAudioSource1 = gameObject.AddComponent <AudioSource>();
						mAudioSource1.clip = gameOverClip;
						mAudioSource1.Play();
						
						timeUp.SetActive(true);
						nextButton.SetActive(false);
						restartButton.transform.position = nextButton.transform.position;
						LevelCompleteObject.SetActive(false);
						
		}
		//crash
		if(PlayerPrefs.GetString("GameOver") == "Crash" || PlayerPrefs.GetString("GameOver") == "over") 
		{
						// "Crash" and "over" are handled alike: the same panel and sound as
						// time-up, plus a failure screen and event logged to Analytics with the
						// level.
						dialog.SetActive(false);
						
						mAudioSource1 = gameObject.AddComponent <AudioSource>();
						mAudioSource1.clip = gameOverClip;
						mAudioSource1.Play();
						
						nextButton.SetActive(false);
						restartButton.transform.position = nextButton.transform.position;
			LevelCompleteObject.SetActive(false);
						crash.SetActive(true);
						timeUp.SetActive(false);
			
			Analytics.LogScreen("Level Failed Screen");
			//-------------
			//Analytics Event
			//-------------
			Analytics.GamePlayFail(PlayerPrefs.GetInt("Level"));
						
					
						
		}
		
		//final level complete
		if(PlayerPrefs.GetString("GameOver") == "LevelComplete") //final complete
		{
						// Unlocks the next level only when the finished level is the highest
						// unlocked one. Example: UnlockedLevel 4 and Level 4 store 5, while
						// replaying Level 2 leaves 4.
						if((PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level")))
						{	
								PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel")+1);
						}
		
						if(PlayerPrefs.GetInt("Level") < 10)
						{
								levelComplete.SetActive(true);
								
						}
		
						// Level 10 is treated as the last: next is hidden and restart takes its
						// place. This matches the Level < 10 guard on the next button in
						// buttonFunctions.
						if(PlayerPrefs.GetInt("Level") == 10)
						{
								levelComplete.SetActive(true);
								nextButton.SetActive(false);
								restartButton.transform.position = nextButton.transform.position;
						}

				LevelCompleteObject.SetActive(true);

			Analytics.LogScreen("Level Complete Screen");
			//-------------
			//Analytics Event
			//-------------
			Analytics.GamePlayComplete(PlayerPrefs.GetInt("Level"));
		}
		
		
		// Runs on every outcome, failures included. Example: a stored total of 500 plus an earning
		// of 40 stores 540.
		totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
					
		PlayerPrefs.SetInt("TotalEarning", totalEarning);
		levelTxt.transform.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("Level");
		timeTxt.transform.GetComponent<TextMesh>().text = " "+ PlayerPrefs.GetInt("Time") + " Sec";
		earningTxt.transform.GetComponent<TextMesh>().text = " " +PlayerPrefs.GetInt("Earning") + "";
		totalEarningTxt.transform.GetComponent<TextMesh>().text = " "+ PlayerPrefs.GetInt("TotalEarning");
		scoreFinal.text = PlayerPrefs.GetInt("scoreValue").ToString();
		scoreFinal_total.text = PlayerPrefs.GetInt("scoreValue").ToString();
		
		// Persists TotalEarning and UnlockedLevel, which were written above without their own
		// Save.
		PlayerPrefs.Save();
    }
		
		void Update()
		{
			// Uses Camera.main, not the camera field. The ray is cast every frame, but a press is
			// handled only on the frame the left button is released over a collider.
			myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(myRay, out hit)){
				if(Input.GetMouseButtonUp(0)){
					buttonFunctions(hit);
				}
			}
		}
		
		
		/// <summary>
		/// Each check compares the hit object with one button. Application.LoadLevel does not end
		/// the method, so the Analytics calls after each load request still run.
		/// </summary>
		void buttonFunctions(RaycastHit mhit)
		{
				if (mhit.collider.gameObject == restartButton.gameObject) 
				{
						crash.SetActive(false);
						loading.SetActive(true);
			
						Application.LoadLevel("GamePlay");
			Analytics.LogEvent("GameOver Screen ",
			                   "Level " + PlayerPrefs.GetInt("Level")
			                   + "-Over and Restarted", 
			                   0);
				}		
				

				if (mhit.collider.gameObject == mainMenuButton.gameObject) 
				{
					Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
			Application.LoadLevel("Mainmenu2");
			Analytics.LogEvent("GameOver Screen"
			                   ,"Level " + PlayerPrefs.GetInt("Level")
			                   + "-Over and Quit", 
			                   0);
				}
				
				if (mhit.collider.gameObject == nextButton.gameObject) 
				{
						// Next only advances from levels below 10. At 10 no scene loads, but the
						// event is still logged. Example: Level 3 writes 4 and loads GamePlay, and
						// the event reports Level 4 because it reads the updated key.
						if(PlayerPrefs.GetInt("Level") < 10)
						{
								Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
								crash.SetActive(false);
								loading.SetActive(true);
								PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level")+1);
							
								Application.LoadLevel("GamePlay");  
						}
			Analytics.LogEvent("GameOver Screen ",
			                   "Level " + PlayerPrefs.GetInt("Level")
			                   + "-Next Button Pressed",
			                   0);
						
				}		
				// Restores the buttons, showing next only below level 10, then opens the rate link
				// and stores RateUs 1 so Start skips the prompt afterward.
				if (mhit.collider.gameObject == dialogYesButton.gameObject) 
		{
						Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
						
						mainMenuButton.SetActive(true);
						restartButton.SetActive(true);
						nextButton.SetActive(PlayerPrefs.GetInt("Level") != 10);
						
						AGameUtils.rateUsLink();
						PlayerPrefs.SetInt("RateUs", 1);
						PlayerPrefs.Save();
						
						
						dialog.SetActive(false);
				}
				
				// Same restore as the yes button but without storing RateUs, so the prompt can
				// return once the count reaches 3 again.
				if (mhit.collider.gameObject == dialogFeedBackButton.gameObject) 
		{
						Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
						
						mainMenuButton.SetActive(true);
						restartButton.SetActive(true);
						nextButton.SetActive(PlayerPrefs.GetInt("Level") != 10);
						
						dialog.SetActive(false);
						
				}
				
				// Restores menu and restart and hides next at level 10. Below 10, next keeps the
				// state Start left it in.
				if (mhit.collider.gameObject == dialogNoButton.gameObject) 
		{
						Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
						
						mainMenuButton.SetActive(true);
						restartButton.SetActive(true);
						dialog.SetActive(false);
						
						if(PlayerPrefs.GetInt("Level") == 10)
						{
								nextButton.SetActive(false);
						}
				}
				
				
		}
		
		
		}
