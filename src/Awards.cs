using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Awards : MonoBehaviour {
    #region public vars
    public GameObject P100;
    public GameObject A200;
    public GameObject S300;
    public GameObject S400;
    public GameObject P500;
    public GameObject L600;
    public GameObject A700;
    public GameObject Y1000;
    public GameObject highScoreAward;
    public GameObject awardChallenge;
    public GameObject awardsAnim;
    public GameObject awardChallengeImage;
    public GameObject playButton;

    public Text AwardChallengeText;
    public Text highScoreAwardText;

    public Sprite bronzeP;
    public Sprite bronzeA;
    public Sprite bronzeS;
    public Sprite bronzeL;
    public Sprite bronzeY;
    public Sprite silverP;
    public Sprite silverA;
    public Sprite silverS;
    public Sprite silverL;
    public Sprite silverY;
    public Sprite goldP;
    public Sprite goldA;
    public Sprite goldS;
    public Sprite goldL;
    public Sprite goldY;
    public Sprite greenP;
    public Sprite greenA;
    public Sprite greenS;
    public Sprite greenL;
    public Sprite greenY;
    public Sprite empty;

    public Sprite score100Sprite;
    public Sprite silverHighScoreSprite;
    public Sprite goldHighScoreSprite;

    private Sprite awardSprite;
    private Sprite awardChallengeSprite;

    // from ball movement:
    public static int awardsNumber;
    public static int silverHighScore;
    public static int goldHighScore;
    public static int bronze100Count;
    #endregion

    #region private vars
    private GameObject awardsGameObject;
    private int remainder;
    private int level;
    private float speed;
    private GameObject[] awards;
    private Sprite[] bronzeSprites;
    private Sprite[] silverSprites;
    private Sprite[] goldSprites;
    private Sprite[] greenSprites;
    private Sprite[] emptySprites;
    private Sprite[] showSprites;
    private string[,] awardString;
    #endregion
    #region For AnimSize script
    public static bool animBig = false;
    #endregion



    private void OnEnable() {
        BallMovement.RoundOver += AwardNumber;
    }

    private void OnDisable() {
        BallMovement.RoundOver -= AwardNumber;
    }

    /// <summary>
    /// builds the list of the 8 award objects,
    /// the 8 sprites of each level's sprite set,
    /// and the point texts of the award challenge for each level
    /// </summary>
    private void Start() {
        awards = new GameObject[] {
            P100,
            A200,
            S300,
            S400,
            P500,
            L600,
            A700,
            Y1000
        };

        #region Check 8 sprites for sheet
        // Each set follows the order of the awards array, one entry per award object. That is why
        // S and P, and A, each appear twice.
        bronzeSprites = new Sprite[] {
         bronzeP,
         bronzeA,
         bronzeS,
         bronzeS,
         bronzeP,
         bronzeL,
         bronzeA,
         bronzeY
        , };

        silverSprites = new Sprite[] {
         silverP,
         silverA,
         silverS,
         silverS,
         silverP,
         silverL,
         silverA,
         silverY,
        };

        goldSprites = new Sprite[] {
         goldP,
         goldA,
         goldS,
         goldS,
         goldP,
         goldL,
         goldA,
         goldY
        , };

        greenSprites = new Sprite[] {
         greenP,
         greenA,
         greenS,
         greenS,
         greenP,
         greenL,
         greenA,
         greenY,
        };

        emptySprites = new Sprite[] {
         empty,
         empty,
         empty,
         empty,
         empty,
         empty,
         empty,
         empty,
        };
        #endregion

        // Row is awardsNumber, which points to the next award to earn; column is the level, 0 to
        // 2. Example: awardsNumber 3 on level 2 gives row 3, column 1: "250 =".
        awardString = new string[,] {
        { "30 =", "100 =", "100 =" },
        { "40 =", "150 =", "200 =" },
        { "50 =", "200 =", "300 =" },
        { "60 =", "250 =", "400 =" },
        { "70 =", "300 =", "500 =" },
        { "80 =", "350 =", "600 =" },
        { "90 =", "400 =", "700 =" },
        { "100 =", "500 =", "1000 =" },
        };
    }

    /// <summary>
    /// called when the round is over:
    /// starts the award animation, the award graphics and the award challenge
    /// </summary>
    public void AwardNumber() {
        // All three coroutines start together and are timed only by their own waits. The 0.3 s
        // before AwardList reads awardSprite lets AwardObjectsRoutine set it at 0.2 s.
        StartCoroutine("AwardList");
        AwardObjects();
        AwardChallenge();
    }




    /// <summary>
    /// AwardList()
    /// Only runs while the ceremony or the high score is running.
    /// Shows the award animation sprite in the middle of the screen,
    /// then moves it quickly (speed 4) to the position of the award it stands for,
    /// or to the high score award, for as long as the animation object is active.
    /// </summary>
    /// <returns></returns>
    IEnumerator AwardList() {
        yield return new WaitForSeconds(.2f);
        // Outside the ceremony or high score this does nothing, so the flare only appears when one
        // of them is running.
        if (BallMovement.ceremonyIsRunning || BallMovement.highScoreIsRunning) {
            speed = 4f;
            // This first placement sets the flare's size mode. It happens 0.1 s before the object
            // is shown.
            if (awardsNumber > 0 && awardsNumber < 9) {
                awardsGameObject = awards[awardsNumber - 1];
                awardsAnim.transform.position = awardsGameObject.transform.position;
                AnimSize.animBig = false;
            }
            else {
                awardsAnim.transform.position = highScoreAward.transform.position;
                AnimSize.animBig = true;
            }
            yield return new WaitForSeconds(.1f);
            awardsAnim.SetActive(true);
            // The flare is shown in the middle of the screen at (0, -2) from about 0.3 s. After a
            // further 2.7 s it starts gliding toward its award.
            awardsAnim.transform.position = new Vector2(0, -2);
            awardsAnim.GetComponent<SpriteRenderer>().sprite = awardSprite;
            if (awardsNumber > 0 && awardsNumber < 9) {
                awardsGameObject = awards[awardsNumber - 1];
                animBig = false;
            }
            else {
                awardsGameObject = highScoreAward;
                animBig = true;
            }
            yield return new WaitForSeconds(2.7f);
            while (awardsAnim.activeSelf) {
                // Each frame the flare covers a fraction, speed × deltaTime, of the remaining
                // distance, so it slows as it nears the target. The loop ends when
                // AwardObjectsRoutine deactivates the flare at about 3.7 s.
                awardsAnim.transform.position = Vector2.Lerp(awardsAnim.transform.position, awardsGameObject.transform.position, speed * Time.deltaTime);
                yield return null;
            }
        }
    }

    /// <summary>
    /// AwardObjects()
    /// starts AwardObjectsRoutine, which calls AwardObjectsInstant towards the end
    /// </summary>
    public void AwardObjects() {
        StartCoroutine("AwardObjectsRoutine");
    }


    /// <summary>
    /// AwardObjectsRoutine
    /// picks the sprite set of the level, the award sprite and the award challenge sprite,
    /// waits for the end of the round, then runs AwardObjectsInstant
    /// and switches the award animation off.
    /// </summary>
    /// <returns></returns>
    public IEnumerator AwardObjectsRoutine() {

        #region this is only here because i need a different sprite if the level is bronze, silver or gold
        // The level's set is picked first, before the 0.2 s wait. The awardSprite choice and
        // AwardObjectsInstant both index into it.
        switch (Levels.level) {
            case 1:
                showSprites = bronzeSprites;
                break;
            case 2:
                showSprites = silverSprites;
                break;
            case 3:
                showSprites = goldSprites;
                break;
            default:
                showSprites = greenSprites;
                break;
        }
        #endregion

        yield return new WaitForSeconds(.2f);

        #region pick the award sprite, or the high score sprite of the level
        // With a high score on level 4 or above, no branch matches and awardSprite keeps its
        // previous value.
        if (awardsNumber > 0 && awardsNumber < 9) {
            awardSprite = showSprites[awardsNumber - 1];
        }
        else if (Levels.level == 1) {
            awardSprite = score100Sprite;
        }
        else if (Levels.level == 2) {
            awardSprite = silverHighScoreSprite;
        }
        else if (Levels.level == 3) {
            awardSprite = goldHighScoreSprite;
        }
        #endregion


        // set award challenge
        if (awardsNumber < 8) {
            awardChallengeSprite = showSprites[awardsNumber];
        }

        // wait longer while the ceremony or the high score is running
        if (BallMovement.ceremonyIsRunning || BallMovement.highScoreIsRunning) {
            // 0.2 s + 3.2 s = 3.4 s. This lines up with AwardChallengeRoutine, so the awards and
            // the challenge change together, after the flare has had time to glide.
            yield return new WaitForSeconds(3.2f);
        }
        else {
            yield return new WaitForSeconds(2f);
        }

        // EXECUTION
        AwardObjectsInstant();

        yield return new WaitForSeconds(.3f);
        // the award animation has to go inactive,
        // or it keeps showing the old award sprite over the changed sprites.
        awardsAnim.SetActive(false);
    }

    /// <summary>
    /// clears all award sprites, the award challenge and the high score award
    /// </summary>
    public void EmptySprites() {
        // All eight are cleared through the empty set, so indexes 0 to 7 must exist in both
        // arrays.
        for (int i = 0; i < 8; i++) {
            awards[i].GetComponent<SpriteRenderer>().sprite = emptySprites[i];
            highScoreAward.GetComponent<SpriteRenderer>().sprite = empty;
        }

        awardChallenge.SetActive(false);
        highScoreAward.GetComponent<SpriteRenderer>().sprite = empty;
        highScoreAwardText.text = string.Empty;
    }

    /// <summary>
    /// this cycles through the 8 objects (P100, A200, etc), 
    /// and then casts the spriteRenderer.sprites to these
    /// and shows the high score award if one was set.
    /// </summary>
    private void AwardObjectsInstant() {
        #region show all sprites, and show the high score if triggered
        // Every slot is first set to green, the unearned look. Then the first awardsNumber slots
        // get the level's own sprites.
        for (int i = 0; i < 8; i++) {
            awards[i].GetComponent<SpriteRenderer>().sprite = greenSprites[i];
        }

        #region clear all awards when a high score was set
        // A high score hides all eight awards, so only the high score badge is shown.
        if (awardsNumber > 8) {
            for (int i = 0; i < 8; i++) {
                awards[i].GetComponent<SpriteRenderer>().sprite = emptySprites[i];
            }
        }
        #endregion

        if (awardsNumber > 8 && Levels.level == 1) {
            highScoreAward.GetComponent<SpriteRenderer>().sprite = score100Sprite;
            highScoreAwardText.text = bronze100Count.ToString();
        }
        else if (awardsNumber > 8 && Levels.level == 2) {
            highScoreAward.GetComponent<SpriteRenderer>().sprite = silverHighScoreSprite;
            highScoreAwardText.text = silverHighScore.ToString();
        }
        else if (awardsNumber > 8 && Levels.level == 3) {
            highScoreAward.GetComponent<SpriteRenderer>().sprite = goldHighScoreSprite;
            highScoreAwardText.text = goldHighScore.ToString();
        }
        else {
            // Example: awardsNumber 3 shows slots 0 to 2 in the level's set and slots 3 to 7 in
            // green.
            for (int i = 0; i < awardsNumber; i++) {
                awards[i].GetComponent<SpriteRenderer>().sprite = showSprites[i];
            }
        }
        #endregion
    }

    /// <summary>
    /// AwardChallenge
    /// starts AwardChallengeRoutine, which calls AwardChallengeInstant
    /// </summary>
    public void AwardChallenge() {
        StartCoroutine("AwardChallengeRoutine");
    }

    /// <summary>
    /// AwardChallengeRoutine 
    /// at the end of a round, sets up timing and calls AwardChallengeInstant, below,
    /// which does the heavy lifting
    /// </summary>
    /// <returns></returns>
    IEnumerator AwardChallengeRoutine() {
        yield return new WaitForSeconds(.2f);
        // wait longer while the ceremony or the high score is running
        if (BallMovement.ceremonyIsRunning || BallMovement.highScoreIsRunning) {
            yield return new WaitForSeconds(3.2f);
        }
        // if not, just pause two seconds
        else {
            yield return new WaitForSeconds(2f);
        }
        AwardChallengeInstant();
    }

    /// <summary>
    /// AwardChallengeInstant
    /// sets the images and text accordingly
    /// </summary>
    private void AwardChallengeInstant() {
        // Only runs when there is a next award. This keeps awardString and awardChallengeSprite
        // within their 8 rows.
        if (awardsNumber < 8) {
            switch (Levels.level) {
                case 1:
                    level = 0;
                    break;
                case 2:
                    level = 1;
                    break;

                case 3:
                    level = 2;
                    break;

                // any other level uses the points of the first level
                default:
                    level = 0;
                    break;
            }

            awardChallenge.SetActive(true);
            AwardChallengeText.text = awardString[awardsNumber, level];
            awardChallengeImage.GetComponent<SpriteRenderer>().sprite = awardChallengeSprite;
        }
    }

    /// <summary>
    /// hides the award challenge and clears the high score award
    /// </summary>
    public void HideAwardChallenge() {
        awardChallenge.SetActive(false);
        highScoreAward.GetComponent<SpriteRenderer>().sprite = empty;
        highScoreAwardText.text = string.Empty;
    }

    /// <summary>
    /// ShowAwardChallenge is a public method to show the awards and the award challenge
    /// outside of the end of a round.
    /// </summary>
    public void ShowAwardChallenge() {
        AwardObjects();
        AwardChallenge();
    }

    /// <summary>
    /// shows the awards and the award challenge after a short delay,
    /// without the waiting of the end of a round
    /// </summary>
    public void ShowAwardChallengeDelay() {
        StartCoroutine("ShowAwards");
    }

    /// <summary>
    /// Skips the round-end timing. It uses whatever awardsNumber, showSprites and
    /// awardChallengeSprite were last set by a round.
    /// </summary>
    IEnumerator ShowAwards() {
        yield return new WaitForSeconds(.3f);
        AwardObjectsInstant();
        AwardChallengeInstant();
    }
}
