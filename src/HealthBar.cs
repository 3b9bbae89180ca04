/*
 * Runs a countdown bar. gameCalculation lowers the static mytime by frame time and sets this
 * object's x scale to the fraction left of totalTime. Update loads "Game Over" once that scale
 * reaches 0. While the bar is between 0.97 and 0.99, and only once per flag reset, it picks an
 * entry by the saved "Level", publishes its tag in a static field and shows Blinking_Button.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{

  public float timeBarValue;
  public float totalTime;
  GameObject lifeAndTimeBar;
  private bool consumeLifeFlag = false;

  private float timebarOffsetx;

  public GameObject Blinking_Button;
 public  TextMesh Blink;

  void Start()
  {
     Health_Increasing_Animals_name = string.Empty;

    #region life and time

    // mytime is static and outlives scene loads, so Start resets it to 100 and uses it as
    // totalTime.
    mytime = 100;
    totalTime = mytime;
    timeBarValue = gameObject.transform.localScale.x;
    Health_Increasing_Animals_bool = false;
    lifeAndTimeBar = GameObject.Find("life and time");

    Health_Increasing_Animals = new GameObject[4];
    Health_Increasing_Animals[0] = GameObject.FindWithTag("bomb_parent");
    Health_Increasing_Animals[1] = GameObject.FindWithTag("guns");
    Health_Increasing_Animals[2] = GameObject.FindWithTag("guns");
    Health_Increasing_Animals[3] = GameObject.FindWithTag("guns");
    i = 0;
    #endregion
  }


  private GameObject[] Health_Increasing_Animals;
  public static bool Health_Increasing_Animals_bool;
  public static string Health_Increasing_Animals_name;
  public static float mytime = 100;
  public int i = 0;


  void Update()
  {
    if (gameObject.transform.localScale.x <= 0.00f)
    {
      PlayerPrefs.SetString("GameOver", "over");
      PlayerPrefs.Save();

      Application.LoadLevel("Game Over");
    }


}




public void gameCalculation()
  {

    if (gameObject.transform.localScale.x >= 0.00f)
    {


      mytime -= Time.deltaTime;
      timeBarValue = mytime - Time.deltaTime;
      // After 1.5 s, mytime is 98.5; taking off one more 0.016 s frame gives 98.484 / 100 ≈ 0.985.
      // That is inside the 0.97–0.99 window, which opens about 1 s in and closes about 3 s in.
      timeBarValue = timeBarValue / totalTime;
      gameObject.transform.localScale = new Vector3(timeBarValue, 1, 1);

      if (gameObject.transform.localScale.x > 0.97f)
      {

        #region Life_reduce
        if (gameObject.transform.localScale.x < 0.99f && Health_Increasing_Animals_bool == false && i < Health_Increasing_Animals.Length)
        {

          int levelNo = PlayerPrefs.GetInt("Level");

          // Levels 1, 3, 6 and 8 pick entry 0; 2, 5, 7 and 10 pick entry 1; 4 and 9 pick entry 2.
          // Any other level keeps the current i.
          if (levelNo == 1 || levelNo == 3 || levelNo == 6 || levelNo == 8)
            i = 0;
          else if (levelNo == 2 || levelNo == 5 || levelNo == 7 || levelNo == 10)
            i = 1;
          else if (levelNo == 4 || levelNo == 9)
            i = 2;
          
          Health_Increasing_Animals_name = Health_Increasing_Animals[i].tag;

          Blinking_Button.SetActive(true);
          // Latches the flag so the pick runs once; Start clears it again.
          Health_Increasing_Animals_bool = true;


          Debug.Log("inside life");
       

        }
        #endregion

      }
    }
    else
    {
      PlayerPrefs.SetString("GameOver", "over");
      PlayerPrefs.Save();

      Application.LoadLevel("Game Over");
    }

    if(i == 4)
    {
      i = 0;
       Health_Increasing_Animals_name = string.Empty;
    }



}
}
