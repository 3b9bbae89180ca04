using UnityEngine;

public class GorrilaAnimationSwitcher : MonoBehaviour {

  public AnimationClip[] RandomAnimationNames ;  //Array of animate names.

  Gorrila gorrilaScript;

  void Start() {

    gorrilaScript = transform.GetComponent<Gorrila>();
  }

  // Will be fired by the Animation Component once an animation is completed
  public void onAnimationCompleteEvent() {

    // The int Random.Range excludes the upper bound, so rnd is in 0..Length-1. An empty array
    // makes the index throw.
    int rnd = Random.Range(0,RandomAnimationNames.Length);  //For Picking a random number from the Array length
    Debug.Log("OnAnimationCompleteEvent " + RandomAnimationNames[rnd].name);

    GetComponent<Animation>().Play(RandomAnimationNames[rnd].name);

  }


}
