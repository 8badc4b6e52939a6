using UnityEngine;

public class BallColor : MonoBehaviour {
    public Sprite whiteBall;
    public Sprite purpleBall;
    public Sprite blueBall;
    public Sprite pinkBall;
    public Sprite rainbowBall;
    public Sprite fireBall;
    public Sprite blackBall;
    public Sprite silverBall;
    public Sprite goldBall;

    private Sprite[] sprites;

    private void Start() {
        RenderBallColor();
    }

    /// <summary>
    /// this gets called from the color option buttons,
    /// so players need not return to the main menu to see that the chosen identity
    /// was indeed chosen in the middle-of-the-screen ball.
    /// </summary>
    public void RenderBallColor() {
        // The index order must match the numbers given in BallColorPicker.ColorNumber: 0 to 8.
        // Only the index links the two, not the sprite names.
        sprites = new Sprite[] { whiteBall,
        purpleBall,
        blueBall,
        pinkBall,
        rainbowBall,
        fireBall,
        blackBall,
        silverBall,
        goldBall
        };
        // Reads the picker's static color. On scene start the picker's Awake runs before this
        // Start, so the saved choice is already loaded.
        GetComponent<SpriteRenderer>().sprite = sprites[BallColorPicker.color];
    }
}
