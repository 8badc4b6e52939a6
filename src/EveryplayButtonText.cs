/*
 * Sets the replay button label from the index in Languages.language, showing case 0's text for any
 * index outside 0 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayButtonText : MonoBehaviour 
{
    [SerializeField]
    private Text everplayText;

    private void GetLanguage()
    {
        // Reads the static Languages.language directly rather than PlayerPrefs.
        switch (Languages.language)
        {
            case 0:
                everplayText.text = "REPLAY";
                break;
            case 1:
                everplayText.text = "VOLVER A PONER";
                break;
            case 2:
                everplayText.text = "REJOUER";
                break;
            case 3:
                everplayText.text = "다시 하다";
                break;
            case 4:
                everplayText.text = "リプレイ";
                break;
            case 5:
                everplayText.text = "重播";
                break;
            default:
                everplayText.text = "REPLAY";
                break;
        }
    }
}
