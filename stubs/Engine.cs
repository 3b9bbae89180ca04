// Stand-in for the Unity engine, not a rebuilt engine: the objects, components and frame loop that
// the game's scripts call, each doing in the plainest way what Unity does. Rotation is about the
// vertical axis only, and a parent's scale does not carry to its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    public string name;
    internal bool destroyed;

    /// <summary>
    /// False for null and for destroyed objects, as in Unity.
    /// </summary>
    public static implicit operator bool(Object o)
    {
      return o != null && !o.destroyed;
    }

    /// <summary>
    /// Removed at the end of the frame, or once t scaled seconds have passed.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f)
    {
      Host.destroys.Add((obj, Host.clock + t));
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
      var copy = Host.Clone((GameObject)original, null);
      copy.name += "(Clone)";
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      return copy;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public new string name => gameObject.name;

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }

    public T GetComponentInParent<T>()
    {
      return gameObject.GetComponentInParent<T>();
    }

    internal virtual Component Copy()
    {
      return (Component)MemberwiseClone();
    }
  }

  public class Behaviour : Component
  {
    bool on = true;

    public bool enabled
    {
      get { return on; }
      set
      {
        if (on && !value && gameObject.activeInHierarchy)
        {
          Host.Call(this, "OnDisable");
        }
        on = value;
      }
    }
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;

    /// <summary>
    /// Runs at once to its first yield, then on in the frames after Update.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
      StartCoroutine(routine, null);
    }

    public void StartCoroutine(string methodName)
    {
      StartCoroutine((IEnumerator)Host.Call(this, methodName), methodName);
    }

    void StartCoroutine(IEnumerator routine, string methodName)
    {
      var running = new Host.Routine { owner = this, steps = routine, method = methodName };
      if (Host.Step(running))
      {
        Host.routines.Add(running);
      }
    }

    /// <summary>
    /// As in Unity, only the coroutines of this script started by that name stop here.
    /// </summary>
    public void StopCoroutine(string methodName)
    {
      Host.routines.RemoveAll(r => r.owner == this && r.method == methodName);
    }
  }

  public class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute
  {
    internal readonly Type type;

    public RequireComponent(Type type)
    {
      this.type = type;
    }
  }

  public class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    bool active = true;

    public GameObject(string name)
    {
      this.name = name;
      transform = Add(new Transform());
      Host.objects.Add(this);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
      active = value;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>()
    {
      return components.OfType<T>().ToArray();
    }

    public T GetComponentInParent<T>()
    {
      for (var t = transform; t != null; t = t.parent)
      {
        var found = t.gameObject.GetComponent<T>();
        if (found != null)
        {
          return found;
        }
      }
      return default;
    }

    /// <summary>
    /// Adds first the components that a [RequireComponent] of T names and the object lacks.
    /// </summary>
    public T AddComponent<T>() where T : Component
    {
      return (T)AddComponent(typeof(T));
    }

    Component AddComponent(Type type)
    {
      foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
      {
        if (!components.Any(need.type.IsInstanceOfType))
        {
          AddComponent(need.type);
        }
      }
      return Add((Component)Activator.CreateInstance(type));
    }

    internal T Add<T>(T component) where T : Component
    {
      component.gameObject = this;
      components.Add(component);
      if (component is MonoBehaviour && activeInHierarchy)
      {
        Host.Call(component, "Awake");
      }
      return component;
    }

    public void SendMessage(string methodName)
    {
      foreach (var script in GetComponents<MonoBehaviour>())
      {
        Host.Call(script, methodName);
      }
    }

    public static GameObject Find(string name)
    {
      return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public static GameObject FindWithTag(string tag)
    {
      return FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }
  }

  public class Transform : Component
  {
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 local;
    internal float yaw;
    Transform owner;
    public Vector3 localScale = new Vector3(1, 1, 1);

    /// <summary>
    /// Setting it keeps the world position and rotation, as in Unity.
    /// </summary>
    public Transform parent
    {
      get { return owner; }
      set
      {
        var at = position;
        var turn = rotation;
        owner?.children.Remove(this);
        owner = value;
        owner?.children.Add(this);
        position = at;
        rotation = turn;
      }
    }

    public Vector3 position
    {
      get { return owner == null ? local : owner.position + Vector3.Turn(local, owner.rotation.y); }
      set { local = owner == null ? value : Vector3.Turn(value - owner.position, -owner.rotation.y); }
    }

    public Quaternion rotation
    {
      get { return new Quaternion(yaw + (owner == null ? 0 : owner.rotation.y)); }
      set { yaw = value.y - (owner == null ? 0 : owner.rotation.y); }
    }

    public Quaternion localRotation
    {
      set { yaw = value.y; }
    }

    public Vector3 forward => TransformDirection(Vector3.forward);
    public Vector3 up => Vector3.up;

    public Vector3 TransformDirection(Vector3 direction)
    {
      return Vector3.Turn(direction, rotation.y);
    }

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
      yaw += yAngle;
    }

    public void LookAt(Transform target)
    {
      var way = target.position - position;
      rotation = new Quaternion((float)(Math.Atan2(way.x, way.z) * 180 / Math.PI));
    }

    public Transform Find(string name)
    {
      return children.FirstOrDefault(c => c.name == name);
    }
  }

  /// <summary>
  /// The host's side, not Unity's API: scene builders, frames, pointer and buttons, and objects found
  /// by name, inactive ones too.
  /// </summary>
  public static class Host
  {
    internal class Routine
    {
      public MonoBehaviour owner;
      public IEnumerator steps;
      public string method;
      public int frame;
      public double until;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Routine> routines = new List<Routine>();
    internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
    internal static double clock;
    static int frame;
    internal static string next;

    /// <summary>
    /// The project's layer settings: Unity's built-in layers, and the user layers that the host adds.
    /// </summary>
    public static readonly Dictionary<string, int> Layers = new Dictionary<string, int>
    {
      { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
    };

    /// <summary>
    /// The scene that the last LoadLevel loaded.
    /// </summary>
    public static string Scene { get; private set; }

    public static void Register(string scene, Action build)
    {
      scenes[scene] = build;
    }

    /// <summary>
    /// PlayerPrefs are read from this file and saved to it.
    /// </summary>
    public static void UsePrefs(string path)
    {
      PlayerPrefs.Open(path);
    }

    /// <summary>
    /// Puts the pointer at a screen point, pressed or not, from the next frame on.
    /// </summary>
    public static void Pointer(float x, float y, bool down)
    {
      Input.mousePosition = new Vector3(x, y, 0);
      Input.released = Input.held && !down;
      Input.pressed = down;
      Input.held = down;
    }

    /// <summary>
    /// Presses an input button for the next frame.
    /// </summary>
    public static void Press(string button)
    {
      Input.buttons.Add(button);
    }

    public static GameObject Find(string name)
    {
      return objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Runs one frame: Start, collisions, Update, coroutines, OnGUI, then the destroys and the level
    /// load that fall due. False once a level is loaded that no builder builds.
    /// </summary>
    public static bool Frame()
    {
      frame++;
      clock += Time.deltaTime;
      Time.timeSinceLevelLoad += Time.deltaTime;
      var scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
      foreach (var script in scripts.Where(s => !s.started && Live(s)))
      {
        script.started = true;
        Call(script, "Start");
      }
      Collide();
      foreach (var script in scripts.Where(s => s.started && Live(s)))
      {
        Call(script, "Update");
      }
      foreach (var running in routines.ToList())
      {
        if (running.owner.destroyed || running.owner.gameObject.activeInHierarchy && running.frame < frame && running.until <= clock + 1e-6 && !Step(running))
        {
          routines.Remove(running);
        }
      }
      GUI.drawn.Clear();
      foreach (var script in scripts.Where(s => s.started && Live(s)))
      {
        Call(script, "OnGUI");
      }
      Input.pressed = Input.released = false;
      Input.buttons.Clear();
      foreach (var due in destroys.Where(d => d.at <= clock + 1e-6).ToList())
      {
        destroys.Remove(due);
        Remove(due.target);
      }
      return next == null || Load(next);
    }

    /// <summary>
    /// Every object of the level goes, then the scene's builder builds it. False when none does.
    /// </summary>
    public static bool Load(string scene)
    {
      objects.ToList().ForEach(Remove);
      Time.timeSinceLevelLoad = 0;
      Scene = scene;
      next = null;
      if (!scenes.ContainsKey(scene))
      {
        return false;
      }
      scenes[scene]();
      return true;
    }

    static bool Live(MonoBehaviour script)
    {
      return script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
    }

    internal static bool Step(Routine running)
    {
      try
      {
        if (!running.steps.MoveNext())
        {
          return false;
        }
      }
      catch (Exception e)
      {
        Report(e);
        return false;
      }
      running.frame = frame;
      running.until = clock + (running.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
      return true;
    }

    /// <summary>
    /// Calls a message on a script by reflection, private ones too, and returns what it returns. An
    /// exception is printed and the frame goes on, as Unity logs it.
    /// </summary>
    internal static object Call(Component script, string message, params object[] args)
    {
      var key = (script.GetType(), message);
      if (!messages.TryGetValue(key, out var method))
      {
        messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      }
      try
      {
        return method?.Invoke(script, args.Length == 0 ? null : args);
      }
      catch (Exception e)
      {
        Report(e is TargetInvocationException ? e.InnerException : e);
        return null;
      }
    }

    static void Report(Exception e)
    {
      Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }

    /// <summary>
    /// Colliders that begin to overlap, one of them with a Rigidbody on its object, send
    /// OnCollisionEnter to the scripts of both objects. A CharacterController sends none.
    /// </summary>
    static void Collide()
    {
      var colliders = Physics.Colliders().Where(c => !(c is CharacterController)).ToList();
      var now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < colliders.Count; i++)
      {
        for (int j = i + 1; j < colliders.Count; j++)
        {
          var a = colliders[i];
          var b = colliders[j];
          if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !a.Overlaps(b))
          {
            continue;
          }
          now.Add((a, b));
          if (!touching.Contains((a, b)))
          {
            Tell(a, b);
            Tell(b, a);
          }
        }
      }
      touching = now;
    }

    static void Tell(Collider to, Collider other)
    {
      foreach (var script in to.gameObject.GetComponents<MonoBehaviour>())
      {
        Call(script, "OnCollisionEnter", new Collision { collider = other });
      }
    }

    static void Remove(Object target)
    {
      if (target.destroyed)
      {
        return;
      }
      if (target is GameObject o)
      {
        o.transform.children.ToList().ForEach(c => Remove(c.gameObject));
        o.components.ToList().ForEach(Remove);
        o.transform.parent?.children.Remove(o.transform);
        objects.Remove(o);
      }
      else
      {
        var component = (Component)target;
        if (component is MonoBehaviour script && script.enabled && component.gameObject.activeInHierarchy)
        {
          Call(script, "OnDisable");
        }
        component.gameObject.components.Remove(component);
      }
      target.destroyed = true;
    }

    internal static GameObject Clone(GameObject original, Transform parent)
    {
      var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
      copy.SetActive(original.activeSelf);
      copy.transform.parent = parent;
      copy.transform.local = original.transform.local;
      copy.transform.yaw = original.transform.yaw;
      copy.transform.localScale = original.transform.localScale;
      foreach (var component in original.components.Where(c => !(c is Transform)))
      {
        var twin = component.Copy();
        if (twin is MonoBehaviour script)
        {
          script.started = false;
        }
        copy.Add(twin);
      }
      original.transform.children.ForEach(c => Clone(c.gameObject, copy.transform));
      return copy;
    }
  }
}
