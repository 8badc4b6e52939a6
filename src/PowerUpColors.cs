/*
 * When BallMovement raises DelayPowerUp, moves this power-up to one of six spots chosen at random
 * and gives it the sprite for the ball colour currently chosen in BallColorPicker.
 */
using UnityEngine;

public class PowerUpColors : MonoBehaviour
{
    Sprite color;
    [SerializeField] Sprite green;
    [SerializeField] Sprite red;
    [SerializeField] Sprite orange;
    [SerializeField] Sprite blue;
    [SerializeField] Sprite pink;
    [SerializeField] Sprite rainbow;
    [SerializeField] Sprite silver;
    [SerializeField] Sprite gold;
    [SerializeField] Sprite black;

    public Transform mTR;
    public Transform mTL;
    public Transform mBR;
    public Transform mBL;
    public Transform mL;
    public Transform mR;
    Transform newPosition;
    Transform[] position;


    private void OnEnable()
    {
        BallMovement.DelayPowerUp += PowerUpSprite;
    }

    private void OnDisable()
    {
        BallMovement.DelayPowerUp -= PowerUpSprite;
    }

    void PowerUpSprite()
    {
        // The array is rebuilt from the current public field values on each call.
        position = new Transform[]
        { mTR, mTL, mBR, mBL, mL, mR };
        // The integer overload excludes the maximum, so the result is 0–5 and any of the six spots
        // can be picked.
        newPosition = position[Random.Range(0, position.Length)];

        transform.position = newPosition.position;

        // The colour index order differs from the field order: 0 green, 1 orange, 2 blue, 3 pink,
        // 4 rainbow, 5 red, 6 black, 7 silver, 8 gold. Any other value falls back to silver.
        switch (BallColorPicker.color)
        {
            case 0:
                color = green;
                break;
            case 1:
                color = orange;
                break;
            case 2:
                color = blue;
                break;
            case 3:
                color = pink;
                break;
            case 4:
                color = rainbow;
                break;
            case 5:
                color = red;
                break;
            case 6:
                color = black;
                break;
            case 7:
                color = silver;
                break;
            case 8:
                color = gold;
                break;
            default:
                color = silver;
                break;
        }

        GetComponent<SpriteRenderer>().sprite = color;
    }
}
