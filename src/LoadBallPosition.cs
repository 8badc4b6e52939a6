/*
 * Animates a new ball dropping in when LoadGameScene raises FirstGame or Random. Both paths hide
 * the ball sprite and menu buttons and, after 0.5 s, move this object onto marker 1 or 7. One of
 * four drop objects is then chosen by where the ball sits relative to origin, a bounce plays and
 * the ball reappears. Last, the recording restarts and BallMovement flags are set so play can
 * begin; the first game ever adds longer waits and a yellow target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadBallPosition : MonoBehaviour
{
    public GameObject firstGameYellowTarget;
    public GameObject playButton, settingsButton;
    public GameObject whiteBallChildObject;
    public Button settingsButtonButton;
    public Transform origin;
    private Transform position;
    public Transform position1, position7;
    public GameObject newBallTopLeft, newBallTopRight, newBallBottomLeft, newBallBottomRight;
    public SpriteRenderer topLeftSprite, topRightSprite, bottomLeftSprite, bottomRightSprite;
    public GameObject ballColorContainer;
    public Sprite whiteBall;
    private Sprite randomRainbowBall;

    public AudioSource newBallBounceSource;
    public AudioClip newBallBounce;

    private void OnEnable()
    {
        LoadGameScene.FirstGame += FirstPosition;
        LoadGameScene.Random += RandomPosition;
    }
    private void OnDisable()
    {
        LoadGameScene.FirstGame -= FirstPosition;
        LoadGameScene.Random -= RandomPosition;
    }
    void Start()
    {
        // Used by NewPosition, so the events must arrive after Start.
        position = GetComponent<Transform>();
    }

    void RandomPosition()
    {
        DoThisFirst();
        StartCoroutine("NewPosition");
        StartCoroutine("BallDrop");
    }

    void DoThisFirst()
    {
        // passIsRunning stays true until BallDrop finishes.
        BallMovement.passIsRunning = true;
        whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = false;
        playButton.SetActive(false);
        settingsButton.SetActive(false);
    }

    IEnumerator NewPosition()
    {
        yield return new WaitForSeconds(.5f);
        // The first game ever uses marker 7 and every other game marker 1; only x and y are
        // copied, so z becomes 0.
        if (!BallMovement.firstGameEver)
        {
            position.position = new Vector2(position1.position.x, position1.position.y);
        }
        else
        {
            position.position = new Vector2(position7.position.x,position7.position.y);
        }
    }

    public void SoundFx(AudioSource efxSource, AudioClip clip)
    {
        efxSource.clip = clip;
        efxSource.Play();
    }

    IEnumerator BallDrop()
    {
        if (BallMovement.firstGameEver)
        {
            yield return new WaitForSeconds(9f);
        }
        else
        {
            yield return new WaitForSeconds(2.5f);
        }

        float tx = transform.position.x;
        float ty = transform.position.y;

        float ox = origin.position.x;
        float oy = origin.position.y;
        
        // Picks the drop object by quadrant. With origin at (0, 0), a ball at (0.95, 0.3) fails
        // the first two tests and takes the third branch; a point level with origin on either axis
        // falls through to the last branch.
        if (tx > ox && ty < oy)
        {
            newBallTopLeft.SetActive(true);
            topLeftSprite.sortingLayerName = "TopLayer";
        }
        else if (tx < ox && ty < oy)
        {
            newBallTopRight.SetActive(true);
            topRightSprite.sortingLayerName = "TopLayer";
        }
        else if (tx > ox && ty > oy)
        {
            newBallBottomLeft.SetActive(true);
            bottomLeftSprite.sortingLayerName = "TopLayer";
        }
        else
        {
            newBallBottomRight.SetActive(true);
            bottomRightSprite.sortingLayerName = "TopLayer";
        }
         
        // The chosen object sits on TopLayer while it drops; the bounce plays 1 s later if its
        // source is active and enabled, and 0.2 s after that all four sprites return to Ball.
        yield return new WaitForSeconds(1f);
        if (newBallBounceSource.isActiveAndEnabled)
        {
            SoundFx(newBallBounceSource, newBallBounce);
        }
        yield return new WaitForSeconds(.2f);
        topLeftSprite.sortingLayerName = "Ball";
        topRightSprite.sortingLayerName = "Ball";
        bottomLeftSprite.sortingLayerName = "Ball";
        bottomRightSprite.sortingLayerName = "Ball";
        yield return new WaitForSeconds(.25f);
        whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = true;

        newBallTopLeft.SetActive(false);
        newBallTopRight.SetActive(false);
        newBallBottomLeft.SetActive(false);
        newBallBottomRight.SetActive(false);
        
        // Any recording in progress is stopped before a new one starts.
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
        Everyplay.StartRecording();

        // Totals from the start: 2.5 + 1 + 0.2 + 0.25 + 0.2 = 4.15 s normally, and 9 + 1 + 0.2 +
        // 0.25 + 3.5 = 13.95 s on the first game, after which the round is flagged to begin.
        if (BallMovement.firstGameEver)
        {
            yield return new WaitForSeconds(3.5f);
        }
        else
        {
            yield return new WaitForSeconds(.2f);
        }
        BallMovement.passIsRunning = false;
        BallMovement.nextRoundIsRunning = false;
        BallMovement.beginRound = true;
        BallMovement.roundEnded = false;
        
    }

    void FirstPosition()
    {
        DoThisFirst();
        StartCoroutine("NewPosition");
        StartCoroutine("BallDrop");
        StartCoroutine("YellowTarget");
    }

    IEnumerator YellowTarget()
    {
        // At 13.3 s, shortly before BallDrop clears passIsRunning at 13.95 s on the first game.
        yield return new WaitForSeconds(13.3f);
        firstGameYellowTarget.SetActive(true);
    }
}
