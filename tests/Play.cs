using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scenes with PlayerPrefs of its own, drives them with the example's
/// typed commands and reads what they printed.
/// </summary>
public abstract class Play
{

  readonly StringWriter output = new StringWriter();

  protected Play()
  {
    Console.SetOut(output);
    Host.UsePrefs(Path.GetTempFileName());
    Host.Pointer(0, 0, false);
    Time.timeScale = 1;
    Screen.width = 800;
    GameConstants.gamePlayCount = 0;
  }

  protected string Printed => output.ToString();

  protected static bool Run(params string[] lines)
  {
    return lines.All(Program.Run);
  }

  protected static GameObject Find(string name)
  {
    return Host.Find(name);
  }

  protected static T Get<T>(string name)
  {
    return Find(name).GetComponent<T>();
  }

  protected static bool Active(string name)
  {
    return Find(name).activeInHierarchy;
  }

  protected static string Anim(string name)
  {
    return Get<Animation>(name).Playing;
  }

  protected static string Sound(string name)
  {
    return Get<AudioSource>(name).played.Last().name;
  }

  protected static void AssertGameOver()
  {
    Assert.Equal("Game Over", Host.Scene);
    Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
  }
}
