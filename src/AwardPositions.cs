/*
 * Moves this object up or down when a round ends, keeping its x: y is -0.35 on level 1 and -0.8 on
 * any other level.
 */
using UnityEngine;

public class AwardPositions : MonoBehaviour {
    private void OnEnable() {
        // Unsubscribed in OnDisable, so inactive objects are not moved and handlers do not pile
        // up.
        BallMovement.RoundOver += AwardPosition;
    }

    private void OnDisable() {
        BallMovement.RoundOver -= AwardPosition;
    }

    public void AwardPosition() {
        if (Levels.level == 1) {
            gameObject.transform.position = new Vector2(gameObject.transform.position.x, -.35f);
        }
        else {
            gameObject.transform.position = new Vector2(gameObject.transform.position.x, -.8f);
        }
    }
}
