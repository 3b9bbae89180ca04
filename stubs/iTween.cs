// Stand-in for the iTween tween library, which no registry serves: a small working replacement with
// ScaleTo, MoveTo and FadeTo and the keys that the game passes. Each call adds an iTween component
// that eases the object's scale, position or renderer alpha to its target over "time" scaled seconds
// (linear unless an easetype is given), then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
  public enum EaseType
  {
    easeOutBack
  }

  string kind;
  Hashtable args;
  Vector3 from;
  float fromAlpha;
  float elapsed;

  /// <summary>
  /// Name, value pairs.
  /// </summary>
  public static Hashtable Hash(params object[] args)
  {
    var hash = new Hashtable();
    for (int i = 0; i < args.Length; i += 2)
    {
      hash[args[i]] = args[i + 1];
    }
    return hash;
  }

  public static void ScaleTo(GameObject target, Hashtable args)
  {
    Launch(target, "scale", args).from = target.transform.localScale;
  }

  public static void MoveTo(GameObject target, Hashtable args)
  {
    Launch(target, "move", args).from = target.transform.position;
  }

  public static void FadeTo(GameObject target, Hashtable args)
  {
    Launch(target, "fade", args).fromAlpha = target.GetComponent<Renderer>().material.color.a;
  }

  static iTween Launch(GameObject target, string kind, Hashtable args)
  {
    var tween = target.AddComponent<iTween>();
    tween.kind = kind;
    tween.args = args;
    return tween;
  }

  void Update()
  {
    elapsed += Time.deltaTime;
    float t = Math.Min(elapsed / Get("time", 1f), 1f);
    float eased = Equals(args["easetype"], EaseType.easeOutBack) ? OutBack(t) : t;
    if (kind == "fade")
    {
      var material = GetComponent<Renderer>().material;
      var c = material.color;
      material.color = new Color(c.r, c.g, c.b, fromAlpha + (Get("alpha", fromAlpha) - fromAlpha) * eased);
    }
    else
    {
      var to = new Vector3(Get("x", from.x), Get("y", from.y), from.z);
      var at = from + (to - from) * eased;
      if (kind == "scale")
      {
        transform.localScale = at;
      }
      else
      {
        transform.position = at;
      }
    }
    if (t >= 1f)
    {
      Destroy(this);
    }
  }

  float Get(string key, float otherwise)
  {
    return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
  }

  static float OutBack(float t)
  {
    const float s = 1.70158f;
    t -= 1;
    return t * t * ((s + 1) * t + s) + 1;
  }
}
