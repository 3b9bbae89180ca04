/// <summary>
/// Values shared across scenes for as long as the app runs.
/// </summary>
public static class GameConstants
{

  // Visits to the end screen, for the rate-us prompt.
  public static int gamePlayCount;
}
