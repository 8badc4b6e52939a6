/*
 * Each InSettingsView call flips a flag in a coroutine and sets the Animator's InSettings and
 * InGame bools to opposite values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class settingsAnim : MonoBehaviour
{
    Animator anim; //settings button animation.

    private bool inSettings = false;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    //On settings button click, run SettingsButton()
    public void InSettingsView() {
        StartCoroutine(SettingsButton());
    }

    IEnumerator SettingsButton() {
        // The flag starts false, so the first click enters settings and the next returns to game.
        inSettings = !inSettings;
        if (inSettings) {
            anim.SetBool("InSettings", true);
            anim.SetBool("InGame", false);
        } else {
            anim.SetBool("InSettings", false);
            anim.SetBool("InGame", true);
        }
            yield return null;
    }
}
