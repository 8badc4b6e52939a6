/*
 * Fills the level-name and score-rule labels with text for the language saved under the "Language"
 * PlayerPrefs key, once at Start and again whenever Languages.SetLanguage fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasyLevelText : MonoBehaviour 
{
	public Text easy;
	public Text score;

	private int language;

	void Start()
	{
		SetEasyText ();
		SetScoreText ();
	}

	void OnEnable() 
	{
		Languages.SetLanguage += SetEasyText;
		Languages.SetLanguage += SetScoreText;
	}
	
	void OnDisable() 
	{
		Languages.SetLanguage -= SetEasyText;
		Languages.SetLanguage -= SetScoreText;
	}

	public void SetEasyText()
	{
		// The field's previous value is the fallback when the key is missing, so it starts at 0;
		// any index outside 0 to 5 falls to the default, which matches case 0.
		language = PlayerPrefs .GetInt ("Language", language);
		switch (language) 
		{
		case 0:
			easy.text = "LeVeL 1";
			break;
		case 1:
			easy.text = "nivel 1";
			break;
		case 2:
			easy.text = "niveau 1";
			break;
		case 3:
			easy.text = "레벨 1";
			break;
		case 4:
			easy.text = "レベル1";
			break;
		case 5:
			easy.text = "1级";
			break;
		default:
			easy.text = "LeVeL 1";
			break;
		}
	}

	public void SetScoreText()
	{
		language = PlayerPrefs .GetInt ("Language", language);
		switch (language) 
		{
		case 0:
			score.text = "SCORE = PASSES X 1";
			break;
		case 1:
			score.text = "MARCADOR = PASES X 1";
			break;
		case 2:
			score.text = "SCORE = PASSES X 1";
			break;
		case 3:
			score.text = "점수 = 출입증 X 1";
			break;
		case 4:
			score.text = "スコア = パス X 1";
			break;
		case 5:
			score.text = "分数 = 通行证 X 1";
			break;
		default:
			score.text = "SCORE = PASSES X 1";
			break;
		}
	}
}
