using UnityEngine;

/// <summary>
/// The level's objectives panel, shown when the level starts. A tap on it closes it; GamePlay pauses
/// only once it is closed.
/// </summary>
[RequireComponent(typeof(DialogButton))]
public class Objectives : MonoBehaviour
{

  // 0 while the panel shows, 1 once it is closed.
  public static int objective_chek;

  void Start()
  {
    // Statics outlive a level, so the flag is cleared at each level start.
    objective_chek = 0;
    GetComponent<DialogButton>().TouchDown_Click_Event += Close;
  }

  void Close(GameObject sender)
  {
    objective_chek = 1;
    gameObject.SetActive(false);
  }
}
