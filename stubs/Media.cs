// Stand-in for the Unity engine: animation, sound, text, cameras, GUI, input, saved preferences and
// the application, each kept in plain state that the host can read. Nothing is rendered or heard.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public enum QueueMode
  {
    CompleteOthers,
    PlayNow = 4
  }

  public class AnimationClip : Object
  {
  }

  public class AnimationState
  {
    public float speed = 1f;
    public float length = 1f;
  }

  /// <summary>
  /// One clip plays at a time and goes on until another replaces it; a queued clip starts when the
  /// playing one has run its length.
  /// </summary>
  public class Animation : Behaviour
  {
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    readonly Queue<string> queue = new Queue<string>();
    string clip;
    double since;

    public AnimationState this[string name]
    {
      get
      {
        if (!states.ContainsKey(name))
        {
          states[name] = new AnimationState();
        }
        return states[name];
      }
    }

    /// <summary>
    /// Host side: the clip that plays now.
    /// </summary>
    public string Playing
    {
      get
      {
        while (queue.Count > 0 && Host.clock + 1e-6 >= since + this[clip].length / this[clip].speed)
        {
          since += this[clip].length / this[clip].speed;
          clip = queue.Dequeue();
        }
        return clip;
      }
    }

    public void Play(string animation)
    {
      queue.Clear();
      clip = animation;
      since = Host.clock;
    }

    /// <summary>
    /// No blending in the stand-in: the clip plays at once.
    /// </summary>
    public void CrossFade(string animation)
    {
      Play(animation);
    }

    public void Stop()
    {
      queue.Clear();
      clip = null;
    }

    public void PlayQueued(string animation, QueueMode mode)
    {
      if (mode == QueueMode.PlayNow || Playing == null)
      {
        Play(animation);
      }
      else
      {
        queue.Enqueue(animation);
      }
    }
  }

  public class AudioClip : Object
  {
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;

    /// <summary>
    /// Host side: the clips it was asked to play, in order.
    /// </summary>
    public readonly List<AudioClip> played = new List<AudioClip>();

    public void Play()
    {
      played.Add(clip);
    }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
    {
      played.Add(clip);
    }
  }

  public class TextMesh : Component
  {
    public string text;
  }

  public struct Color
  {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color red => new Color(1, 0, 0, 1);
    public static Color green => new Color(0, 1, 0, 1);
  }

  public class Material
  {
    public Color color = new Color(1, 1, 1, 1);
  }

  public class Renderer : Component
  {
    public bool enabled = true;
    public Material material = new Material();

    /// <summary>
    /// Each copy gets its own material, as renderer.material gives in Unity.
    /// </summary>
    internal override Component Copy()
    {
      var copy = (Renderer)base.Copy();
      copy.material = new Material { color = material.color };
      return copy;
    }
  }

  public class Texture2D : Object
  {
    public int width, height;
  }

  public static class Resources
  {
    /// <summary>
    /// Loads Resources/path.png from beside the program, its size read from the PNG header. As in
    /// Unity, not from a script's constructor.
    /// </summary>
    public static Object Load(string path, Type systemTypeInstance)
    {
      if (new StackTrace().GetFrames().Any(f => f.GetMethod() is ConstructorInfo c && c.DeclaringType.IsSubclassOf(typeof(MonoBehaviour))))
      {
        throw new InvalidOperationException("Resources.Load is not allowed in a MonoBehaviour constructor: call it from Awake or Start");
      }
      var png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"));
      return new Texture2D
      {
        name = path,
        width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)),
        height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))
      };
    }
  }

  public static class GUI
  {
    public static int depth;

    /// <summary>
    /// Host side: the rects drawn in this frame, in order.
    /// </summary>
    public static readonly List<Rect> drawn = new List<Rect>();

    public static void DrawTexture(Rect position, Texture2D image)
    {
      drawn.Add(position);
    }
  }

  public static class Screen
  {
    public static int width = 800, height = 480;
  }

  /// <summary>
  /// An orthographic camera, looking along its forward.
  /// </summary>
  public class Camera : Behaviour
  {
    public float orthographicSize = 5f;

    /// <summary>
    /// The first enabled camera tagged "MainCamera".
    /// </summary>
    public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

    float UnitsPerPixel => 2 * orthographicSize / Screen.height;

    public Ray ScreenPointToRay(Vector3 position)
    {
      var offset = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, 0);
      return new Ray(transform.position + transform.TransformDirection(offset), transform.forward);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      var offset = Vector3.Turn(position - transform.position, -transform.rotation.y);
      return new Vector3(Screen.width / 2f + offset.x / UnitsPerPixel, Screen.height / 2f + offset.y / UnitsPerPixel, offset.z);
    }
  }

  /// <summary>
  /// The pointer and buttons of this frame, as the host set them.
  /// </summary>
  public static class Input
  {
    internal static bool held, pressed, released;
    internal static readonly HashSet<string> buttons = new HashSet<string>();
    public static Vector3 mousePosition { get; internal set; }

    public static bool GetMouseButtonDown(int button) => pressed;
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonUp(int button) => released;
    public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
  }

  /// <summary>
  /// Saved as a plain text file, key=value a line, whole numbers bare and strings in double quotes.
  /// </summary>
  public static class PlayerPrefs
  {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    static string file;

    internal static void Open(string path)
    {
      file = path;
      values.Clear();
      foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
      {
        var value = line.Substring(line.IndexOf('=') + 1);
        values[line.Substring(0, line.IndexOf('='))] = value.StartsWith("\"") ? value.Substring(1, value.Length - 2) : (object)int.Parse(value);
      }
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
      return values.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
      values[key] = value;
    }

    public static string GetString(string key)
    {
      return values.TryGetValue(key, out var value) && value is string text ? text : "";
    }

    public static void SetString(string key, string value)
    {
      values[key] = value;
    }

    public static void Save()
    {
      File.WriteAllLines(file, values.Select(p => p.Key + "=" + (p.Value is string text ? "\"" + text + "\"" : p.Value)));
    }
  }

  public static class Application
  {
    public static string bundleIdentifier = "com.Company.ProductName";

    /// <summary>
    /// The rest of the frame still runs; at its end the level's objects go and the named scene is built.
    /// </summary>
    public static void LoadLevel(string name)
    {
      Console.WriteLine("LoadLevel " + name);
      Host.next = name;
    }

    /// <summary>
    /// Stands for the device's browser: prints the address.
    /// </summary>
    public static void OpenURL(string url)
    {
      Console.WriteLine("OpenURL " + url);
    }
  }

  public static class Debug
  {
    public static void Log(object message)
    {
      Console.WriteLine(message);
    }

    /// <summary>
    /// An editor gizmo: draws nothing.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
    }
  }
}
