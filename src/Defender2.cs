/*
 * Drives the second defender in a passing game. It listens for static round, scene-load and pass
 * events, finds the tagged defender objects after each load or round start, and moves the one
 * tagged DefenderTwo with coroutines that ease it toward the ball, a receiving player or random
 * field points. Every movement command first calls StopAllCoroutines, so a new command cancels
 * whatever movement was running. All coroutines read the shared speed, which GoToPositions resets
 * from Levels and each pass raises. Update only turns the defender so it faces the ball.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Defender2 : MonoBehaviour
{
    //Serialized Variables
    [SerializeField]
    private Button settingsButton;
    [SerializeField]
    private Button playButton;
    [SerializeField]
    private Transform ball;

    //Generated Variables
    private float speed;
    private float startingDefenseSpeed;
    /// <summary>
    /// Extra rate added only inside Support; starts at .5 each round and drops .01 for each of the
    /// first 50 passes, reaching about 0.
    /// </summary>
    private float defenseSupportSpeedBoost;
    /// <summary>
    /// Passes since the last GoToPositions; decides how much SpeedIncrement adds to speed and
    /// whether it still lowers the boost.
    /// </summary>
    private int passCount;
    private GameObject defender1; //Set this dynamically in "IdentifyDefenders" to be defender1 so there is more flexibility if we decide to add more defenders
    private GameObject defender2;
    /// <summary>
    /// The player body the ball was last sent to, not the ball itself; AttackBall heads here until
    /// the defender is within 1 unit of the ball.
    /// </summary>
    private Rigidbody2D ballPosition;

    //Player Positions
    public Rigidbody2D position1;
    public Rigidbody2D position2;
    public Rigidbody2D position3;
    public Rigidbody2D position6;
    public Rigidbody2D position7;
    /// <summary>
    /// Indexed by FriendStartingWithBall.index in StartingPosition, so index 3 maps to position6
    /// and index 4 to position7.
    /// </summary>
    private Rigidbody2D[] positions;

    //Field Locations
    [SerializeField]
    private Transform origin;
    [SerializeField]
    private Transform top;
    [SerializeField]
    private Transform bottom;
    [SerializeField]
    private Transform left;
    [SerializeField]
    private Transform right;
    [SerializeField]
    private Transform upperLeft;
    [SerializeField]
    private Transform upperRight;
    [SerializeField]
    private Transform lowerLeft;
    [SerializeField]
    private Transform lowerRight;
    [SerializeField]
    private Transform middleBottom;
    [SerializeField]
    private Transform middleBottomRight;
    [SerializeField]
    private Transform middleRight;
    [SerializeField]
    private Transform middleLeft;
    [SerializeField]
    private Transform middleTop;
    [SerializeField]
    private Transform middleTopLeft;
    /// <summary>
    /// First child of defender2, used by Update to tell which side of the defender faces the ball.
    /// </summary>
    private Transform defender2Child;
    /// <summary>
    /// True while Support or AttackBallSupport runs; BallMoved starts no new Support while it is
    /// set, though an attack branch still replaces the running movement.
    /// </summary>
    private bool defenderSupporting;


    private Vector2 o;
    private Vector2 b;
    private Vector2 ll;
    private Vector2 ml;
    private Vector2 l;
    private Vector2 ul;
    private Vector2 lr;
    private Vector2 ur;
    private Vector2 t;
    private Vector2 r;
    private Vector2 mr;

    private Vector2 [] quadrant1;
    private Vector2 [] quadrant2;
    private Vector2 [] quadrant3;
    private Vector2 [] quadrant4;

    /// <summary>
    /// Each subscription here is removed in OnDisable, so the static events drop this instance when
    /// it is disabled.
    /// </summary>
    private void OnEnable()  
    {
        BallMovement.RoundOver += StopMoving;
        GameTransition.BeginRound += StartingPosition;
        LoadGameScene.Random += LoadingPosition;
        LoadGameScene.FirstGame += LoadingPosition;
        PlayerInput.GoTo += BallMoved;
    }

    private void OnDisable()  
    {
        BallMovement.RoundOver -= StopMoving;
        GameTransition.BeginRound -= StartingPosition;
        LoadGameScene.Random -= LoadingPosition;
        LoadGameScene.FirstGame -= LoadingPosition;
        PlayerInput.GoTo -= BallMoved;
    }

    void Start()
    {
        // Field markers are copied into Vector2 values once, so later moves of those Transforms
        // don't change the quadrant targets.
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

        // Candidate points for Support; a point listed twice, such as l in quadrant1 or r in
        // quadrant3, is twice as likely to be picked.
        quadrant1 = new Vector2[]{o, b, ll, ml, l, l, lr, ll};
        quadrant2 = new Vector2[]{o, t, ul, ml, t, l, ur, ll};
        quadrant3 = new Vector2[]{o, t, ur, mr, r, r, lr, ul};
        quadrant4 = new Vector2[]{o, b, lr, mr, b, r, ur, ll};
        positions = new Rigidbody2D[]{position1, position2, position3, position6, position7};
        passCount = 0;
    }

    void Update()  
    {
        if (defender2 != null)
        {
            // LookRotation toward the ball, then x and y are zeroed so only the turn about z is
            // applied.
            Quaternion lookRotation = Quaternion.LookRotation(ball.transform.position - defender2.transform.position, defender2.transform.TransformDirection(Vector3.up));
            defender2.transform.rotation = new Quaternion(0, 0, lookRotation.z, lookRotation.w);

            Vector2 targetDir = new Vector2(ball.position.x - defender2.transform.position.x, ball.position.y - defender2.transform.position.y);
            Vector2 targetDirChild = new Vector2(ball.position.x - defender2Child.transform.position.x, ball.position.y - defender2Child.transform.position.y);
            // If the root is closer to the ball than its child, the child side faces away, so the
            // defender is flipped 180 degrees about z.
            if (targetDir.sqrMagnitude < targetDirChild.sqrMagnitude)
            {
                defender2.transform.Rotate (0, 0, 180);
            }
        }
    }

    private void SetDefenseSpeed()
    {
        speed = Levels.defenseSpeed;
    }

    /// <summary>
    /// Called once per pass from BallMoved. Example: after 100 passes speed has grown by 99 × .01 +
    /// .02 = 1.01, and the support boost fell from .5 to about 0 at pass 50.
    /// </summary>
    private void SpeedIncrement()
    {
        passCount++;
        if(passCount < 51)
        {
            defenseSupportSpeedBoost -= .01f;
        }
        if (passCount < 100) 
        {
            speed += .01f;
        }
        else
        {
            speed += .02f;
        }
    }

    void BallMoved(Rigidbody2D newBallPosition)
    {
        ballPosition = newBallPosition;
        // Needs defender1 and defender2 already found by IdentifyDefenders.
        Vector2 targetDir = new Vector2(ballPosition.position.x - defender1.transform.position.x, ballPosition.position.y - defender1.transform.position.y);
        Vector2 targetDirDefender2 = new Vector2(ballPosition.position.x - defender2.transform.position.x, ballPosition.position.y - defender2.transform.position.y);
        if(targetDir.sqrMagnitude > targetDirDefender2.sqrMagnitude)//sqr magnitude is used to compare a series of ratios
        {
            // Defender2 strictly closer makes it the chaser; on a tie it takes the support role
            // below.
            StopAllCoroutines();
            StartCoroutine(AttackBall(defender2));
        }
        if (targetDir.sqrMagnitude <= targetDirDefender2.sqrMagnitude)
        {
            // The squared distance is compared directly with Levels.defenseAttackDistance, so that
            // setting is in squared units.
            if (targetDirDefender2.sqrMagnitude < Levels.defenseAttackDistance )//sqr magnitude is used to compare a series of ratios
            {
                StopAllCoroutines();
                StartCoroutine(AttackBallSupport(defender2)); 
            }
            else if(ballPosition.position.x > 0 && ballPosition.position.y > -2 && defenderSupporting == false)
            {
                // Quadrant is chosen by the ball's side of x = 0 and of y = -2: a ball at (3, 0)
                // gives quadrant1, at (-3, -4) quadrant3; a ball exactly on x = 0 or y = -2 starts
                // no Support.
                StopAllCoroutines();
                StartCoroutine(Support(quadrant1, defender2));
            }

            else if(ballPosition.position.x > 0 && ballPosition.position.y < -2 && defenderSupporting == false)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant2, defender2));
            }

            else if(ballPosition.position.x < 0 && ballPosition.position.y < -2 && defenderSupporting == false)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant3, defender2));
            }

            else if(ballPosition.position.x < 0 && ballPosition.position.y > -2 && defenderSupporting == false)
            {
                StopAllCoroutines();
                StartCoroutine(Support(quadrant4, defender2));
            }
        }
        // Runs on every pass, whichever branch was taken.
        SpeedIncrement();
    }
    void StopMoving()
    {
        StopAllCoroutines();
        // Round over: defender2 waits 1 second in all, then eases to middleRight or middleLeft as
        // picked by Defender1.goLeft.
        StartCoroutine(GoBehindButton(defender2, defender1));
    }

    IEnumerator GoBehindButton(GameObject defender, GameObject otherDefender)
    {
        yield return new WaitForSeconds (.2f);
        if (Defender1.goLeft == true)
        {
            yield return new WaitForSeconds(.8f);
            // Lerp by speed × deltaTime covers that fraction of the remaining gap each frame, so
            // the loop ends once within .05 units rather than on exact arrival.
            while (Vector2.Distance(defender.transform.position, middleRight.position) > .05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, middleRight.position, speed * Time.deltaTime);
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(.8f);
            while (Vector2.Distance(defender.transform.position, middleLeft.position) > .05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, middleLeft.position, speed * Time.deltaTime);
                yield return null;
            }
        }
    }

    private void LoadingPosition() //this is essentially the same as start position - start fresh
    {
        // A first game ever starts the defender's reference at position7, any other load at
        // position1.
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

    public void StartingPosition() //this needs to start from where ball left
    {
        // When the ball is to move, the round restarts at the friend chosen by
        // FriendStartingWithBall.index; otherwise at the last passer.
        if (BallMovement.ballShouldMove == true)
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
        defenseSupportSpeedBoost = .5f;
        passCount = 0;
        // Cancels any movement left from the last round before IdentifyDefenders begins.
        StopAllCoroutines();
        StartCoroutine(IdentifyDefenders());
        defenderSupporting = false;
    }

    IEnumerator IdentifyDefenders()
    {
        yield return new WaitForSeconds (.5f);
        // Any exception here, such as no DefenderTwo object (defender2.transform then throws) or
        // no child to take, is caught and answered by invoking the settings button's click
        // listeners.
        try
        {
            defender1 = GameObject.FindGameObjectWithTag("DefenderOne");
            defender2 = GameObject.FindGameObjectWithTag("DefenderTwo");
            defender2Child = defender2.transform.GetChild(0);

            // The opening wander runs only when this is not the first game ever.
            if (!BallMovement.firstGameEver)
            {
                StartCoroutine(BeforeFirstPass(defender2, defender1));
            }
        }
        catch
        {
            settingsButton.onClick.Invoke();
        }
    }

    IEnumerator BeforeFirstPass(GameObject defender, GameObject otherDefender)
    {
        yield return new WaitForSeconds (.2f);
        // Three candidate points on the side set by Defender1.goLeft; Random.Range with int bounds
        // excludes the upper bound, giving indices 0 to 2.
        Vector2 [] randomArray = new Vector2 [3];
        if (Defender1.goLeft == true)
        {
            randomArray[0] = new Vector2(middleBottom.position.x, middleBottom.position.y);
            randomArray[1] = new Vector2(middleRight.position.x, middleRight.position.y);
            randomArray[2] = new Vector2(middleBottomRight.position.x, middleBottomRight.position.y);
        }
        else
        {
            randomArray[0] = new Vector2(middleTop.position.x, middleTop.position.y);
            randomArray[1] = new Vector2(middleLeft.position.x, middleLeft.position.y);
            randomArray[2] = new Vector2(middleTopLeft.position.x, middleTopLeft.position.y);
        }
        // First hop at five times speed, then four more at normal speed; a pick of the point
        // already reached ends that hop at once.
        int numIterations = 1;
        for (int i = 0; i < numIterations; i ++)
        {
            var randomMovement = randomArray[Random.Range(0, randomArray.Length)];
            while (Vector2.Distance(defender.transform.position, randomMovement) > 0.05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, randomMovement, 5 * speed * Time.deltaTime);
                yield return null;
            }
        }
        numIterations = 4;
        for (int i = 0; i < numIterations; i ++)
        {
            var randomMovement = randomArray[Random.Range(0, randomArray.Length)];
            while (Vector2.Distance(defender.transform.position, randomMovement) > 0.05f)
            {
                defender.transform.position = Vector2.Lerp(defender.transform.position, randomMovement, speed * Time.deltaTime);
                yield return null;
            }
        }
    }

    IEnumerator AttackBall (GameObject defender)
    {
        defenderSupporting = false;
        // Two phases: while more than 1 unit from the ball it heads for the receiving player's
        // body, then it closes on the ball itself to within .05.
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

    IEnumerator AttackBallSupport (GameObject defender)
    {
        defenderSupporting = true;
        // Counts frames, not time: 30 frames chasing the ball with defenderSupporting set, then
        // the plain AttackBall chase.
        int counter = 30;
        while (counter > 0)
        {
            defender.transform.position = Vector2.Lerp(defender.transform.position, ball.position, speed * Time.deltaTime);
            counter--;
            yield return null;
        }
        defenderSupporting = false;
        StartCoroutine(AttackBall(defender));
    }

    IEnumerator Support (Vector2 [] quadrant, GameObject defender)
    {
        defenderSupporting = true;
        // Three random quadrant points, each reached to within .2 at speed plus the boost, then a
        // chase of the ball to within .05.
        int numIterations = 3;
        for (int i = 0; i < numIterations; i ++)
        {
            var randomMovement = quadrant[Random.Range(0, quadrant.Length)];
            while (Vector2.Distance(defender.transform.position, randomMovement) > .2f)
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

    public void SettingsButton()
    {
        // Stops every movement coroutine, leaving the defender where it is.
        StopAllCoroutines();
    }
}
