/*
 * Holds the chosen ball colour index in a static that BallColor uses to pick its sprite. Each
 * picker button runs YellowPicker, which moves the highlight outline onto that button and maps the
 * button's own object to an index from 0 to 8, saved under "Color".
 */
using UnityEngine;
using UnityEngine.UI;

public class BallColorPicker : MonoBehaviour {
    public Image yellowOutline;
    public GameObject greenBall;
    public GameObject orangeBall;
    public GameObject blueBall;
    public GameObject pinkBall;
    public GameObject rainbowBall;
    public GameObject redBall;
    public GameObject blackBall;
    public GameObject silverBall;
    public GameObject goldBall;
    public static int color;

    private void Awake() {
        if (BallMovement.firstGameEver) {
            color = 4;
        }
        else {
            // The fallback is the static's current value, 0 on a fresh load.
            color = PlayerPrefs.GetInt("Color", color);
        }
    }

    public void YellowPicker() {
        Vector2 pos = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
        yellowOutline.gameObject.transform.position = pos;
        ColorNumber();
    }

    private void ColorNumber() {
        // The index order must match the sprite array BallColor reads; an object that matches no
        // field falls back to 0.
        if (gameObject == greenBall)
            color = 0;
        else if (gameObject == orangeBall)
            color = 1;
        else if (gameObject == blueBall)
            color = 2;
        else if (gameObject == pinkBall)
            color = 3;
        else if (gameObject == rainbowBall)
            color = 4;
        else if (gameObject == redBall)
            color = 5;
        else if (gameObject == blackBall)
            color = 6;
        else if (gameObject == silverBall)
            color = 7;
        else if (gameObject == goldBall)
            color = 8;
        else
            color = 0;
        PlayerPrefs.SetInt("Color", color);
        color = PlayerPrefs.GetInt("Color", color);
    }
}
