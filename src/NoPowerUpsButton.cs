/*
 * Sets the "no power ups" button label from the static Languages.language. Indices 0–5 select
 * English, Spanish, French, Korean, Japanese or Chinese, and any other value gives English.
 * PowerupContainer calls it whenever the purchase buttons are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoPowerUpsButton : MonoBehaviour
{
    [SerializeField] Text noPowerUps;

    public void GetLanguage()
    {
        switch (Languages.language)
        {
            case 0:
                noPowerUps.text = "NO POWER UPS";
                break;
            case 1:
                noPowerUps.text = "SIN POWER UPS";
                break;
            case 2:
                noPowerUps.text = "PAS DE\nPOWER UPS";
                break;
            case 3:
                noPowerUps.text = "아니요 괜찮습니다";
                break;
            case 4:
                noPowerUps.text = "いいえ、結構です";
                break;
            case 5:
                noPowerUps.text = "不，谢谢";
                break;
            default:
                noPowerUps.text = "NO POWER UPS";
                break;
        }
    }

}
