/*
 * Stores a random index from 0 to 3 whenever BallMovement.RoundOver fires, unless a ceremony is
 * running.
 */
using UnityEngine;

//randomizes who starts with ball

public class FriendStartingWithBall : MonoBehaviour {
	public static int index;

	void OnEnable() {
		BallMovement.RoundOver += RandomIndex;
	}

	void OnDisable() {
		BallMovement.RoundOver -= RandomIndex;
	}
	void RandomIndex() {
		if (!BallMovement.ceremonyIsRunning) {
			// The upper bound of the integer Range is exclusive.
			index = Random.Range (0, 4);
		}
	}
}
