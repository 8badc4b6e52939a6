/*
 * Shows a hint to pass with two thumbs, 3 seconds after the scene starts, in the current language.
 * The hint appears on every game except the very first; on the very first game the message object
 * is hidden at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreGameMessage : MonoBehaviour
{
    [SerializeField] Text thumbsMessage;

    // Start is called before the first frame update
    private void Start()
    {
        // Only later games get the hint; the first game ever turns the text object off.
        if (BallMovement.firstGameEver == false)
        {
            StartCoroutine(Use2Thumbs());
        }
        else
        {
            thumbsMessage.gameObject.SetActive(false);
        }
    }

    IEnumerator Use2Thumbs()
    {
        // Until this delay ends, the label keeps whatever text it had in the scene.
        yield return new WaitForSeconds(3);
        // Indices 0–5 pick English, Spanish, French, Korean, Japanese or Chinese text; any other
        // value gets English.
        switch (Languages.language)
        {
            case 0:
                thumbsMessage.text = "USE 2 THUMBS\nTO PASS FAST!";
                break;
            case 1:
                thumbsMessage.text = "¡USA 2 PULGARES\nPARA PASAR RÁPIDO!";
                break;
            case 2:
                thumbsMessage.text = "UTILISEZ 2 POUCES\nPOUR PASSER RAPIDEMENT!";
                break;
            case 3:
                thumbsMessage.text = "두 엄지 손가락을 사용하여 빠르게 패스하십시오!";
                break;
            case 4:
                thumbsMessage.text = "早送りには2本の親指を\n使用してください！";
                break;
            case 5:
                thumbsMessage.text = "用兩個大拇指快速通過！";
                break;
            default:
                thumbsMessage.text = "USE 2 THUMBS\nTO PASS FAST!";
                break;
        }
    }
}
