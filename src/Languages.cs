/*
 * Holds the language index in a static field, loads it from PlayerPrefs in Awake, and on each
 * button method saves the new index and notifies listeners.
 */
using UnityEngine;

public class Languages : MonoBehaviour
{
    public delegate void Language();
    public static event Language SetLanguage;

    public static int language;


    // Use this for initialization
    void Awake()
    {
        language = PlayerPrefs.GetInt("Language", language);
    }

    void NewLanguage(int newLanguage)
    {
        language = newLanguage;
        PlayerPrefs.SetInt("Language", language);
        // Null-conditional, so a change with no subscribers is still saved.
        SetLanguage?.Invoke();
    }

    public void English()
    {
        NewLanguage(0);
    }

    public void Spanish()
    {
        NewLanguage(1);
    }

    public void French()
    {
        NewLanguage(2);
    }

    public void Korean()
    {
        NewLanguage(3);
    }

    public void Japanese()
    {
        NewLanguage(4);
    }

    public void Chinese()
    {
        NewLanguage(5);
    }
}
