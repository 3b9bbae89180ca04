using UnityEngine;

/// <summary>
/// An on-screen button: raises TouchDown_Click_Event with its gameObject when the pointer goes down
/// over its own collider. Turning it off stops it, since Update no longer runs.
/// </summary>
public class DialogButton : MonoBehaviour
{

  public event System.Action<GameObject> TouchDown_Click_Event;

  void Update()
  {
    RaycastHit hit;
    if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject && TouchDown_Click_Event != null)
    {
      TouchDown_Click_Event(gameObject);
    }
  }
}
