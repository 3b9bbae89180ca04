/*
 * Moves the player character from an on-screen joystick and manages nearby animals. Each frame it
 * turns by the stick's x, moves forward or back scaled by the stick's larger axis, applies its own
 * gravity to moveDirection and picks a trot, gallop or idle clip. An overlap sphere on enemyLayer
 * makes enemies within 4 units stop their Way_Points, face the gorilla and play an attack clip
 * while time slows to 0.8. When nothing is in range, the animals captured at Start get an idle
 * clip instead. A downward ray that lands on a "death"-tagged object plays Death, saves "GameOver"
 * and loads the "Game Over" scene a second later. Start must run before Update, because it fills
 * moveJoystick, character, enemyLayer and List_of_Animals.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CharacterController))]
public class Gorrila : MonoBehaviour
{

  public float speed = 5f;
  public float jumpSpeed = 1f;
  bool canJump = true;
  public GameObject moveJoystickObject;
  JoyStick moveJoystick;
  public GameObject GorrilaObject;
  private Vector3 moveDirection = Vector3.zero;
  float finalSpeed;
  CharacterController character;
  Vector3 velocity;
  private int hitCount;

  DialogButton jumpButton;

  void Start()
  {

    // camera must be assigned in the Inspector before Start, since its AudioSource is read here.
    mainAudioSource = camera.GetComponent<AudioSource>();
    moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
    character = GetComponent<CharacterController>();
    // The scene needs an active object named "JumpButton" with a DialogButton; touching it calls
    // JumbButton_OnClick, the touch version of the keyboard Jump handling in Update.
    jumpButton = GameObject.Find("JumpButton").GetComponent<DialogButton>();

    jumpButton.TouchDown_Click_Event += JumbButton_OnClick;
    // Turns the layer index into a bit mask for OverlapSphere; a layer at index 8 gives 1 << 8 =
    // 256.
    enemyLayer = 1 << LayerMask.NameToLayer("ShipsLayer");
    // Captured once, so objects tagged "Enemy" later are not in the list, and objects retagged
    // later stay in it.
    List_of_Animals = GameObject.FindGameObjectsWithTag("Enemy");
  }

  public float radius = 5.0f;

  public void JumbButton_OnClick(GameObject sender)
  {
    // Ignored while the joystick's joystickEnabled is false. Setting moveDirection.y feeds the
    // manual gravity in Update, and the force and crossfade act on GorrilaObject.
    if (moveJoystick.joystickEnabled)
    {
      moveDirection.y = jumpSpeed;
      GorrilaObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 5000f);
      GorrilaObject.GetComponent<Animation>().CrossFade("Jump");

    }
  }

  private float distance;
  private int enemyLayer;
  private GameObject[] List_of_Animals;
  public Camera cam1, cam2;
  public int chek;
  public GameObject hunter;
  public Vector3 stuff;
  public GameObject camera;
  public AudioClip clickSound;
  AudioSource mainAudioSource;

  void Update()
  {

    // Only colliders on enemyLayer within 15 units count; those nearer than 4 react, and the rest
    // resume their Way_Points.
    Collider[] hitColliders = Physics.OverlapSphere(GorrilaObject.transform.position, 15.0f, enemyLayer);
    Debug.Log("hitColider" + hitColliders.Length);

    if (hitColliders.Length > 0)
    {
      for (int i = 0; i < hitColliders.Length; i++)
      {
        float distToCenter = Vector3.Distance(hitColliders[i].gameObject.transform.position, GorrilaObject.transform.position);

        if (distToCenter < 4f)
        {
          // Set on every frame an enemy is within 4 units; once none are, the code after the
          // joystick read raises it by 0.03 per frame.
          Time.timeScale = 0.8f;

          // Both the exact name and the "Enemy" tag must match. GorrilaCollisionScript retags a
          // touched enemy "Untagged", which removes it from these branches.
          if (hitColliders[i].gameObject.name.Equals("Civilian") && hitColliders[i].gameObject.tag == "Enemy")
          {
            hitColliders[i].GetComponent<Way_Points>().enabled = false;

            hitColliders[i].gameObject.transform.LookAt(GorrilaObject.transform);
          }

          if (hitColliders[i].gameObject.name.Equals("BEAR") && hitColliders[i].gameObject.tag == "Enemy")
          {
            hitColliders[i].GetComponent<Way_Points>().enabled = false;

            hitColliders[i].gameObject.transform.LookAt(GorrilaObject.transform);
            hitColliders[i].gameObject.GetComponent<Animation>().Play("2LegsClawsAttackL");
          }


          if (hitColliders[i].gameObject.name.Equals("HIPPOPOTAMUS") && hitColliders[i].gameObject.tag == "Enemy")
          {
            hitColliders[i].GetComponent<Way_Points>().enabled = false;

            hitColliders[i].gameObject.transform.LookAt(GorrilaObject.transform);
            hitColliders[i].gameObject.GetComponent<Animation>().Play("bite");
          }

          if ((hitColliders[i].gameObject.name.Equals("cheetahh") && hitColliders[i].gameObject.tag == "Enemy") || (hitColliders[i].gameObject.name.Equals("panther") && hitColliders[i].gameObject.tag == "Enemy"))
          {
            hitColliders[i].GetComponent<Way_Points>().enabled = false;

            hitColliders[i].gameObject.transform.LookAt(GorrilaObject.transform);

            hitColliders[i].gameObject.GetComponent<Animation>().Play("Attack");
          }

        }
        else
        {
          if (hitColliders[i].gameObject.tag == "Enemy")
          {
            Debug.Log("way points enabled ... !!! ");
            hitColliders[i].GetComponent<Way_Points>().enabled = true;
          }
        }
      }
    }
    else
    {
      for (int i = 0; i < List_of_Animals.Length; i++)
      {
        // Way_Points is turned off for every listed object, but the idle clip plays only if the
        // object is still tagged "Enemy". Names missing from the switch keep their current
        // animation.
        List_of_Animals[i].gameObject.GetComponent<Way_Points>().enabled = false;
        if (List_of_Animals[i].gameObject.tag == "Enemy")
        {
          switch (List_of_Animals[i].gameObject.name)
          {
            case "LION":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle");
              break;
            case "Deer":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Eating");
              break;

            case "BEAR":

              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("4LegsRoar");
              break;
            case "Wolf":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Rest");
              break;
            case "Civilian":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Idle_Combat_Base");
              break;
            case "HIPPOPOTAMUS":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle2");
              break;

            case "panther":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("Fight Idle");
              break;

            case "ELEPHANT":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idleEat");
              break;
            case "Fox":
              List_of_Animals[i].gameObject.GetComponent<Animation>().Play("idle_eat");
              break;
            default:

              break;

          }


        }

      }



    }



    Vector2 joystickMaxValue = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
    // Speed follows the stick's larger axis: a stick at (0.3, -0.8) with speed 5 gives 0.8 * 5 =
    // 4.
    finalSpeed = speed * (joystickMaxValue.x > joystickMaxValue.y ? joystickMaxValue.x : joystickMaxValue.y);

    // Recovers from the slowdown: 0.8 passes 1 after seven steps of 0.03 and is clamped to 1.
    if (Time.timeScale < 1)
    {
      Time.timeScale += 0.03f;
      if (Time.timeScale > 1)
      {
        Time.timeScale = 1;
      }
    }

    Vector3 forward = transform.TransformDirection(Vector3.forward);
    // A negative y drives backward at the same magnitude. SimpleMove takes units per second and
    // adds gravity itself.
    if (moveJoystick.GetPosition().y < 0)
    {
      character.SimpleMove(forward * -finalSpeed);
    }
    else
    {
      character.SimpleMove(forward * finalSpeed);

    }

    // Turns by the stick's x value in degrees each frame.
    transform.Rotate(0, moveJoystick.GetPosition().x, 0);
    if (Input.GetButtonDown("Jump"))
    {
      moveDirection.y = jumpSpeed;

      GorrilaObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 5000f);
      GorrilaObject.GetComponent<Animation>().CrossFade("Jump");
    }

    // Manual gravity: from jumpSpeed 1, y reaches 0 after 1/13 ≈ 0.077 s. The walk clips below
    // wait for y <= 0, so they don't cut into a jump while it is rising.
    moveDirection.y -= 13f * Time.deltaTime;
    character.Move(moveDirection * Time.deltaTime);

    // A stick y magnitude above 0 and below 0.5 trots, 0.5 or more gallops, and exactly 0 idles.
    if (Mathf.Abs(moveJoystick.GetPosition().y) > 0)
    {
      if (Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f && moveDirection.y <= 0)
      {
        GorrilaObject.GetComponent<Animation>().CrossFade("Trot");
      }
    }

    if (Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
    {

      GorrilaObject.GetComponent<Animation>()["Gallop"].speed = 1;
      // CheckRaycasting runs first and, when something is ahead, has already crossfaded to
      // "attack", so Gallop is skipped that frame.
      if (moveDirection.y <= 0 && !CheckRaycasting())
      {
        GorrilaObject.GetComponent<Animation>().CrossFade("Gallop");
      }
    }
    else if (moveJoystick.GetPosition().y == 0)
    {
      if (moveDirection.y <= 0)
      {
        GorrilaObject.GetComponent<Animation>().CrossFade("Idle01");
      }

    }

    RayCastWater_Colision();



  }



  /// <summary>
  /// Casts 6 units forward from 2 units above the pivot. A "Hurdle" or "Enemy" hit plays the attack
  /// crossfade as a side effect and returns true.
  /// </summary>
  public bool CheckRaycasting()
  {
    Vector3 rayOrigin = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
    Debug.DrawRay(rayOrigin, transform.forward * 6, Color.red);
    if (Physics.Raycast(rayOrigin, transform.TransformDirection(Vector3.forward), out hit, 6))
    {
      if (hit.transform.tag == "Hurdle" || hit.transform.tag == "Enemy")
      {
        Debug.Log("Rayyyyyyyyyyyyyyyyyyyyyyyyyy");
        GorrilaObject.GetComponent<Animation>().CrossFade("attack");
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Shared by both raycast methods, so it holds the result of whichever ran last.
  /// </summary>
  RaycastHit hit;


  public bool RayCastWater_Colision()
  {
    // Starts 0.45 below the pivot and reaches 2.5 units down, which finds the surface under the
    // character.
    Vector3 rayOrigin = new Vector3(transform.position.x, transform.position.y - .45f, transform.position.z);

    if (Physics.Raycast(rayOrigin, transform.TransformDirection(Vector3.down), out hit, 2.5f))
    {
      Debug.Log("ray hit object:" + hit.transform.name);
      Debug.DrawRay(rayOrigin, transform.up * -2, Color.green);

      // Slowing time to 0.7 is ramped back toward 1 by Update on the following frames.
      if (hit.transform.tag == "death")
      {
        GorrilaObject.GetComponent<Animation>().CrossFade("Death");
        Time.timeScale = 0.7f;
        StartCoroutine(overGame());
        return true;

      }

    }
    return false;
  }

  /// <summary>
  /// Shows cam2 for one second, then returns to cam1.
  /// </summary>
  IEnumerator Came_Change()
  {
    cam1.enabled = false;
    cam2.enabled = true;
    yield return new WaitForSeconds(1);
    cam2.enabled = false;
    cam1.enabled = true;


  }


  IEnumerator overGame()
  {
    // WaitForSeconds follows Time.timeScale, so while time is slowed the wait is longer in real
    // time. The "GameOver" key is saved before the scene changes.
    yield return new WaitForSeconds(1);
    PlayerPrefs.SetString("GameOver", "over");
    PlayerPrefs.Save();

    Application.LoadLevel("Game Over");

  }



}
