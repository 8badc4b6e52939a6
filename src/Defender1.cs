/*
 * Moves the defender tagged DefenderOne in response to static game events, while the defender
 * tagged DefenderTwo serves only as a reference for distance and side. A round start or scene load
 * resets speed and pass count, then finds both defenders by tag and, outside the first game ever,
 * makes defender one wander on its side before the first pass. Each pass reported by
 * PlayerInput.GoTo picks one behaviour: a direct chase, a short lunge followed by a chase, or a
 * detour through random quadrant waypoints before chasing; it then raises speed. Each handler that
 * starts movement first stops all running coroutines, so a new event cancels the previous
 * movement, and Update only turns defender one toward the ball.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Defender1 : MonoBehaviour
{

    /// <summary>
    /// Lerp rate used by every movement coroutine; set from Levels.defenseSpeed on each reset and
    /// raised on every pass.
    /// </summary>
    float speed;
    float startingDefenseSpeed;
    /// <summary>
    /// Extra rate added only while Support walks its waypoints; reset to 0.5 and lowered by 0.01
    /// for each of the first 50 passes, so it reaches about zero at pass 50.
    /// </summary>
    float defenseSupportSpeedBoost;
    int passCount;


    /// <summary>
    /// Both are found by tag in IdentifyDefenders and stay null until then; only defender1 is
    /// moved, and defender2 is used to compare distances and sides.
    /// </summary>
    GameObject defender1;
    GameObject defender2;
    /// <summary>
    /// Rigidbody the ball is headed to or starts from; AttackBall steers toward it before homing
    /// onto the live ball transform.
    /// </summary>
    Rigidbody2D ballPosition;

    [SerializeField] Button settingsButton;
    [SerializeField] Button playButton;


    [SerializeField] Transform ball;
    public Rigidbody2D position1;
    public Rigidbody2D position2;
    public Rigidbody2D position3;
    public Rigidbody2D position6;
    public Rigidbody2D position7;
    /// <summary>
    /// Maps FriendStartingWithBall.index 0 to 4 onto position1, 2, 3, 6 and 7 in that order.
    /// </summary>
    Rigidbody2D[] positions;

    [SerializeField] Transform origin;
    [SerializeField] Transform top;
    [SerializeField] Transform bottom;
    [SerializeField] Transform left;
    [SerializeField] Transform right;
    [SerializeField] Transform upperLeft;
    [SerializeField] Transform upperRight;
    [SerializeField] Transform lowerLeft;
    [SerializeField] Transform lowerRight;
    [SerializeField] Transform middleBottom;
    [SerializeField] Transform middleBottomRight;
    [SerializeField] Transform middleRight;
    [SerializeField] Transform middleLeft;
    [SerializeField] Transform middleTop;
    [SerializeField] Transform middleTopLeft;

    /// <summary>
    /// First child of defender1, used in Update as a marker for the side of the defender that
    /// should face the ball.
    /// </summary>
    Transform defender1Child;
    /// <summary>
    /// True while a support coroutine runs; BallMoved will not start quadrant support while it is
    /// set.
    /// </summary>
    bool defenderSupporting;

    /// <summary>
    /// Side defender1 takes before the first pass and at round end: false for the right-hand
    /// points, true for the left-hand ones.
    /// </summary>
    public static bool goLeft;

    

    // world coordinates
    Vector2 o;
    Vector2 b;
    Vector2 ll;
    Vector2 ml;
    Vector2 l;
    Vector2 ul;
    Vector2 lr;
    Vector2 ur;
    Vector2 t;
    Vector2 r;
    Vector2 mr;

    /// <summary>
    /// Waypoint pools for Support, one per ball quadrant; each holds eight entries with one point
    /// listed twice (l, t, r or b), giving that point a 2 in 8 chance per pick instead of 1 in 8.
    /// </summary>
    Vector2[] quadrant1;
    Vector2[] quadrant2;
    Vector2[] quadrant3;
    Vector2[] quadrant4;

    

    /// <summary>
    /// OnDisable removes each handler again, so a disabled or destroyed defender is no longer
    /// called by these static events.
    /// </summary>
    void OnEnable()
    {
        BallMovement.RoundOver += StopMoving;
        GameTransition.BeginRound += StartingPosition;
        
        LoadGameScene.Random += LoadingPosition;
        LoadGameScene.FirstGame += LoadingPosition;
        PlayerInput.GoTo += BallMoved;


    }

    void OnDisable()
    {
        BallMovement.RoundOver -= StopMoving;
        GameTransition.BeginRound -= StartingPosition;

        LoadGameScene.Random -= LoadingPosition;
        LoadGameScene.FirstGame -= LoadingPosition;
        PlayerInput.GoTo -= BallMoved;
    }


    void Start()
    {

        // Marker positions are copied once; Vector2 is a value type, so later moves of the marker
        // transforms reach neither these fields nor the quadrant arrays.
        o = new Vector2(origin.position.x, origin.position.y);
        b = new Vector2(bottom.position.x, bottom.position.y);
        ll = new Vector2(lowerLeft.position.x, lowerLeft.position.y);
        ml = new Vector2(middleLeft.position.x, middleLeft.position.y);
        l = new Vector2(left.position.x, left.position.y);
        ul = new Vector2(upperLeft.position.x, upperLeft.position.y);
        lr = new Vector2(lowerRight.position.x, lowerRight.position.y);
        ur = new Vector2(upperRight.position.x, upperRight.position.y);
        t = new Vector2(top.position.x, top.position.y);
        r = new Vector2(right.position.x, right.position.y);
        mr = new Vector2(middleRight.position.x, middleRight.position.y);

        quadrant1 = new Vector2[] { o, b, ll, ml, l, l, lr, ll};
        quadrant2 = new Vector2[] { o, t, ul, ml, t, l, ur, ll};
        quadrant3 = new Vector2[] { o, t, ur, mr, r, r, lr, ul};
        quadrant4 = new Vector2[] { o, b, lr, mr, b, r, ur, ll};
        positions = new Rigidbody2D[] { position1, position2, position3, position6, position7 };
        passCount = 0;
        
    }



    private void Update()
    {
        // Runs only after IdentifyDefenders has found defender1.
        if(defender1 != null)
        {
            // LookRotation aims the forward axis at the ball using the defender's own up; keeping
            // only the z and w parts leaves a rotation about the z axis.
            Quaternion dir = Quaternion.LookRotation(ball.transform.position - defender1.transform.position, defender1.transform.TransformDirection(Vector3.up));
            defender1.transform.rotation = new Quaternion(0, 0, dir.z, dir.w);

            Vector2 distance1 = new Vector2(ball.position.x - defender1.transform.position.x, ball.position.y - defender1.transform.position.y);
            Vector2 distance2 = new Vector2(ball.position.x - defender1Child.transform.position.x, ball.position.y - defender1Child.transform.position.y);


            // If the defender's pivot is closer to the ball than its child marker, the marker side
            // is facing away, so the defender is turned half a circle.
            if(distance1.sqrMagnitude < distance2.sqrMagnitude)
            {
                defender1.transform.Rotate(0, 0, 180);
            }

        }


    }

    void SetDefenseSpeed()
    {
        speed = Levels.defenseSpeed;
    }

    /// <summary>
    /// Called once per pass from BallMoved. Speed gains 0.01 for passes 1 to 99 and 0.02 from pass
    /// 100 on, so after 100 passes it is 99 × 0.01 + 0.02 = 1.01 above the level value.
    /// </summary>
    void SpeedIncrement()
    {
        passCount++;
        if (passCount < 51)
        {
            defenseSupportSpeedBoost -= .01f;
        }
        if (passCount < 100)
        {
            speed += .01f;
        } else
        {
            speed += .02f;
        }
        

    }

    /// <summary>
    /// Defender1 chases when it is no farther than defender2 from the new target, so a tie also
    /// goes to defender1; otherwise it lunges when close or detours through the waypoints of the
    /// target's quadrant.
    /// </summary>
    void BallMoved(Rigidbody2D newBallPosition)
    {

        ballPosition = newBallPosition;


        Vector2 dist = new Vector2(ballPosition.position.x - defender1.transform.position.x, ballPosition.position.y - defender1.transform.position.y);
        Vector2 dist2 = new Vector2(ballPosition.position.x - defender2.transform.position.x, ballPosition.position.y - defender2.transform.position.y);


        if (dist.sqrMagnitude <= dist2.sqrMagnitude)
        {
            StopAllCoroutines();
            StartCoroutine(AttackBall(defender1));

        }
        else if (dist.sqrMagnitude > dist2.sqrMagnitude)
        {
            // The threshold is compared with a squared distance, so a value of 4 means within 2
            // units.
            if (dist.sqrMagnitude < Levels.defenseAttackDistance)
            {
                StopAllCoroutines();
                StartCoroutine(AttackBallSupport(defender1));
            }
            else if (ballPosition.position.x > 0 && ballPosition.position.y > -2 && !defenderSupporting)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant1, defender1));
            }
            else if (ballPosition.position.x > 0 && ballPosition.position.y < -2 && !defenderSupporting)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant2, defender1));
            }
            else if (ballPosition.position.x < 0 && ballPosition.position.y < -2 && !defenderSupporting)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant3, defender1));
            }
            else if (ballPosition.position.x < 0 && ballPosition.position.y > -2 && !defenderSupporting)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant4, defender1));
            }
        }

        // Counts the pass whichever branch ran, including none.
        SpeedIncrement();

    }

    /// <summary>
    /// Cancels any chase and sends defender1 toward the middle point on its side of the field.
    /// </summary>
    void StopMoving()
    {
        StopAllCoroutines();
        StartCoroutine(GoBehindButton(defender1, defender2));
    }

    IEnumerator GoBehindButton(GameObject defender, GameObject otherDefender)
    {


        // Defender1 takes middleRight when it is right of or level with defender2 and middleLeft
        // otherwise, after a one second pause.
        if (defender.transform.position.x >= otherDefender.transform.position.x)
        {
            goLeft = false;
            yield return new WaitForSeconds(1f);
            while (Vector2.Distance(defender.transform.position, middleRight.position) > .05f)
            {
                // A Lerp with t = speed × deltaTime closes a fixed fraction of the remaining gap
                // each frame, e.g. speed 3 at 60 fps closes 5%; Vector2.Lerp clamps t at 1, so a
                // very high speed snaps straight to the point.
                defender.transform.position = Vector2.Lerp(defender.transform.position, middleRight.position, speed * Time.deltaTime);

                yield return null;
            }
        }
        else
        {
            goLeft = true;
            yield return new WaitForSeconds(1f);
            while (Vector2.Distance(defender.transform.position, middleLeft.position) > .05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, middleLeft.position, speed * Time.deltaTime);

                yield return null;
            }
        }
    }


    void LoadingPosition()
    {
        // Outside the first game ever the ball target is position1; in the first game it is
        // position7.
        if (!BallMovement.firstGameEver)
        {
            ballPosition = position1;
        }
        else
        {
            ballPosition = position7;

        }
        GoToPositions();
    }

    public void StartingPosition()
    {
        // Uses the starting friend's position when the ball should move, else the last passer.
        if (BallMovement.ballShouldMove)
        {
            ballPosition = positions[FriendStartingWithBall.index];
        }
        else
        {
            ballPosition = BallMovement.lastPasser;
        }


        GoToPositions();
    }

    void GoToPositions()
    {

        SetDefenseSpeed();
        // Per-round tuning restarts here, and SpeedIncrement counts passes up from zero.
        defenseSupportSpeedBoost = .5f; 
        passCount = 0;

        StopAllCoroutines();


        StartCoroutine(IdentifyDefenders());
        
        // Cleared because stopping a Support or AttackBallSupport coroutine midway leaves the flag
        // set, which would block quadrant support for the new round.
        defenderSupporting = false;


    }

    IEnumerator IdentifyDefenders()
    {
        // The lookups run half a second after the reset, so the tagged defenders must exist by
        // then.
        yield return new WaitForSeconds(.5f);

        try
        {
            defender1 = GameObject.FindGameObjectWithTag("DefenderOne");
            defender2 = GameObject.FindGameObjectWithTag("DefenderTwo");
            defender1Child = defender1.transform.GetChild(0);

            if (!BallMovement.firstGameEver)
            {
                StartCoroutine(BeforeFirstPass(defender1, defender2));
            }
        }   catch{
            // Any failure in the lookups, such as a missing tag or a defender with no child,
            // invokes the settings button's click handlers instead.
            settingsButton.onClick.Invoke();
        }
    }

    
    /// <summary>
    /// Uses the same side rule as GoBehindButton, then makes one leg at five times speed and four
    /// legs at normal speed, each to a random one of three points on that side.
    /// </summary>
    IEnumerator BeforeFirstPass(GameObject defender, GameObject otherDefender)
    {
        Vector2[] randomArray = new Vector2[3];
        if (defender.transform.position.x >= otherDefender.transform.position.x)
        {
            goLeft = false;
            randomArray[0] = new Vector2(middleBottom.position.x, middleBottom.position.y);
            randomArray[1] = new Vector2(middleRight.position.x, middleRight.position.y);
            randomArray[2] = new Vector2(middleBottomRight.position.x, middleBottomRight.position.y);
        }
        else
        {
            goLeft = true;
            randomArray[0] = new Vector2(middleTop.position.x, middleTop.position.y);
            randomArray[1] = new Vector2(middleLeft.position.x, middleLeft.position.y);
            randomArray[2] = new Vector2(middleTopLeft.position.x, middleTopLeft.position.y);
        }

        

        int numIterations = 1;
        for (int i = 0; i < numIterations; i++)
        {
            Vector2 randomMovement = randomArray[UnityEngine.Random.Range(0, randomArray.Length)];
            // When the pick is the point the defender already stands on, the loop body never runs
            // and the next leg starts in the same frame.
            while (Vector2.Distance(defender.transform.position, randomMovement) > 0.05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, randomMovement, 5 * speed * Time.deltaTime);

                yield return null;
            }
        }

        numIterations = 4;

        for(int i = 0; i < numIterations; i++)
        {
            Vector2 randomMovement = randomArray[UnityEngine.Random.Range(0, randomArray.Length)];
            while (Vector2.Distance(defender.transform.position, randomMovement) > 0.05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, randomMovement, speed * Time.deltaTime);

                yield return null;
            }
        }

    }
    
        

    /// <summary>
    /// While more than 1 unit from the ball, the defender heads for ballPosition, the pass target;
    /// then it homes onto the ball itself until within 0.05 units.
    /// </summary>
    IEnumerator AttackBall(GameObject defender)
    {
    
        defenderSupporting = false;
        while (Vector2.Distance(defender.transform.position, ball.position) > 1f)
        {
            defender.transform.position = Vector2.Lerp(defender.transform.position, ballPosition.transform.position, speed * Time.deltaTime);

            yield return null;
        }

        while (Vector2.Distance(defender.transform.position, ball.position) > .05f)
        {
            defender.transform.position = Vector2.Lerp(defender.transform.position, ball.position, speed * Time.deltaTime);

            yield return null;
        }

    }

    /// <summary>
    /// Lunges toward the ball for exactly 30 frames, about half a second at 60 fps, then hands over
    /// to a full AttackBall; because it counts frames, its length changes with frame rate.
    /// </summary>
    IEnumerator AttackBallSupport(GameObject defender)
    {
        defenderSupporting = true;

        var counter = 30;

        while (counter > 0)
        {

            defender.transform.position = Vector2.Lerp(defender.transform.position, ball.position, speed * Time.deltaTime);
            counter--;

            yield return null;
        }

        defenderSupporting = false;
        StartCoroutine(AttackBall(defender));
    }



    /// <summary>
    /// Walks to three random waypoints from the quadrant at speed plus the support boost, each
    /// reached within 0.2 units, then homes onto the ball the same way as AttackBall's last phase.
    /// </summary>
    IEnumerator Support(Vector2[] quadrant, GameObject defender)
    {

        defenderSupporting = true;
        int numIterations = 3;
        for (int i = 0; i < numIterations; i++)
        {
            Vector2 randomMovement = quadrant[UnityEngine.Random.Range(0, quadrant.Length)];
            while (Vector2.Distance(defender.transform.position, randomMovement) > 0.2f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, randomMovement, (speed + defenseSupportSpeedBoost) * Time.deltaTime);

                yield return null;
            }
        }

        while (Vector2.Distance(defender.transform.position, ball.position) > .05f)
        {
            defender.transform.position = Vector2.Lerp(defender.transform.position, ball.position, speed * Time.deltaTime);

            yield return null;
        }
        defenderSupporting = false;
    }


    /// <summary>
    /// Stops all movement coroutines and leaves defender1 where it is; Update keeps turning it
    /// toward the ball.
    /// </summary>
    public void SettingsButton()
    {
        StopAllCoroutines();
    }

        
}
