/*
 * Animates the ball between rounds: when a round ends it glides the ball toward one of five preset
 * spots, and when a round begins it plays a corner-specific reveal with a bounce sound before
 * handing control back. Each sequence runs as a coroutine started from static events or public
 * calls. It coordinates with BallMovement only through that class's static flags, ending by
 * clearing passIsRunning and nextRoundIsRunning and setting beginRound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BallTransition : MonoBehaviour
{
    [Header("New Ball Stuff")]
    public GameObject newBallTopLeft;
    public GameObject newBallTopRight;
    public GameObject newBallBottomLeft;
    public GameObject newBallBottomRight;

    public GameObject whiteBallChildObject;

    public SpriteRenderer topLeftSprite;
    public SpriteRenderer topRightSprite;
    public SpriteRenderer bottomLeftSprite;
    public SpriteRenderer bottomRightSprite;

    public Transform origin;
    public Sprite whiteBall;
    Sprite randomRainbowBall;

    [Header("New Ball Audio")]
    public AudioSource newBallBounceSource;
    public AudioClip newBallBounce;

    [Header("Random Positions")]
    public Transform position1;
    public Transform position2;
    public Transform position3;
    public Transform position6;
    public Transform position7;

    /// <summary>
    /// Indexed by FriendStartingWithBall.index in array order, so index 3 means position6 and index
    /// 4 means position7; only 0 to 4 are valid.
    /// </summary>
    Transform[] positions;

    public static Transform randomPosition;

    float speed = 5f;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the static events from reaching a
    /// disabled or destroyed instance.
    /// </summary>
    void OnEnable()
    {
        BallMovement.RoundOver += MoveBall;
        GameTransition.BeginRound += ShowBall;
    }

    void OnDisable()
    {
        BallMovement.RoundOver -= MoveBall;
        GameTransition.BeginRound -= ShowBall;
    }

    void Start()
    {
        // The array exists only after Start, so BallMove depends on Start having run.
        positions = new Transform[] { position1, position2, position3, position6, position7, };
    }

    void MoveBall()
    {
        StartCoroutine("BallMove");
    }

    public void ShowBall()
    {
        // During a ceremony the reveal is skipped and only the round flags are released after a
        // short delay.
        if (BallMovement.ceremonyIsRunning == false)
        {
            StartCoroutine("BallShow");
        }
        else
        {
            StartCoroutine("EndCelebration");
        }
    }

    public void NewBall()
    {
        BallMovement.ceremonyIsRunning = false;
        BallMovement.highScoreIsRunning = false;
        
        // Puts the ball at the parent of the last passer before revealing it there.
        gameObject.transform.position = BallMovement.lastPasser.transform.parent.position;
        StartCoroutine("BallShow");
    }

    IEnumerator EndCelebration()
    {
        yield return new WaitForSeconds(0.2f);
        BallMovement.ceremonyIsRunning = false;
        BallMovement.highScoreIsRunning = false;
        Everyplay.StartRecording();
        BallMovement.passIsRunning = false;
        BallMovement.nextRoundIsRunning = false;
        BallMovement.beginRound = true;
    }

    public void HideBall()
    {
        StartCoroutine("BallHide");
    }

    IEnumerator BallMove()
    {
        if (BallMovement.ballShouldMove)
        {
            // The target is fixed before the 1.5 second pause.
            randomPosition = positions[FriendStartingWithBall.index];
            yield return new WaitForSeconds(1.5f);

            // Lerp covers a fraction of the remaining gap each frame, about 8% at 60 fps, so the
            // ball never lands exactly and the loop stops within 0.05 units.
            while (Vector2.Distance(transform.position, randomPosition.position) > 0.05f)
            {
                transform.position = Vector2.Lerp(transform.position, randomPosition.position, speed * Time.deltaTime);
                yield return null;
            }
        }
    }

    public void SoundFx(AudioSource efxSource, AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }

    IEnumerator BallShow()
    {
        // Hides the white ball so only the reveal animation is visible.
        if (whiteBallChildObject.GetComponent<SpriteRenderer>().enabled == true)
        {
            whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = false;
        }

        BallMovement.highScoreIsRunning = false;

        float tx = transform.position.x;
        float ty = transform.position.y;

        float ox = origin.position.x;
        float oy = origin.position.y;

        yield return new WaitForSeconds(0.5f);

        // Position relative to origin picks the mirrored variant: a ball at (2, -1) with origin
        // (0, 0) shows top-left. Any point exactly level with origin falls through to
        // bottom-right.
        if (tx > ox && ty < oy)
        {
            newBallTopLeft.SetActive(true);
            // Raised only during the reveal and put back to "Ball" below.
            topLeftSprite.sortingLayerName = "TopLayer";
        }
        else if (tx < ox && ty < oy)
        {
            newBallTopRight.SetActive(true);
            topRightSprite.sortingLayerName = "TopLayer";
        }
        else if(tx > ox && ty > oy)
        {
            newBallBottomLeft.SetActive(true);
            bottomLeftSprite.sortingLayerName = "TopLayer";
        }
        else
        {
            newBallBottomRight.SetActive(true);
            bottomRightSprite.sortingLayerName = "TopLayer";
        }

        yield return new WaitForSeconds(1f);

        if (newBallBounceSource.isActiveAndEnabled)
        {
            SoundFx(newBallBounceSource, newBallBounce);
        }

        yield return new WaitForSeconds(0.2f);

        topLeftSprite.sortingLayerName = "Ball";
        topRightSprite.sortingLayerName = "Ball";
        bottomLeftSprite.sortingLayerName = "Ball";
        bottomRightSprite.sortingLayerName = "Ball";

        yield return new WaitForSeconds(0.25f);

        // Restores the plain white ball and turns off all four reveal objects.
        whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = true;
        newBallTopLeft.SetActive(false);
        newBallTopRight.SetActive(false);
        newBallBottomLeft.SetActive(false);
        newBallBottomRight.SetActive(false);

        Everyplay.StartRecording();

        yield return new WaitForSeconds(0.2f);

        BallMovement.passIsRunning = false;
        BallMovement.nextRoundIsRunning = false;
        BallMovement.beginRound = true;
    }

    IEnumerator BallHide()
    {
        // The hide is delayed 0.7 seconds.
        yield return new WaitForSeconds(0.7f);
        whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = false;
    }
}
