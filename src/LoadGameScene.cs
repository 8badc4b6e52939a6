/*
 * Opens the settings screen 1.5 seconds after start by firing the settings button's click
 * handlers. ChangeButton then tells listeners to lay out the field: on the very first game,
 * FirstGame is raised after half a second; otherwise Random is raised at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadGameScene : MonoBehaviour
{
    [SerializeField] Button settingsButton;

    public delegate void LoadGame();
    public static event LoadGame FirstGame;
    public static event LoadGame Random;

    // Start is called before the first frame update
    private void Start()
    {
        StartCoroutine(GoToSettings());
    }

    IEnumerator GoToSettings()
    {
        yield return new WaitForSeconds(1.5f);
        // Runs the button's onClick listeners as if the player had tapped it.
        settingsButton.onClick.Invoke();
    }

    public void ChangeButton()
    {
        StartCoroutine("ChangeCoroutine");
    }

    IEnumerator ChangeCoroutine()
    {
        if (BallMovement.firstGameEver == true)
        {
            yield return new WaitForSeconds(.5f);
            FirstGame();
        }
        else
        {
            Random();
        }
    }
}
