using UnityEngine;

/// <summary>
/// Scales coordinates laid out for an 800 x 480 screen to the screen's size.
/// </summary>
public static class Utils
{

  public static float getX(float x)
  {
    return x * Screen.width / 800f;
  }

  public static float getY(float y)
  {
    return y * Screen.height / 480f;
  }
}
