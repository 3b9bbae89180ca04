/*
 * Reacts to the gorilla's physics contacts by tag and name. Each hurdle raises
 * GoatCollisionWithObjectType_, disables its own collider and takes 0.2 off the health bar, ending
 * the game once the bar is nearly empty. Touching an "Enemy" switches to cam2 and freezes the
 * Gorrila controller and jump button for 4 seconds. For the hostile tags, a score chosen from the
 * parent object's tag floats up as text that iTween animates and then destroys. Touching a wolf
 * makes it play Death, then a sleep clip.
 */
using UnityEngine;
using System.Collections;

public class GorrilaCollisionScript : MonoBehaviour
{

  private int score = 0;
  public GameObject scoreObject;
  private GameObject lastHitObject;

  Gorrila gorrilaScript;
  public static int col_chek = 0;
  public GameObject blood;
  public Camera cam1, cam2;


  public GameObject healthBar;
  public TextMesh Health_Increasing_Animals_text;
  public GameObject Blinking_Button;
  private float healthVal;

  //Subscriber :
  public static event System.Action<GameObject> GoatCollisionWithObjectType_;

  void Start()
  {

    // The Gorrila controller sits on a parent object. healthVal starts at 1 and is written back as
    // the bar's x scale.
    gorrilaScript = transform.GetComponentInParent<Gorrila>();

    healthVal = 1;

  }

  void OnCollisionEnter(Collision collision)
  {
    Debug.Log("colision detected :" + collision.gameObject.name);
    if (collision.collider.gameObject.tag == "death")
    {

      Debug.Log("horse is collided with deathAreas :::");
    }

    // Health is checked before it is reduced: 1 → 0.8 → 0.6 → 0.4 → 0.2, so the fifth hurdle finds
    // x below 0.25 and loads "Game Over".
    if (collision.collider.gameObject.tag == "Hurdle")
    {
      GoatCollisionWithObjectType_(collision.gameObject);

      // Disabling the hurdle's BoxCollider makes each hurdle count once.
      collision.collider.gameObject.GetComponent<BoxCollider>().enabled = false;

      if (healthBar.transform.localScale.x < .25f)
      {
        PlayerPrefs.SetString("GameOver", "over");
        PlayerPrefs.Save();
        Application.LoadLevel("Game Over");
      }
      healthVal = healthVal - 0.2f;
      healthBar.transform.localScale = new Vector3(healthVal, 2, 1);
    }
    if (collision.collider.gameObject.tag == "guns" || collision.collider.gameObject.tag == "bomb")
    {

      Debug.Log("going to turn off red sigh");
      // The gun or bomb needs a child named "red".
      collision.collider.gameObject.transform.Find("red").gameObject.SetActive(false);

    }

    if (collision.collider.gameObject.name.Equals("FinalPoint"))
    {

      collision.collider.gameObject.SetActive(false);

    }

    if (collision.collider.tag == "Enemy" || collision.collider.tag == "guns" || collision.collider.tag == "hunt" || collision.collider.tag == "bomb" || collision.collider.tag == "robber")
    {
      // Reads collision.transform.parent, so objects with these tags are expected to have a
      // parent; its tag also chooses the score below.
      Debug.Log("ParentOfCollionedOnbject :" + collision.transform.parent.name);

      if ((collision.collider.tag == "Enemy") || (collision.collider.tag == "gorila_Enemy"))
      {
        // Faces the enemy, then freezes control and shows cam2; Collision_Cam_Delay undoes all of
        // this after 4 seconds.
        gameObject.transform.LookAt(collision.collider.gameObject.transform);

        gameObject.GetComponentInParent<Gorrila>().enabled = false;
        cam1.enabled = false;
        cam2.enabled = true;


        // Retagging stops this enemy from triggering the freeze again and drops it from Gorrila's
        // "Enemy" checks.
        collision.gameObject.tag = "Untagged";
      

        GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled = false;
        StartCoroutine(Collision_Cam_Delay());

      }



      // Only the last object hit is remembered: hitting A twice scores once, but A, B, A scores
      // three times.
      if (collision.collider.gameObject != lastHitObject)
      {
        lastHitObject = collision.collider.gameObject;

        goatCollidedWithObjectType(collision.gameObject.transform.parent.tag);
        DisplayTextOnCollision();

        GoatCollisionWithObjectType_(collision.gameObject);

      }
      if (collision.collider.gameObject.name.Equals("FinalPoint"))
      {

        collision.collider.gameObject.SetActive(false);

      }

      if (collision.collider.gameObject.name.Equals("Wolf"))
      {

        gameObject.GetComponent<Animation>().Play("attack");
        collision.collider.gameObject.GetComponent<Way_Points>().enabled = false;
        collision.collider.gameObject.GetComponent<Animation>().Stop();
        collision.collider.gameObject.GetComponent<Animation>().PlayQueued("Death", QueueMode.PlayNow);
        collision.collider.gameObject.GetComponent<Animation>().PlayQueued("lopp Sleep", QueueMode.CompleteOthers);





      }
    }
  }

  void DisplayTextOnCollision()
  {
    // Clones scoreObject at its own pose. The copy grows to 0.4, rises 1 unit while drifting
    // 0.1–0.9 to the right, fades over 1 second and is destroyed after 2.
    var go = (GameObject)Instantiate(scoreObject, scoreObject.transform.position, scoreObject.transform.rotation);
    go.GetComponent<Renderer>().enabled = true;
    var goTextMesh = go.GetComponent<TextMesh>();
    goTextMesh.text = score.ToString();
    //now we use iTween to animate the text object: scale it and move it up and fade it out of existence

    iTween.ScaleTo(go, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
    iTween.MoveTo(go, iTween.Hash("x", go.transform.position.x + Random.Range(1f, 9f) / 10f, "y", go.transform.position.y + 1f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
    iTween.FadeTo(go, iTween.Hash("alpha", 0, "time", 1f));

    Destroy(go, 2);//Object will get destroyed in 2seconds

  }

  /// <summary>
  /// A tag not listed leaves score at the previous hit's value, starting from 0. For example, a
  /// parent tagged "hipo" shows 35.
  /// </summary>
  public void goatCollidedWithObjectType(string tag)
  {
    switch (tag)
    {
      case "zebra":
        score = 10;
        break;
      case "lion":
        score = 20;
        break;
      case "elephent":
        score = 25;
        break;
      case "uncatagory":
        score = 30;
        break;
      case "hipo":
        score = 35;
        break;

      case "bomb_parent":
        score = 35;
        break;

      case "deer":
        score = 10;
        break;
      case "levl2":
        score = 15;
        break;
      case "beer":
        score = 20;
        break;
      case "cheetah":
        score = 25;
        break;

      case "wolf":
        score = 15;
        break;


      case "hunter_parent":
        score = 15;
        break;


      case "gorila":
        score = 15;
        break;


      case "fox":

        score = 15;
        break;







    }
  }


  IEnumerator Collision_Cam_Delay()
  {


    yield return new WaitForSeconds(4);
    cam1.enabled = true;
    cam2.enabled = false;
    // Clears the LookAt rotation from the contact before control returns.
    this.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);




    this.gameObject.GetComponentInParent<Gorrila>().enabled = true;
    GameObject.Find("JumpButton").GetComponent<DialogButton>().enabled = true;



  }

  IEnumerator overGame()
  {

    yield return new WaitForSeconds(1);





  }
}
