/*
 * Keeps the player's remaining power-up count in PlayerPrefs "Count" and mirrors it in the static
 * powerUpCount for other scripts. The count drops by one each time BallMovement raises
 * PowerUpEnded, and grows with free grants or purchases. After most changes, the PowerupContainer
 * on the same object decides which buttons to show, based on the mirrored count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpCount : MonoBehaviour
{
    int count;
    public static int powerUpCount;
    [SerializeField] Text message;
    [SerializeField] Text countText;
    [SerializeField] Text powerUpText;
    PowerupContainer container;
    [SerializeField] GameObject okButton;

    int freePowerUps;

    public static bool goToSettings = false;

    private void Awake()
    {
        // Cached in Awake so it is ready before Start calls ActiveButtons.
        container = GetComponent<PowerupContainer>();
    }
    void Start()
    {
        // On the very first game the saved count is reset to 50, replacing any stored value.
        if (BallMovement.firstGameEver)
        {
            count = 50;
            PlayerPrefs.SetInt("Count", count);
        }
        GetCount();
        container.ActiveButtons();
    }

    private void OnEnable()
    {
        BallMovement.PowerUpEnded += SetCount;
    }

    private void OnDisable()
    {
        BallMovement.PowerUpEnded -= SetCount;
    }

    void SetCount()
    {
        // The count stops at zero and never goes negative.
        if (count > 0)
        {
            count -= 1;
            PlayerPrefs.SetInt("Count", count);
            GetCount();
        }
    }

    void GetCount()
    {
        count = PlayerPrefs.GetInt("Count", count);
        powerUpCount = count;
        countText.text = count.ToString();
        // A count of 0 uses the plural; only exactly 1 uses the singular.
        if (count != 1)
        {
            powerUpText.text = "POWER UPS";
        }
        else
        {
            powerUpText.text = "POWER UP";
        }

        // Set to true when exactly one power-up remains; it is not reset anywhere here.
        if (powerUpCount == 1)
        {
            goToSettings = true;
        }
    }

    int FreePowerUpCount()
    {
        // 50 is granted only when all three progress values are below their limits; otherwise 25.
        // PowerupContainer.FreePowerUpButtonText uses the same limits for its label.
        if (Levels.level3ButtonInteractable < 1 && Awards.bronze100Count < 25 && Awards.silverHighScore < 650)
        {
            freePowerUps = 50;
        }
        else
        { freePowerUps = 25; }

        return freePowerUps;
    }

    public void GetFreePowerUps()
    {
        // Unlike GetCount, this leaves the singular/plural label and goToSettings unchanged. It
        // shows the thank-you message instead of refreshing the buttons.
        count += FreePowerUpCount();
        PlayerPrefs.SetInt("Count", count);
        count = PlayerPrefs.GetInt("Count", count);
        powerUpCount = count;
        countText.text = count.ToString();
        container.GetTellFriendsMessage();
    }

    public void OnPurchaseComplete200()
    {
        // GetCount refreshes the static count first, so ActiveButtons sees it above zero and shows
        // the power-up picks.
        count += 200;
        PlayerPrefs.SetInt("Count", count);
        GetCount();
        container.ActiveButtons();
    }

    public void OnPurchaseComplete500()
    {
        count += 500;
        PlayerPrefs.SetInt("Count", count);
        GetCount();
        container.ActiveButtons();
    }

    public void OnPurchaseComplete1000()
    {
        count += 1000;
        PlayerPrefs.SetInt("Count", count);
        GetCount();
        container.ActiveButtons();
    }

    public void OnPurchaseFail()
    {
        // A failed or cancelled purchase hides both button groups and shows the cancellation
        // message with its OK button.
        container.GetIAPMessage();
        okButton.SetActive(true);
    }
}
