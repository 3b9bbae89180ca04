/*
 * Holds a single public integer score on its object.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour
{

  public int score;
}
