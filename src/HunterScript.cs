/*
 * Drives a hunter. Each frame, until a snake hit sets Hunter_Collision_Chek, it scans 15 units on
 * the "ShipsLayer_Hunter" layer. A collider within 11 units turns the hunter toward Gorrila_Object
 * and starts Hunter_Attack once; a farther one clears Hunter_Bool and stops the attack. Staying
 * near for 4 seconds kills the gorilla, and "Game Over" loads 5 seconds later. Touching
 * "snake_anim_fbx" while tagged "hunt" makes the hunter die instead and returns control to the
 * gorilla after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class HunterScript : MonoBehaviour
{

  private int enemyHunter;

  void Start()
  {

    Hunter_Bool = false;
    Hunter_Collision_Chek = 0;
    Animation_Playing = 0;
    Debug.Log("HunterBool" + Hunter_Bool);
    // Only colliders on this layer are seen by the scan; index 10 would give 1 << 10 = 1024.
    enemyHunter = 1 << LayerMask.NameToLayer("ShipsLayer_Hunter");
  }


  /// <summary>
  /// While Hunter_Bool holds, each pass waits 4 s and then kills the gorilla unless a snake hit set
  /// Hunter_Collision_Chek. Animation_Playing makes the kill run once while the loop goes on.
  /// </summary>
  IEnumerator Hunter_Attack()
  {
    while (true)
    {

      if (Hunter_Bool == true)
      {
        yield return new WaitForSeconds(4);
        // Rechecked after the wait, because a snake hit may have set Hunter_Collision_Chek in the
        // meantime.
        if (Hunter_Bool == true && Hunter_Collision_Chek != 1)
        {
          CamMain.enabled = false;
          Cam2.enabled = true;
          Gorrila_Object.GetComponentInParent<Gorrila>().enabled = false;
          if (Animation_Playing != 1)
          {
            Gorrila_Object.GetComponent<Animation>().Play("death");
            Gorrila_Object.GetComponent<BoxCollider>().enabled = false;
            Animation_Playing = 1;
            gameObject.GetComponent<AudioSource>().PlayOneShot(fire);
            GameObject b = Instantiate(Blood, Gorrila_Object.transform.position, Gorrila_Object.transform.rotation) as GameObject;
            Destroy(b, 1);
            // After the shot, the hunter runs off along its Way_Points with its own BoxCollider
            // off.
            gameObject.GetComponent<Animation>().Play("Run");
            gameObject.GetComponent<Way_Points>().enabled = true;
            gameObject.GetComponent<BoxCollider>().enabled = false;

            StartCoroutine(GameOver());
          }
          Debug.Log("8Seconds");

        }
      }
      else
      {
        yield return null;

      }

    }
  }


  IEnumerator GameOver()
  {
    yield return new WaitForSeconds(5);
    PlayerPrefs.SetString("GameOver", "over");
    PlayerPrefs.Save();

    Application.LoadLevel("Game Over");


  }

  public GameObject Gorrila_Object;
  public bool Hunter_Bool;
  public Camera Cam2, CamMain;
  public int Hunter_Collision_Chek;
  public int Animation_Playing;
  public GameObject Blood;
  public AudioClip maleScream;

  public AudioClip fire;

  void Update()
  {
    if (Hunter_Collision_Chek != 1)
    {

      Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, 15.0f, enemyHunter);
      Debug.Log("hitColider_Hunter" + hitColliders.Length);



      if (hitColliders.Length > 0)
      {
        // Each collider is judged in turn. With one near and one far collider in the same frame,
        // the last one in the array decides whether the attack keeps running.
        for (int i = 0; i < hitColliders.Length; i++)
        {
          float distToCenter = Vector3.Distance(hitColliders[i].gameObject.transform.position, gameObject.transform.position);
          Debug.Log("dis_hunter" + distToCenter);


          if (distToCenter < 11f)
          {
            Debug.Log("Near");
            // One attack loop at a time, started by name so that "Far" can stop it.
            if (!Hunter_Bool)
            {
              Hunter_Bool = true;
              StartCoroutine("Hunter_Attack");
            }
            gameObject.transform.LookAt(Gorrila_Object.transform);




          }
          else
          {
            Debug.Log("Far");
            Hunter_Bool = false;
            StopCoroutine("Hunter_Attack");

          }

        }
      }
    }

  }

  void OnCollisionEnter(Collision collidingOne)
  {
    Debug.Log("ok");
    if (collidingOne.collider.name.Equals("snake_anim_fbx") && gameObject.tag == "hunt")
    {
      Gorrila_Object.GetComponentInParent<Gorrila>().enabled = false;
      CamMain.enabled = false;
      Cam2.enabled = true;

      // Set here and only reset in Start: it ends the Update scans and blocks the kill, even
      // partway through the 4 second wait.
      Hunter_Collision_Chek = 1;
      StartCoroutine(Came_Change());


      Gorrila_Object.GetComponent<Animation>().PlayQueued("attack", QueueMode.PlayNow);

      gameObject.GetComponent<Animation>().PlayQueued("Daying_on_belt", QueueMode.PlayNow);


      // At 0.1 speed, the dying clip plays ten times slower than normal.
      gameObject.GetComponent<Animation>()["Daying_on_belt"].speed = 0.1f;

      gameObject.GetComponent<AudioSource>().PlayOneShot(maleScream);
    }
  }

  IEnumerator Came_Change()
  {
    yield return new WaitForSeconds(3);
    Cam2.enabled = false;
    CamMain.enabled = true;
    Gorrila_Object.GetComponentInParent<Gorrila>().enabled = true;

  }
}
