/*
 * Tracks which offense position will receive the next pass. A tap raycasts into the 2D world and,
 * if it hits a different offense position while no pass is running and the round has not ended,
 * stores it and raises GoTo with it. The target is reset half a second after
 * GameTransition.BeginRound, and on Levels.NewBallPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInput : MonoBehaviour
{
    Rigidbody2D target;
    [SerializeField] Rigidbody2D position1;
    [SerializeField] Rigidbody2D position2;
    [SerializeField] Rigidbody2D position3;
    [SerializeField] Rigidbody2D position6;
    [SerializeField] Rigidbody2D position7;
    Rigidbody2D[] positions;

    public delegate void PassUpdate(Rigidbody2D target);
    public static event PassUpdate GoTo;

    private void OnEnable()
    {
        GameTransition.BeginRound += SetTarget;
        Levels.NewBallPosition += SetTargetOnLevelChange;
    }

    private void OnDisable()
    {
        GameTransition.BeginRound -= SetTarget;
        Levels.NewBallPosition -= SetTargetOnLevelChange;
    }

    void Start()
    {
        // The order matters: FriendStartingWithBall.index selects from this array, so index 3 is
        // position6 and index 4 is position7.
        positions = new Rigidbody2D[]
        { position1, position2, position3, position6, position7 };
    }

    // Updates the target on user input
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            //Listen to user input;
            //The ray coming from our camera, intersecting with the world and the positions
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Returns the first 2D collider along the camera ray, with no distance limit.
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);

            //If we hit an offense position, update our target
            if (hit.collider != null && hit.rigidbody.CompareTag("OffensePosition") && hit.rigidbody != target && !BallMovement.passIsRunning && !BallMovement.roundEnded)
            {
                target = hit.rigidbody;
                // Raised only when the target changes.
                GoTo(target);
            }
        }
    }


    void SetTarget()
    {
        StartCoroutine(SettingTarget());
    }

    IEnumerator SettingTarget()
    {
        yield return new WaitForSeconds(0.5f);
        // If the ball should move, the target becomes the starting holder's position. Otherwise it
        // reverts to the last passer.
        if (BallMovement.ballShouldMove == true)
        {
            target = positions[FriendStartingWithBall.index];
        }
        else
        {
            target = BallMovement.lastPasser;
        }
    }


    void SetTargetOnLevelChange()
    {
        // After a level change, the first game ever starts at position7; every later game starts
        // at position1.
        if (BallMovement.firstGameEver != true)
        { target = position1; }
        else
        { target = position7; }
    }
}
