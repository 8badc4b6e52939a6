/*
 * Writes the start screen's free power-ups label from the static Languages.language index; unknown
 * indexes get case 0's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreePowerUps : MonoBehaviour {

	[SerializeField] private Text freePowerUps;


	//powerup on start screen
	public void GetLanguage() {
		// Runs only when called, so Languages.language has to be set first.
		switch (Languages.language) {
		case 0:
			freePowerUps.text = "FREE\nPOWER UPS";
			break;
		case 1:
			freePowerUps.text = "POWER UPS\nGRATIS";
			break;
		case 2:
			freePowerUps.text = "POWER UPS\nGRATUITES";
			break;
		case 3:
			freePowerUps.text = "개의 무료 공";
			break;
		case 4:
			freePowerUps.text = "の無料ボール";
			break;
		case 5:
			freePowerUps.text = "个免费球";
			break;
		default:
			freePowerUps.text = "FREE\nPOWER UPS";
			break;
		}
	}
}
