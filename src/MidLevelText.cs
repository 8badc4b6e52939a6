/*
 * Fills two labels, a level-2 title and the rule that the score is passes times 5, in the saved
 * language. It runs at Start and again whenever Languages raises SetLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MidLevelText : MonoBehaviour
{
    public Text mid;
    public Text score;
    int language;

    void Start()
    {
        SetmidText();
        SetScoreText();
    }

    private void OnEnable()
    {
        // Both setters are subscribed, so a language change refreshes both labels.
        Languages.SetLanguage += SetmidText;
        Languages.SetLanguage += SetScoreText;
    }

    private void OnDisable()
    {
        Languages.SetLanguage -= SetmidText;
        Languages.SetLanguage -= SetScoreText;
    }

    public void SetmidText()
    {
        // The saved "Language" value is read, with the field's previous value as the fallback; the
        // field starts at 0.
        language = PlayerPrefs.GetInt("Language", language);
        // Indices 0–5 are English, Spanish, French, Korean, Japanese and Chinese. Any other value
        // shows the English text.
        switch (language)
        {
            case 0:
                mid.text = "LeVeL 2";
                break;
            case 1:
                mid.text = "nivel 2";
                break;
            case 2:
                mid.text = "niveau 2";
                break;
            case 3:
                mid.text = "레벨 2";
                break;
            case 4:
                mid.text = "レベル2";
                break;
            case 5:
                mid.text = "2级";
                break;
            default:
                mid.text = "LeVeL 2";
                break;
        }
    }

    public void SetScoreText()
    {
        // Same lookup as SetmidText; each setter reads the preference itself, so either can run
        // alone.
        language = PlayerPrefs.GetInt("Language", language);
        switch (language)
        {
            case 0:
                score.text = "SCORE = PASSES X 5";
                break;
            case 1:
                score.text = "MARCADOR = PASES X 5";
                break;
            case 2:
                score.text = "SCORE = PASSES X 5";
                break;
            case 3:
                score.text = "점수 = 출입증 X 5";
                break;
            case 4:
                score.text = "スコア = パス X 5";
                break;
            case 5:
                score.text = "分数 = 通行证 X 5";
                break;
            default:
                score.text = "SCORE = PASSES X 5";
                break;
        }
    }
}
