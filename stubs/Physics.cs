// Stand-in for the Unity engine: its maths types and a plain physics in which every collider is an
// axis-aligned box at its object's position. Rigidbodies carry no simulation; rotation is about the
// vertical axis only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
  public struct Vector3
  {
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);

    internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b)
    {
      var d = a - b;
      return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    /// <summary>
    /// Turns v about the vertical axis by the given degrees, clockwise seen from above, as Unity does.
    /// </summary>
    internal static Vector3 Turn(Vector3 v, float degrees)
    {
      double a = degrees * Math.PI / 180;
      return new Vector3((float)(v.x * Math.Cos(a) + v.z * Math.Sin(a)), v.y, (float)(v.z * Math.Cos(a) - v.x * Math.Sin(a)));
    }

    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }

  public struct Vector2
  {
    public float x, y;

    public Vector2(float x, float y)
    {
      this.x = x;
      this.y = y;
    }
  }

  /// <summary>
  /// A turn about the vertical axis only: y holds its degrees.
  /// </summary>
  public struct Quaternion
  {
    internal readonly float y;

    internal Quaternion(float y)
    {
      this.y = y;
    }

    public static Quaternion Euler(float x, float y, float z)
    {
      return new Quaternion(y);
    }
  }

  public struct Rect
  {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }
  }

  public static class Mathf
  {
    public static float Abs(float f) => Math.Abs(f);
    public static float Sqrt(float f) => (float)Math.Sqrt(f);
  }

  public static class Random
  {
    static readonly System.Random dice = new System.Random();

    /// <summary>
    /// The upper bound is excluded.
    /// </summary>
    public static int Range(int min, int max) => dice.Next(min, max);
    public static float Range(float min, float max) => min + (float)dice.NextDouble() * (max - min);
  }

  public static class Time
  {
    public static float timeScale = 1f;

    /// <summary>
    /// A fixed frame of 0.02 s, scaled.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
    public static float timeSinceLevelLoad { get; internal set; }
  }

  public struct Ray
  {
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
      this.origin = origin;
      this.direction = direction;
    }
  }

  public struct RaycastHit
  {
    public Collider collider;
    public Transform transform => collider.transform;
  }

  public class Collision
  {
    public Collider collider;
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
  }

  public abstract class Collider : Component
  {
    public bool enabled = true;
    internal abstract Vector3 Center { get; }
    internal abstract Vector3 Half { get; }

    internal bool Overlaps(Collider other)
    {
      return Enumerable.Range(0, 3).All(i => Math.Abs(Center[i] - other.Center[i]) < Half[i] + other.Half[i]);
    }
  }

  public class BoxCollider : Collider
  {
    public Vector3 center;
    public Vector3 size = new Vector3(1, 1, 1);
    internal override Vector3 Center => transform.position + center;
    internal override Vector3 Half => size * 0.5f;
  }

  /// <summary>
  /// Moves on the stand-in world's ground, y = 0, which it does not sink below. Colliders don't block it.
  /// </summary>
  public class CharacterController : Collider
  {
    public float radius = 0.5f, height = 2f;
    internal override Vector3 Center => transform.position;
    internal override Vector3 Half => new Vector3(radius, height / 2, radius);

    /// <summary>
    /// Moves by the horizontal part of speed, in units per second.
    /// </summary>
    public void SimpleMove(Vector3 speed)
    {
      Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
    }

    public void Move(Vector3 motion)
    {
      var at = transform.position + motion;
      at.y = Math.Max(at.y, 0);
      transform.position = at;
    }
  }

  /// <summary>
  /// No simulation: forces change nothing.
  /// </summary>
  public class Rigidbody : Component
  {
    public void AddForce(Vector3 force)
    {
    }
  }

  public static class LayerMask
  {
    public static int NameToLayer(string layerName)
    {
      return Host.Layers.TryGetValue(layerName, out var layer) ? layer : -1;
    }
  }

  public static class Physics
  {
    internal static IEnumerable<Collider> Colliders()
    {
      return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled);
    }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
      return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
    }

    /// <summary>
    /// The nearest collider on the ray within maxDistance. One that the ray starts inside is not hit.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
      hitInfo = default;
      direction = direction * (1 / Vector3.Distance(direction, Vector3.zero));
      foreach (var c in Colliders())
      {
        float near = 0, far = float.PositiveInfinity;
        for (int i = 0; i < 3; i++)
        {
          float low = (c.Center[i] - c.Half[i] - origin[i]) / direction[i];
          float high = (c.Center[i] + c.Half[i] - origin[i]) / direction[i];
          near = Math.Max(near, Math.Min(low, high));
          far = Math.Min(far, Math.Max(low, high));
        }
        bool inside = Enumerable.Range(0, 3).All(i => Math.Abs(origin[i] - c.Center[i]) < c.Half[i]);
        if (!inside && near <= far && near <= maxDistance)
        {
          maxDistance = near;
          hitInfo.collider = c;
        }
      }
      return hitInfo.collider != null;
    }

    /// <summary>
    /// The colliders on the mask's layers that reach within radius of position.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
    {
      return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(position, Nearest(c, position)) <= radius).ToArray();
    }

    static Vector3 Nearest(Collider c, Vector3 p)
    {
      Func<int, float> clamp = i => Math.Clamp(p[i], c.Center[i] - c.Half[i], c.Center[i] + c.Half[i]);
      return new Vector3(clamp(0), clamp(1), clamp(2));
    }
  }
}
