/*
 * Fills the level 3 title and the scoring label from the saved language index, once at Start and
 * again whenever Languages raises SetLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardLevelText : MonoBehaviour
{
    public Text hard;
    public Text score;
    private int language;

    private void Start()
    {
        SethardText();
        SetScoreText();
    }

    private void OnEnable()
    {
        // Both handlers are removed in OnDisable. Start runs once, so a language change made while
        // this object is disabled only shows after the next change.
        Languages.SetLanguage += SethardText;
        Languages.SetLanguage += SetScoreText;
    }
    private void OnDisable()
    {
        Languages.SetLanguage -= SethardText;
        Languages.SetLanguage -= SetScoreText;
    }
    public void SethardText ()
    {
        // The field is the fallback for a missing key; any index outside 0 to 5 gets the same text
        // as index 0.
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                hard.text = "LeVeL 3";
                break;

            case 1:
                hard.text = "nivel 3";
                break;

            case 2:
                hard.text = "niveau 3";
                break;

            case 3:
                hard.text = "레벨 3";
                break;

            case 4:
                hard.text = "レベル3";
                break;

            case 5:
                hard.text = "3级";
                break;

            default:
                hard.text = "LeVeL 3";
                break;
        }
    }

    public void SetScoreText()
    {
        // Same lookup as SethardText; indexes 0 and 2 set identical text.
        language = PlayerPrefs.GetInt("Language", language);

        switch (language)
        {
            case 0:
                score.text = "SCORE = PASSES X 10";
                break;

            case 1:
                score.text = "MARCADOR = PASES X 10";
                break;

            case 2:
                score.text = "SCORE = PASSES X 10";
                break;

            case 3:
                score.text = "점수 = 출입증 X 10";
                break;

            case 4:
                score.text = "スコア = パス X 10";
                break;

            case 5:
                score.text = "分数 = 通行证 X 10";
                break;

            default:
                score.text = "SCORE = PASSES X 10";
                break;
        }
    }
}
