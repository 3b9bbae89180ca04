using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: does Unity's part. It loads the first scene and runs frames from commands read
/// on standard input, one a line; see README for the commands.
/// </summary>
public static class Program
{

  public static int Main(string[] args)
  {
    Host.UsePrefs(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
    if (!Start(args.Length > 0 ? args[0] : "GamePlay"))
    {
      return 0;
    }
    string line;
    while ((line = Console.ReadLine()) != null && Run(line))
    {
    }
    return 0;
  }

  /// <summary>
  /// Sets the project's layers, registers the scene builders, loads the scene and runs its first
  /// frame. False when no builder builds it.
  /// </summary>
  public static bool Start(string scene)
  {
    Host.Layers["ShipsLayer"] = 8;
    Host.Layers["ShipsLayer_Hunter"] = 9;
    Scenes.Register();
    Console.WriteLine("LoadLevel " + scene);
    return Host.Load(scene) && Host.Frame();
  }

  /// <summary>
  /// Runs one command. False once a scene is loaded that no builder builds.
  /// </summary>
  public static bool Run(string line)
  {
    var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
      return true;
    }
    string name = string.Join(" ", words.Skip(1));
    switch (words[0])
    {
      case "wait":
        return Frames((int)Math.Round(Number(words[1]) / 0.02));
      case "stick":
        var joyStick = Host.Find("JoyStick");
        var centre = Camera.main.WorldToScreenPoint(joyStick.transform.position);
        float x = Number(words[1]), y = Number(words[2]), radius = joyStick.GetComponent<JoyStick>().radius;
        Host.Pointer(centre.x + x * radius, centre.y + y * radius, x != 0 || y != 0);
        return true;
      case "tap":
        var at = Camera.main.WorldToScreenPoint(Host.Find(name).transform.position);
        Host.Pointer(at.x, at.y, true);
        if (!Frames(1))
        {
          return false;
        }
        Host.Pointer(at.x, at.y, false);
        return Frames(1);
      case "key":
        Host.Press(name);
        return Frames(1);
      case "place":
        Host.Find(string.Join(" ", words.Skip(1).SkipLast(3))).transform.position = new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]));
        return true;
      case "send":
        Host.Find(string.Join(" ", words.Skip(1).SkipLast(1))).SendMessage(words[^1]);
        return true;
      case "show":
        Console.WriteLine(Show(name));
        return true;
    }
    Console.WriteLine("unknown command: " + line);
    return true;
  }

  static bool Frames(int count)
  {
    for (int i = 0; i < count; i++)
    {
      if (!Host.Frame())
      {
        return false;
      }
    }
    return true;
  }

  static float Number(string word)
  {
    return float.Parse(word, CultureInfo.InvariantCulture);
  }

  /// <summary>
  /// One line of what the object has; off= names its components that are turned off.
  /// </summary>
  public static string Show(string name)
  {
    var shown = Host.Find(name);
    if (shown == null)
    {
      return name + " not found";
    }
    var line = name + " active=" + shown.activeInHierarchy + " pos=" + shown.transform.position + " scale=" + shown.transform.localScale + " tag=" + shown.tag;
    var animation = shown.GetComponent<Animation>();
    var text = shown.GetComponent<TextMesh>();
    var sound = shown.GetComponent<AudioSource>();
    line += animation == null ? "" : " anim=" + animation.Playing;
    line += text == null ? "" : " text=" + text.text;
    line += sound == null || sound.played.Count == 0 ? "" : " sound=" + sound.played.Last().name;
    var off = shown.GetComponents<Component>().Where(c => c is Behaviour b && !b.enabled || c is Collider k && !k.enabled);
    return line + (off.Any() ? " off=" + string.Join(",", off.Select(c => c.GetType().Name)) : "");
  }
}
