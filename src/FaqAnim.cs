/*
 * Drives an FAQ panel that switches between a language-selection view and a text view, with the
 * current view kept in the shared static FaqText.nav. OpenContainer shows the six language buttons
 * and their highlights and hides the title, body, OK and navigation objects. CloseButtons does the
 * reverse and sets nav to 1. CloseFAQ re-enables level buttons, fires the close animation, resets
 * nav to 0 and deactivates the panel a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FaqAnim : MonoBehaviour {

    Animator anim;

    public Button level2, level3;

    [SerializeField] GameObject english, spanish, french, korean, japanese, arabic;

    [SerializeField] GameObject englishHighlight, spanishHighlight, frenchHighlight, koreanHighlight, japaneseHighlight, arabicHighlight;

    [SerializeField] GameObject title, body, okButton, navBackwards, navForwards, nav1, nav2, nav3, nav4;

    void Start() {
        anim = this.GetComponent<Animator>();
    }

    public void OpenContainer() {
        // The reset runs only while nav is below 1, and any negative value is clamped to 0. When
        // nav is 1 or more, the call does nothing and the text view stays.
        if (FaqText.nav < 1) {
            FaqText.nav = 0;

            english.SetActive(true);
            spanish.SetActive(true);
            french.SetActive(true);
            korean.SetActive(true);
            japanese.SetActive(true);
            arabic.SetActive(true);

            englishHighlight.SetActive(true);
            spanishHighlight.SetActive(true);
            frenchHighlight.SetActive(true);
            koreanHighlight.SetActive(true);
            japaneseHighlight.SetActive(true);
            arabicHighlight.SetActive(true);

            title.SetActive(false);
            body.SetActive(false);
            okButton.SetActive(false);
            navBackwards.SetActive(false);
            navForwards.SetActive(false);
            nav1.SetActive(false);
            nav2.SetActive(false);
            nav3.SetActive(false);
            nav4.SetActive(false);
        }
    }



    public void CloseFAQ() {

        // The coroutine is started by its name as a string, so renaming DisableContainer fails
        // only at runtime.
        StartCoroutine("DisableContainer");
    }

    IEnumerator DisableContainer() {
        // Level buttons are only ever made interactable here, each one only when its Levels
        // counter is positive.
        if (Levels.level2ButtonInteractable > 0) {
            level2.interactable = true;
        }
        if (Levels.level3ButtonInteractable > 0) {
            level3.interactable = true;
        }

        anim.SetTrigger("okButton");
        FaqText.nav = 0;

        // The one-second wait lets the "okButton" animation play before the object is deactivated.
        yield return new WaitForSeconds(1f);

        this.gameObject.SetActive(false);
    }

    public void CloseButtons() {
        // Setting nav to 1 makes later OpenContainer calls do nothing until nav drops back below
        // 1.
        FaqText.nav = 1;

        english.SetActive(false);
        spanish.SetActive(false);
        french.SetActive(false);
        korean.SetActive(false);
        japanese.SetActive(false);
        arabic.SetActive(false);

        englishHighlight.SetActive(false);
        spanishHighlight.SetActive(false);
        frenchHighlight.SetActive(false);
        koreanHighlight.SetActive(false);
        japaneseHighlight.SetActive(false);
        arabicHighlight.SetActive(false);

        title.SetActive(true);
        body.SetActive(true);
        navBackwards.SetActive(true);
        navForwards.SetActive(true);
        nav1.SetActive(true);
        nav2.SetActive(true);
        nav3.SetActive(true);
        nav4.SetActive(true);
    }
}
