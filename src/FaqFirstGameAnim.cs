/*
 * Plays the "okButton" animator trigger on CloseFAQ, then deactivates this object one second later
 * so the animation can finish.
 */
using UnityEngine;
using System.Collections;

public class FaqFirstGameAnim : MonoBehaviour {

    Animator anim;

	void Start () {
        anim = this.GetComponent<Animator>();
	}

    public void CloseFAQ() {


        StartCoroutine("DisableContainer");
    }

    IEnumerator DisableContainer() {


        anim.SetTrigger("okButton");

        yield return new WaitForSeconds(1f);

        this.gameObject.SetActive(false);
    }

}
