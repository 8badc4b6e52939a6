/*
 * Switches the power-up panel between three states. When PowerUpCount reports any power-ups, it
 * shows the coloured ball picks. When none are left, it shows the free and purchase buttons. It
 * can also show a message for a cancelled purchase or a free grant. The static powerUpActive flag
 * records whether the picks are showing. The text shown in the free grant message is set by the
 * free button label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupContainer : MonoBehaviour
{

    /// <summary>
    /// Static so other scripts can tell whether the ball picks are currently on screen.
    /// </summary>
    public static bool powerUpActive;

    [SerializeField] GameObject yellowOutline;
    [SerializeField] GameObject orangeBall;
    [SerializeField] GameObject blueBall;
    [SerializeField] GameObject pinkBall;
    [SerializeField] GameObject redBall;
    [SerializeField] GameObject rainbowBall;
    [SerializeField] GameObject greenBall;
    [SerializeField] GameObject blackBall;
    [SerializeField] GameObject silverBall;
    [SerializeField] GameObject goldBall;
    [SerializeField] GameObject freePowerUpHighlight;
    [SerializeField] GameObject freePowerUpButton;
    [SerializeField] GameObject iap200Highlight;
    [SerializeField] GameObject iap200Button;
    [SerializeField] GameObject iap500Highlight;
    [SerializeField] GameObject iap500Button;
    [SerializeField] GameObject iap1000Highlight;
    [SerializeField] GameObject iap1000Button;
    [SerializeField] GameObject noPowerUpsHighlight;
    [SerializeField] GameObject noPowerUpsButton;
    [SerializeField] Text freeText;
    [SerializeField] Text message;
    [SerializeField] GameObject okButton;

    RainbowButton rbButton;
    NoPowerUpsButton theNoButton;
    FreePowerUps freePowerUpsText;

    string freePowerUps;

    //Determines whether to show the power-up buttons or the IAP buttons
    public void ActiveButtons()
    {
        // This reads the static mirror, so PowerUpCount must have updated it first.
        if (PowerUpCount.powerUpCount > 0)
        {
            PowerUpsTrue();
            // Each branch also hides the other group and the message, leaving one group visible.
            IAPButtonsFalse();
            MessageFalse();
        }
        else
        {
            PowerUpsFalse();
            IAPButtonsTrue();
            MessageFalse();
        }
    }

    public void GetIAPMessage()
    {
        // The message replaces both button groups.
        PowerUpsFalse();
        IAPButtonsFalse();
        MessageTrue();
        IAPMessage();
    }

    public void GetTellFriendsMessage()
    {
        PowerUpsFalse();
        IAPButtonsFalse();
        MessageTrue();
        TellFriendsMessage();
    }

    void PowerUpsTrue()
    {
        powerUpActive = true;
        yellowOutline.SetActive(true);
        orangeBall.SetActive(true);
        blueBall.SetActive(true);
        pinkBall.SetActive(true);
        redBall.SetActive(true);
        rainbowBall.SetActive(true);
        // The rainbow button's colours are refreshed each time the picks are shown.
        rbButton = GetComponent<RainbowButton>();
        rbButton.RainbowButtonColors();
        greenBall.SetActive(true);
        blackBall.SetActive(true);
        silverBall.SetActive(true);
        goldBall.SetActive(true);
    }

    void PowerUpsFalse()
    {
        powerUpActive = false;
        yellowOutline.SetActive(false);
        orangeBall.SetActive(false);
        blueBall.SetActive(false);
        pinkBall.SetActive(false);
        redBall.SetActive(false);
        rainbowBall.SetActive(false);
        greenBall.SetActive(false);
        blackBall.SetActive(false);
        silverBall.SetActive(false);
        goldBall.SetActive(false);
    }
    void IAPButtonsTrue()
    {
        // The free button appears only while all three award values are below these limits.
        // Otherwise the 200 purchase takes its place, so this method shows only one of the two.
        if (Awards.goldHighScore < 400 && Awards.bronze100Count < 40 && Awards.silverHighScore < 800)
        {
            freePowerUpHighlight.SetActive(true);
            freePowerUpButton.SetActive(true);
            // Fills freePowerUps, which TellFriendsMessage reuses later.
            FreePowerUpButtonText();
            freePowerUpsText = GetComponent<FreePowerUps>();
            freePowerUpsText.GetLanguage();
        }
        else
        {
            iap200Highlight.SetActive(true);
            iap200Button.SetActive(true);
        }
        iap500Highlight.SetActive(true);
        iap500Button.SetActive(true);
        iap1000Highlight.SetActive(true);
        iap1000Button.SetActive(true);
        noPowerUpsHighlight.SetActive(true);
        noPowerUpsButton.SetActive(true);
        // The component is fetched from this object each time and its label is set in the current
        // language.
        theNoButton = GetComponent<NoPowerUpsButton>();
        theNoButton.GetLanguage();
    }

    void IAPButtonsFalse()
    {
        // Both the free and the 200 buttons are hidden, whichever was shown.
        freePowerUpHighlight.SetActive(false);
        freePowerUpButton.SetActive(false);
        iap200Highlight.SetActive(false);
        iap200Button.SetActive(false);
        iap500Highlight.SetActive(false);
        iap500Button.SetActive(false);
        iap1000Highlight.SetActive(false);
        iap1000Button.SetActive(false);
        noPowerUpsHighlight.SetActive(false);
        noPowerUpsButton.SetActive(false);
    }

    void FreePowerUpButtonText()
    {
        // These limits must stay the same as PowerUpCount.FreePowerUpCount, so the label matches
        // the amount granted. For example, 0, 10 and 600 give "+50", while a silver high score of
        // 700 gives "+25".
        if (Levels.level3ButtonInteractable < 1 && Awards.bronze100Count < 25 && Awards.silverHighScore < 650)
        {
            freePowerUps = "50";
        }
        else
        { freePowerUps = "25"; }

        freeText.text = "+" + freePowerUps;
    }

    void MessageTrue()
    {
        message.gameObject.SetActive(true);
    }

    void MessageFalse()
    {
        message.gameObject.SetActive(false);
    }

    void IAPMessage()
    {
        // Indices 0–5 are English, Spanish, French, Korean, Japanese and Chinese; any other value
        // uses English.
        switch (Languages.language)
        {
            case 0:
                message.text = "THE IN-APP PURCHASE WAS CANCELLED";
                break;
            case 1:
                message.text = "LA IN-APP PURCHASE FUE CANCELADA";
                break;
            case 2:
                message.text = "L'IN-APP PURCHASE A ÉTÉ ANNULÉE";
                break;
            case 3:
                message.text = "앱내 구매가 취소되었습니다";
                break;
            case 4:
                message.text = "アプリ内購入がキャ\nンセルされました";
                break;
            case 5:
                message.text = "应用内购买被取消";
                break;
            default:
                message.text = "THE IN-APP PURCHASE WAS CANCELLED";
                break;
        }
    }

    void TellFriendsMessage()
    {
        switch (Languages.language)
        {
            case 0:
                // The number at the start comes from the last FreePowerUpButtonText call.
                message.text = freePowerUps + " FREE POWER UPS!\n\nPLEASE TELL YOUR FRIENDS ABOUT\nPASS PLAY.\n\nTHANK YOU!";
                break;
            case 1:
                message.text = freePowerUps + " POWER UPS GRATIS!\n\nPOR FAVOR, CUÉNTALES A TUS AMIGOS SOBRE\nPASS PLAY.\n\n¡GRACIAS!";
                break;
            case 2:
                message.text = freePowerUps + " POWER UPS GRATUITES!\n\nS’IL VOUS PLAîT DITES À VOS AMIS À PROPOS PASS PLAY.\n\nJE VOUS REMERCIE!";
                break;
            case 3:
                message.text = freePowerUps + "개의 무료 공!\n\n친구에게 게임에 대해 알려주십시오.\n\n고맙습니다!";
                break;
            case 4:
                message.text = freePowerUps + "の無料ボール！\n\n\nお友達にゲームについて\n教えてください。\n\nありがとうございました！";
                break;
            case 5:
                message.text = freePowerUps + "个免费球！\n\n请告诉你的朋友关于游戏。\n\n谢谢！";
                break;
            default:
                message.text = freePowerUps + " FREE POWER UPS!\n\nPLEASE TELL YOUR FRIENDS ABOUT\nPASS PLAY.\n\nTHANK YOU!";
                break;
        }
        // The OK button is shown so the player can dismiss the message; OkButtonOff hides it.
        okButton.SetActive(true);
    }

    public void OkButtonOff()
    {
        // Only the button is hidden; the message stays active until the next ActiveButtons call.
        okButton.SetActive(false);
    }

}
