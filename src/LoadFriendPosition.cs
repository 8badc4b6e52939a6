/*
 * Places ten players on the field and assigns two of them as defenders whenever LoadGameScene
 * raises FirstGame or Random. A 10×10 table is indexed by player row and layout column: FirstGame
 * uses column 0, and Random uses the round number modulo 10. Each player gets its own coroutine.
 * The coroutine sets the player's role first, then eases it toward its spot frame by frame.
 * Ordinary players then turn toward the origin and stop their child animator. Start must build
 * both arrays before either event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadFriendPosition : MonoBehaviour
{
    /// <summary>
    /// Running row counter that is advanced once per player. The coroutine parameters with the same
    /// names shadow these fields, so each coroutine keeps its own copy.
    /// </summary>
    int friendNumber;
    int positionNumber;
    [SerializeField] Transform ball;

    [SerializeField] Transform friend1;
    [SerializeField] Transform friend2;
    [SerializeField] Transform friend3;
    [SerializeField] Transform friend4;
    [SerializeField] Transform friend5;
    [SerializeField] Transform friend6;
    [SerializeField] Transform friend7;
    [SerializeField] Transform friend8;
    [SerializeField] Transform friend9;
    [SerializeField] Transform friend10;

    [SerializeField] Transform position1;
    [SerializeField] Transform position2;
    [SerializeField] Transform position3;
    [SerializeField] Transform position4;
    [SerializeField] Transform position5;
    [SerializeField] Transform position6;
    [SerializeField] Transform position7;
    [SerializeField] Transform position8;
    [SerializeField] Transform origin;
    [SerializeField] Transform middleRight;
    [SerializeField] Transform middleLeft;
    Transform sneakers;
    /// <summary>
    /// Static, so other scripts can find the current defenders. Each is overwritten by the most
    /// recent player whose table cell is middleRight or middleLeft.
    /// </summary>
    public static Transform defender1, defender2;

    Transform[] friendArray;
    Transform[,] newPositionArray;

    /// <summary>
    /// Multiplied by Time.deltaTime to give the Lerp factor. At 60 fps, 3 × 0.0167 ≈ 0.05, so each
    /// frame covers about 5% of the remaining distance.
    /// </summary>
    int smoothing = 3;

    private void OnEnable()
    {
        LoadGameScene.FirstGame += FirstPosition;
        LoadGameScene.Random += ChangePositions;
    }

    private void OnDisable()
    {
        LoadGameScene.FirstGame -= FirstPosition;
        LoadGameScene.Random -= ChangePositions;
    }

    private void Start()
    {
        // Index i here must match row i of the table below. Each column of the table is one
        // layout. For example, column 0 sends players 5 and 6 (indices 4 and 5) to middleRight and
        // middleLeft, which makes them the defenders.
        friendArray = new Transform[]
        { friend1, friend2, friend3, friend4, friend5, friend6, friend7, friend8, friend9, friend10 };

        //arranging the players and position on the field for the game

        newPositionArray = new Transform[,]
           {{ position1, position2, position3, position7, middleRight, middleLeft, position4, position5, position6, position8},
            { position2, position4, position6, position8, middleLeft, position6, middleRight, position1, position3, position7 },
            { position3, position6, middleRight, position2, position1, position7, middleLeft, position4, position8, position5 },
            { position4, position8, position2, position6, position5, position1, position7, middleRight, middleLeft, position3 },
            { position5, middleLeft, position5, middleRight, position2, position8, position1, position7, position4, position6 },
            { position6, position5, position8, position1, position4, position3, position3, middleLeft, position2, middleRight },
            { position7, position3, position1, position5, position6, position2, position8, position6, middleRight, middleLeft },
            { position8, position7, position4, middleLeft, position7, middleRight, position5, position8, position5, position2 },
            { middleRight, position1, middleLeft, position3, position3, position4, position6, position2, position1, position4 },
            { middleLeft, middleRight, position7, position4, position8, position5, position2, position3, position7, position1 } };
    }

    void FirstPosition()
    {
        // Column 0 is the fixed layout for the first game.
        friendNumber = 0;
        positionNumber = 0;

        for (int i = 0; i < friendArray.Length; i++)
        {
            // All ten coroutines run at once. Passing friendNumber by value freezes this player's
            // row before the counter increments.
            StartCoroutine(FirstPositionCoroutine(friendArray[i], friendNumber, positionNumber));
            friendNumber++;
        }
    }
    //This Coroutine loads the friends (and defenders) onto the field for the first time in a game (Level) and makes them start running to their positions.

    IEnumerator FirstPositionCoroutine(Transform friend, int friendNumber, int positionNumber)
    {
        // The role is decided before any movement, so the tag and collider change at once. Only
        // defenders keep their CircleCollider2D enabled.
        if (newPositionArray[friendNumber, positionNumber] == middleRight)
        {
            friend.tag = "DefenderOne";
            defender1 = friend;
            friend.GetComponent<CircleCollider2D>().enabled = true;
        }
        else if (newPositionArray[friendNumber, positionNumber] == middleLeft)
        {
            friend.tag = "DefenderTwo";
            defender2 = friend;
            friend.GetComponent<CircleCollider2D>().enabled = true;
        }
        else
        {
            friend.tag = "Friend";
            friend.GetComponent<CircleCollider2D>().enabled = false;
        }
        // The last two players wait 5 seconds before they start to run, so they arrive after the
        // others.
        if (friendNumber == 8 || friendNumber == 9)
        {
            yield return new WaitForSeconds(5);
        }
        // Lerp only approaches the target and never reaches it exactly, so the loop stops within
        // 0.05 units. Defenders move without turning.
        while (Vector2.Distance(friend.position, newPositionArray[friendNumber, positionNumber].position) > .05f)
        {
            if (friend.tag == "Friend")
            {
                LookAtOrigin(friend);
            }
            friend.position = Vector2.Lerp(friend.position, newPositionArray[friendNumber, positionNumber].position, smoothing * Time.deltaTime);
            yield return null;
        }
        // Only ordinary players settle: after 2 seconds they face the origin again and their
        // running animation on the first child stops. Defenders keep animating.
        if (friend.tag == "Friend")
        {
            yield return new WaitForSeconds(2);
            LookAtOrigin(friend);
            friend.GetChild(0).GetComponent<Animator>().enabled = false;
        }
    }

    void ChangePositions()
    {
        friendNumber = 0;
        // The method stores its result in the positionNumber field, and that field is what gets
        // passed below. The return value is not used.
        RandomPositionNumber();
        for (int i = 0; i < friendArray.Length; i++)
        {
            StartCoroutine(ChangePositionsCoroutine(friendArray[i], friendNumber, positionNumber));
            friendNumber++;
        }
    }

    //This Coroutine takes the players that are still on the field and has them run off to their new positions. The same with defenders who shouldn't be defenders anymore. It also changes where the players and defenders end up on the field.
    IEnumerator ChangePositionsCoroutine(Transform friend, int friendNumber, int positionNumber)
    {
        // Re-enabled because an earlier run disabled the animator for ordinary players.
        friend.GetChild(0).GetComponent<Animator>().enabled = true;
        if (newPositionArray[friendNumber, positionNumber] == middleRight)
        {
            friend.tag = "DefenderOne";
            defender1 = friend;
            friend.GetComponent<CircleCollider2D>().enabled = true;
        }
        else if (newPositionArray[friendNumber, positionNumber] == middleLeft)
        {
            friend.tag = "DefenderTwo";
            defender2 = friend;
            friend.GetComponent<CircleCollider2D>().enabled = true;
        }
        else
        {
            friend.tag = "Friend";
            friend.GetComponent<CircleCollider2D>().enabled = false;
        }
        // Defenders only get their new tag and collider state here. This coroutine moves ordinary
        // players only.
        if (friend.tag == "Friend")
        {
            yield return new WaitForSeconds(.1f);
            // First phase: the player faces its direction of travel until it is within 1 unit of
            // its spot.
            while (Vector2.Distance(friend.position, newPositionArray[friendNumber, positionNumber].position) > 1.0f)
            {
                Quaternion rotation = Quaternion.LookRotation(newPositionArray[friendNumber, positionNumber].position - friend.position, friend.TransformDirection(Vector3.up));
                // Only the z and w components are kept, so the sprite turns about the z axis in
                // the 2D plane.
                friend.rotation = new Quaternion(0, 0, rotation.z, rotation.w);
                friend.position = Vector2.Lerp(friend.position, newPositionArray[friendNumber, positionNumber].position, smoothing * Time.deltaTime);
                yield return null;
            }
            // Second phase: over the last unit the player faces the origin while it closes to 0.05
            // units.
            while (Vector2.Distance(friend.position, newPositionArray[friendNumber, positionNumber].position) > .05f)
            {
                LookAtOrigin(friend);
                friend.position = Vector2.Lerp(friend.position, newPositionArray[friendNumber, positionNumber].position, smoothing * Time.deltaTime);
                yield return null;
            }
            yield return new WaitForSeconds(2);
            LookAtOrigin(friend);
            friend.GetChild(0).GetComponent<Animator>().enabled = false;
        }
    }

    //This method makes the player turn around if they are facing away from the center of the field.
    void LookAtOrigin(Transform friend)
    {
        Quaternion rotation = Quaternion.LookRotation(origin.transform.position - friend.position, friend.TransformDirection(Vector3.up));
        friend.rotation = new Quaternion(0, 0, rotation.z, rotation.w);
        // The first child (sneakers) acts as a marker for which way the player faces.
        sneakers = friend.GetChild(0);
        Vector2 v2Origin = new Vector2(origin.position.x - friend.position.x, origin.position.y - friend.position.y);
        Vector2 v2Sneakers = new Vector2(origin.position.x - sneakers.transform.position.x, origin.position.y - sneakers.transform.position.y);
        // If the sneakers are farther from the origin than the player's centre, the player faces
        // away from it, so it is turned 180°. For example, with the origin at (0,0), a player at
        // (3,0) and sneakers at (3.2,0), 9 < 10.24, so the player flips.
        if (v2Origin.sqrMagnitude < v2Sneakers.sqrMagnitude)
        {
            friend.Rotate(0, 0, 180f);
        }
    }

    int RandomPositionNumber()
    {
        // Reads the saved "Round Number" and falls back to BallMovement.roundNumber. Modulo 10
        // picks a table column; round 23 gives column 3.
        int roundNumber = PlayerPrefs.GetInt("Round Number", BallMovement.roundNumber);
        positionNumber = roundNumber % 10;
        return positionNumber;
    }
}
