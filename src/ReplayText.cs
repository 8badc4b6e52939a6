/*
 * Shows the replay label in the player's chosen language, setting it once at Start and again
 * whenever Languages.SetLanguage fires while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayText : MonoBehaviour
{
    public Text replay;
    int language;

    void Start()
    {
        SetText();
    }

    void OnEnable()
    {
        Languages.SetLanguage += SetText;
    }

    void OnDisable()
    {
        Languages.SetLanguage -= SetText;
    }

    //Set the replay text
    public void SetText()
    {
        // The stored "Language" index is read, falling back to the last value read (0 the first
        // time); any index outside 0 to 6 reaches default and shows the same text as 0.
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                replay.text = "REPLAY";
                break;

            case 1:
                replay.text = "REJUGAR";
                break;

            case 2:
                replay.text = "REDOO";
                break;

            case 3:
                replay.text = "NO IDEA";
                break;

            case 4:
                replay.text = "NOT A CLUE";
                break;

            case 5:
                replay.text = "REJUGAR";
                break;

            case 6:
                replay.text = "REJUGAR";
                break;

            default:
                replay.text = "REPLAY";
                break;
        }
    }
}
