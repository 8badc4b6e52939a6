/*
 * Runs the menu side of each round. After BallMovement raises RoundOver it waits, then shows the
 * play and settings buttons. A play press hides them, raises the static BeginRound event and runs
 * the cleanup in ButtonClear. ButtonClear sends the player to settings instead when a level unlock
 * is pending, when no power-ups remain and PowerUpCount.goToSettings is set, or on the 20th press
 * before round 300. Running flags and a static press counter stop repeated presses and overlapping
 * coroutines from piling up, and the first game also shows three timed hints in the saved
 * language.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameTransition : MonoBehaviour
{
    public delegate void Begin();
    /// <summary>
    /// Static event invoked without a null check, so every subscriber runs when any instance starts
    /// a round.
    /// </summary>
    public static event Begin BeginRound;

    public GameObject playButton, settings;
    public Button settingsButton;
    public GameObject ballColorContainer;
    public GameObject firstGameText;
    public GameObject faq;
    public Transform everyplayButton;
    public GameObject everyplayButtonText;
    public Button ballColorToggleButton;

    public Button greenBall, purpleBall, blueBall, pinkBall, rainbowBall, redBall, blackBall, silverBall, goldBall;
    private Button[] buttons;
    public Image yellowOutline;
    public Transform origin;
    public Text FirstGameText;
    private string message;
    private int language;

    /// <summary>
    /// False only until the first ButtonClear, so the replay button stays where it is on the first
    /// clear and moves on every later one.
    /// </summary>
    private bool playedAGame;
    /// <summary>
    /// Set by Transition and cleared by ButtonOn, so a second RoundOver while the buttons are still
    /// pending starts no second Transition.
    /// </summary>
    private bool buttonOnIsRunning;
    private bool buttonOffIsRunning;
    private bool buttonClearIsRunning;
    /// <summary>
    /// Counts play and clear presses since BallColorContainerOpen last reset it to 0; reaching 20
    /// while the round number is below 300 sends the player to settings instead of starting a
    /// round.
    /// </summary>
    public static int invokeBallContainer;

    [SerializeField]
    private Button level2;
    [SerializeField]
    private Button level3;
    [SerializeField]
    private GameObject level2YellowHighlight;
    [SerializeField]
    private GameObject level3YellowHighlight;

    private void OnEnable()
    {
        LoadGameScene.FirstGame += FirstPosition;
        BallMovement.RoundOver += Roundover;
    }
    private void OnDisable()
    {
        LoadGameScene.FirstGame -= FirstPosition;
        BallMovement.RoundOver -= Roundover;
    }
    void FirstPosition()
    {
        StartCoroutine("IntroMessage");
    }

    private void Start()
    {
        // Half a second after Start the colour toggle's onClick listeners run as if tapped; the
        // level buttons are enabled at once from the unlock values Levels reads in Awake.
        StartCoroutine("OpenOnStart");
        ActivateLevelButton();
    }

    IEnumerator OpenOnStart()
    {
        yield return new WaitForSeconds(.5f);
        ballColorToggleButton.onClick.Invoke();
    }

    public void Roundover()
    {
        // Acts only when BallMovement reports the round ended and no Transition is already
        // pending.
        if (BallMovement.roundEnded && !buttonOnIsRunning)
        {
                StartCoroutine("Transition");
        }
    }
    IEnumerator Transition()
    {
        buttonOnIsRunning = true;
        yield return new WaitForSeconds(.2f);
            // With a ceremony or high-score display running, the buttons appear after 0.2 + 2.8 =
            // 3 s and the coroutine is stopped by name; otherwise they appear after 0.2 + 2 = 2.2
            // s.
            if (BallMovement.ceremonyIsRunning || BallMovement.highScoreIsRunning)
            {
                yield return new WaitForSeconds(2.8f);
                ButtonOn();
                StopCoroutine("Transition");
            }
            yield return new WaitForSeconds(2f);
        ButtonOn();
    }

    public void ButtonOn()
    {
        playButton.SetActive(true);
        settings.SetActive(true);
        // The replay text is shown and the button moved to (-0.56, -3.4) only when BallMovement
        // asks for it, and the request is consumed so the next call does not repeat it; clearing
        // both running flags lets Transition and PlayButtonOff run again.
        if (BallMovement.showReplayButton)
        {
            everyplayButtonText.SetActive(true);
            everyplayButton.position = new Vector2(-.56f,-3.4f);
        }
        BallMovement.showReplayButton = false;
        buttonOnIsRunning = false;
        buttonOffIsRunning = false;
    }

    public void PlayButtonOn()
    {
        ButtonOn();
    }

    public void PlayButtonOff()
    {
        // Ignores presses until ButtonClear or ButtonOn clears the flag, so a double tap counts
        // once and starts at most one round.
        if (!buttonOffIsRunning)
        {
            buttonOffIsRunning = true;
            invokeBallContainer++;

            // A round begins when power-ups remain or goToSettings is off; the opposite case opens
            // settings in ButtonClear instead.
            if (PowerUpCount.powerUpCount > 0 || !PowerUpCount.goToSettings)
            {
                // BeginRound has no null check, so at least one subscriber must exist; it is
                // skipped on the 20th press before round 300 and while a level unlock is pending so
                // the settings screen can show the new level.
                if ((invokeBallContainer != 20 || BallMovement.roundNumber >= 300) && Levels.level2ButtonInteractable != 1 && Levels.level3ButtonInteractable != 1)
                {
                    BeginRound();
                }
            }
            StartCoroutine("ButtonClear");
        }
    }

    public void PlayButtonClear()
    {
        if (!buttonClearIsRunning)
        {
            buttonClearIsRunning = true;
            invokeBallContainer++;

            StartCoroutine("ButtonClear");
        }
    }

    IEnumerator ButtonClear()
    {
        playButton.SetActive(false);
        settings.SetActive(false);

        // The replay button moves to (1.75, 13.07) on every clear after the first, and its text is
        // hidden each time.
        if (playedAGame)
        {
            everyplayButton.position = new Vector2(1.75f, 13.07f);
        }

        playedAGame = true;
        everyplayButtonText.SetActive(false);

        // A value of 1 marks a fresh unlock. It is raised to 2 and saved, so this branch runs once
        // per unlock, while ActivateLevelButton (which checks for values above 0) still enables
        // the button. Settings open with the colour panel hidden, and the button is enabled 0.2 s
        // later.
        if (Levels.level2ButtonInteractable == 1)
        {
            Levels.level2ButtonInteractable++;
            PlayerPrefs.SetInt("Level 2 Button Interactable", Levels.level2ButtonInteractable);
            settingsButton.onClick.Invoke();
            ballColorContainer.SetActive(false);
            yield return new WaitForSeconds(.2f);
            ActivateLevelButton();
        }

        // If both unlocks are pending, the two branches run in turn and add 0.4 s before the rest
        // of the clear.
        if (Levels.level3ButtonInteractable == 1)
        {
            Levels.level3ButtonInteractable++;
            PlayerPrefs.SetInt("Level 3 Button Interactable", Levels.level3ButtonInteractable);
            settingsButton.onClick.Invoke();
            ballColorContainer.SetActive(false);
            yield return new WaitForSeconds(.2f);
            ActivateLevelButton();
        }

        // && binds tighter than ||: settings open when power-ups are gone with goToSettings set,
        // or on the 20th press before round 300. For example, count 20 at round 150 skips
        // BeginRound in PlayButtonOff and clicks settings and the colour toggle here.
        if (PowerUpCount.powerUpCount < 1 && PowerUpCount.goToSettings || invokeBallContainer == 20 && BallMovement.roundNumber < 300)
        {
            settingsButton.onClick.Invoke();
            PowerUpCount.goToSettings = false;
            ballColorToggleButton.onClick.Invoke();
        }

        // The hint text hides 0.2 s from here and the celebration flags clear 0.2 s after that;
        // the running flags clear after 0.2 + 0.8 = 1 s, and presses are ignored until then.
        yield return new WaitForSeconds(.2f);
        firstGameText.SetActive(false);
        StartCoroutine("EndCelebration");
        yield return new WaitForSeconds(.8f);

        buttonClearIsRunning = false;
        buttonOffIsRunning = false;
    }

    private void ActivateLevelButton()
    {
        // Only enables; a value of 0 leaves the buttons as they are, and nothing here disables
        // them again.
        if (Levels.level2ButtonInteractable > 0)
        {
            level2.interactable = true;
            level2YellowHighlight.SetActive(true);
        }
        if(Levels.level3ButtonInteractable > 0)
        {
            level3.interactable = true;
            level3YellowHighlight.SetActive(true);
        }
    }

    public void BallColorToggleWait()
    {
        StartCoroutine(BallColorToggleCoroutine());
    }

    IEnumerator BallColorToggleCoroutine()
    {
        yield return new WaitForSeconds(1f);
        ballColorToggleButton.onClick.Invoke();
    }

    public void SetMessageText(string message)
    {
        // A null message keeps the previous text.
        if(message != null)
        {
            FirstGameText.text = message;
        }
    }

    IEnumerator IntroMessage()
    {
        // Messages appear at 2.5 s, 7.5 s and 11.7 s for 2, 2 and 2.5 s, ending at 14.2 s;
        // passIsRunning is set here but not cleared.
        BallMovement.passIsRunning = true;
        yield return new WaitForSeconds(2.5f);
        message = YourOffense();
        SetMessageText(message);
        firstGameText.SetActive(true);
        yield return new WaitForSeconds(2f);
        firstGameText.SetActive(false);
        yield return new WaitForSeconds(3f);
        message = TwoDefenders();
        SetMessageText(message);
        firstGameText.SetActive(true);
        yield return new WaitForSeconds(2f);       
        firstGameText.SetActive(false);
        yield return new WaitForSeconds(2.2f);
        message = Pass();
        SetMessageText(message);
        firstGameText.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        firstGameText.SetActive(false);
    }

    public string YourOffense()
    {
        // The field is the fallback for a missing key (0 at first). Any index outside 0 to 5 falls
        // to the default, which matches index 0, the value Languages.English saves.
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                return "YOUR OFFENSE";

            case 1:
                return "TU OFENSA";

            case 2:
                return "TON OFFENSE";

            case 3:
                return "너의 범죄";

            case 4:
                return "あなたの犯行";

            case 5:
                return "你的进攻";

            default:
                return "YOUR OFFENSE";
        }
    }

    public string TwoDefenders()
    {
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                return "2 DEFENDERS";

            case 1:
                return "2 DEFENSORES";

            case 2:
                return "2 DÉFENSEURS";

            case 3:
                return "두 수비수";

            case 4:
                return "2人のディフェンダー";

            case 5:
                return "两名后卫";

            default:
                return "2 DEFENDERS";
        }
    }

    public string Pass()
    {
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                return "PASS!\n(USE 2 THUMBS)";

            case 1:
                return "¡PASE EL BALÓN!\n(USA 2 PULGARES)";

            case 2:
                return "PASSEZ LA BALLE!\n(UTILISEZ 2 POUCES)";

            case 3:
                return "그 공을 패스 해\n두 엄지 손가락을 사용하십시오";

            case 4:
                return "\nボールを渡します\n\n2つの親指を使用します";

            case 5:
                return "传球\n使用两个拇指";

            default:
                return "PASS!\n(USE 2 THUMBS)";
        }
    }

    IEnumerator EndCelebration()
    {
        yield return new WaitForSeconds(.2f);
        // Clears the flags that give Transition its longer 3 s wait.
        BallMovement.ceremonyIsRunning = false;
        BallMovement.highScoreIsRunning = false;
    }

    public void BallColorContainerOpen()
    {
        // Opening the colour panel restarts the 20-press count.
        ballColorContainer.SetActive(true);
        invokeBallContainer = 0;
        StartCoroutine("YellowOutlineDelay");
    }

    IEnumerator YellowOutlineDelay()
    {
        yield return new WaitForSeconds(.8f);
        // After 0.8 s the outline is shown only while a power-up is active, then placed over the
        // selected colour button.
        if (!yellowOutline.gameObject.activeSelf && PowerupContainer.powerUpActive)
        {
            yellowOutline.gameObject.SetActive(true);
        }
        // BallColorPicker.color indexes this array, so it must lie in 0 to 8, from green at 0 to
        // gold at 8.
        buttons = new Button[] { greenBall, purpleBall, blueBall, pinkBall, rainbowBall, redBall, blackBall, silverBall, goldBall };
        SetYellowOutline(buttons[BallColorPicker.color]);
    }

    private void SetYellowOutline(Button button)
    {
        // Only x and y are copied; the Vector2 converts to a Vector3 with z set to 0.
        Vector2 position = new Vector2(button.gameObject.transform.position.x, button.gameObject.transform.position.y);
        yellowOutline.gameObject.transform.position = position;
    }
    public void FaqToggle()
    {
        if (!faq.activeSelf)
        {
            faq.SetActive(true);
        }
        else
        {
            faq.SetActive(false);
        }
    }
}
