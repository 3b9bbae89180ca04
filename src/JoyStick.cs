using UnityEngine;

/// <summary>
/// On-screen stick. A touch that starts on its button and is held gives the pointer's offset from the
/// stick's point on screen, in radii, cut to length 1.
/// </summary>
[RequireComponent(typeof(DialogButton))]
public class JoyStick : MonoBehaviour
{

  public bool joystickEnabled = true;
  // Pixels of pointer travel for a full push.
  public float radius = 40f;
  bool held;

  void Start()
  {
    GetComponent<DialogButton>().TouchDown_Click_Event += sender => held = true;
  }

  void Update()
  {
    if (!Input.GetMouseButton(0))
    {
      held = false;
    }
  }

  /// <summary>
  /// Zero with no such touch or while joystickEnabled is false.
  /// </summary>
  public Vector2 GetPosition()
  {
    if (!held || !joystickEnabled)
    {
      return new Vector2(0, 0);
    }
    Vector3 centre = Camera.main.WorldToScreenPoint(transform.position);
    float x = (Input.mousePosition.x - centre.x) / radius;
    float y = (Input.mousePosition.y - centre.y) / radius;
    float length = Mathf.Sqrt(x * x + y * y);
    return length > 1 ? new Vector2(x / length, y / length) : new Vector2(x, y);
  }
}
