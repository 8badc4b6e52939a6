/*
 * Sets up one of three level layouts by moving eight marker transforms and storing the level
 * number, defence speed and attack distance in static fields. It then raises LookAtOrigin and
 * NewBallPosition. Awake loads the level 2 and 3 unlock values that GameTransition reads and
 * advances.
 */
using UnityEngine;

public class Levels : MonoBehaviour
{
    [SerializeField]
    private Transform position1;
    [SerializeField]
    private Transform position2;
    [SerializeField]
    private Transform position3;
    [SerializeField]
    private Transform position4;
    [SerializeField]
    private Transform position5;
    [SerializeField]
    private Transform position6;
    [SerializeField]
    private Transform position7;
    [SerializeField]
    private Transform position8;

    public static int level;
    public static float defenseSpeed;
    public static float defenseAttackDistance;
    /// <summary>
    /// Values above 0 make the matching level button interactable; 1 marks a fresh unlock that
    /// GameTransition handles once and raises to 2.
    /// </summary>
    public static int level2ButtonInteractable;
    public static int level3ButtonInteractable;

    public delegate void BallPosition();
    public static event BallPosition NewBallPosition;
    public delegate void LookAgain();
    public static event LookAgain LookAtOrigin;

    void Awake ()
    {
        level2ButtonInteractable = PlayerPrefs.GetInt("Level 2 Button Interactable", level2ButtonInteractable);
        level3ButtonInteractable = PlayerPrefs.GetInt("Level 3 Button Interactable", level3ButtonInteractable);
    }

	private void Level1()
    {
        // Level 1 places the markers in mirror pairs about x = 0, at x = ±0.95 and ±2.30.
        position1.position = new Vector2(.95f, .3f);
        position2.position = new Vector2(2.30f, -1.05f);
        position3.position = new Vector2(2.30f, -2.95f);
        position4.position = new Vector2(.95f, -4.3f);
        position5.position = new Vector2(-.95f, -4.3f);
        position6.position = new Vector2(-2.30f, -2.95f);
        position8.position = new Vector2(-2.30f, -1.05f);
        position7.position = new Vector2(-.95f, .3f);
    }

    public void StartLevel1()
    {
        Level1();
        level = 1;
        defenseAttackDistance = 6f;
        defenseSpeed = .5f;
        // Both events are invoked without a null check, so each needs a subscriber when a
        // StartLevel method runs; the static values are set first, so handlers can read the new
        // level.
        LookAtOrigin();
        NewBallPosition();
    }

    void Level2()
    {
        position1.position = new Vector2(1.2f, .15f);
        position2.position = new Vector2(2.3f, -2f);
        position3.position = new Vector2(1.2f, -4.15f);
        // Levels 2 and 3 move markers 4 and 8 out to x = ±6.
        position4.position = new Vector2(6f, -3f);
        position5.position = new Vector2(-1.2f, -4.15f);
        position6.position = new Vector2(-2.3f, -2f);
        position7.position = new Vector2(-1.2f, .15f);
        position8.position = new Vector2(-6f, -3f);
    }

    public void StartLevel2()
    {
        Level2();
        level = 2;
        defenseAttackDistance = 7f;
        defenseSpeed = .6f;
        LookAtOrigin();
        NewBallPosition();
    }

    void Level3()
    {
        position1.position = new Vector2(1.5f, .05f);
        position2.position = new Vector2(2.3f, -2.5f);
        position3.position = new Vector2(.01f, -4.3f);
        position4.position = new Vector2(6f, -3f);
        position5.position = new Vector2(0f, -6f);
        position6.position = new Vector2(-2.3f, -2.5f);
        position7.position = new Vector2(-1.5f, .05f);
        position8.position = new Vector2(-6f, -3f);
    }

    public void StartLevel3()
    {
        Level3();
        level = 3;
        // Each level adds 1 to attack distance and 0.1 to speed: 6/0.5, 7/0.6, 8/0.7.
        defenseAttackDistance = 8f;
        defenseSpeed = .7f;
        LookAtOrigin();
        NewBallPosition();
    }
}
