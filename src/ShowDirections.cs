using UnityEngine;

/// <summary>
/// Sits on the marker that ends the level's route. A "Player" collider reaching it finishes the
/// directions, which Complete needs before the level can be finished.
/// </summary>
public class ShowDirections : MonoBehaviour {

	public static bool directionComplete;

	void Start () {

		// directionComplete is static and so outlives the scene, which is why Start resets it for
		// each level.
		directionComplete = false;
	}

	// The marker is a trigger, so passing it is not a collision that CarCrashes would count.
	void OnTriggerEnter(Collider other){

		if (other.tag == "Player") {

			directionComplete = true;
		}
	}
}
