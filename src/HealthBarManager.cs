/*
 * Each frame, and from both bullet handlers, ManageHealthBar adds -Bullet_Damage to the
 * HealthBar's x scale, skipping this when no bar is assigned.
 */
using UnityEngine;

public class HealthBarManager : MonoBehaviour {

  // Use this for initialization
  void Start () {

    // HealthBar must be assigned before Start runs.
    renderer = HealthBar.GetComponent<Renderer>();

  }

  // Update is called once per frame
  void Update () {

    ManageHealthBar();

  }

  void ManageHealthBarSoldierBullet()
  {
    ManageHealthBar();
  }


  void ManageHealthBarHeliBullet()
  {
    ManageHealthBar();
  }

  public void ManageHealthBar()
  {
    float Bullet_Damage = 0;

    if(this.HealthBar){
      this.HealthBar.transform.localScale += new Vector3(-Bullet_Damage,0f, 0f);
      
    }
  }

  public GameObject HealthBar;
  private Renderer renderer;
}
