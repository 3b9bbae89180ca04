// Stand-in for the analytics service: nothing is sent; each call prints what it would send.
using System;

public static class Analytics
{
  public static void LogScreen(string name)
  {
    Console.WriteLine("Analytics: screen " + name);
  }

  public static void LogEvent(string category, string action, long value)
  {
    Console.WriteLine("Analytics: event " + category + "/" + action + "/" + value);
  }

  public static void GamePlayStart(int level)
  {
    Console.WriteLine("Analytics: start level " + level);
  }

  public static void GamePlayFail(int level)
  {
    Console.WriteLine("Analytics: fail level " + level);
  }

  public static void GamePlayComplete(int level)
  {
    Console.WriteLine("Analytics: complete level " + level);
  }
}
