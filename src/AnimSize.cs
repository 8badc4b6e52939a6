using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animation script for the award flare in the middle of the screen.
/// Drives the "animBig" animator parameter from Awards.animBig,
/// and switches the object off half a second after it starts.
/// </summary>
public class AnimSize : MonoBehaviour {
    public static bool animBig = false;
    private Animator anim;




    private void Start() {
        anim = GetComponent<Animator>();
        StartCoroutine("TurnOff");
    }



    IEnumerator TurnOff() {
        // The flare stays up for half a second from its first activation; Start runs only once per
        // object, so re-activating it later does not restart this timer.
        yield return new WaitForSeconds(.5f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the flag into the animator every frame, so a change takes effect on the next frame
    /// without anything calling this object.
    /// </summary>
    private void Update() {
        if (!Awards.animBig) {
            anim.SetBool("animBig", false);
        }
        else {
            anim.SetBool("animBig", true);
        }
    }


}
