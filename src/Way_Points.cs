using UnityEngine;

/// <summary>
/// Walks its object through the waypoints in a loop, facing the next one, while enabled.
/// </summary>
public class Way_Points : MonoBehaviour
{

  public Transform[] waypoints;
  public float speed = 2f;
  int next;

  void Update()
  {
    Transform target = waypoints[next];
    transform.LookAt(target);
    float distance = Vector3.Distance(transform.position, target.position);
    float step = speed * Time.deltaTime;
    if (distance <= step)
    {
      transform.position = target.position;
      next = (next + 1) % waypoints.Length;
    }
    else
    {
      transform.position = transform.position + (target.position - transform.position) * (step / distance);
    }
  }
}
