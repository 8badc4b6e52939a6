/*
 * Runs a four-page help panel. The back and forward buttons move the shared static nav counter,
 * NavNumber maps it to a page method, and each page method writes localized title and body text
 * and switches buttons, the power-up sprite, the trophies and the OK button on or off. Page 1 has
 * to be shown before the others, because only Nav1 loads the language from PlayerPrefs and the
 * later pages reuse that cached value. Any nav value outside 1 to 4 sends the panel back to the
 * start value of 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FaqText : MonoBehaviour {

	[SerializeField] private Text title;
	[SerializeField] private Text body;
	[SerializeField] private GameObject bodyObject;
	/// <summary>
	/// Language index read by the text switches: cases 0 to 5 have their own text, and any other
	/// value falls to a default that matches case 0.
	/// </summary>
	private int language;
	/// <summary>
	/// Static, so every FaqText instance and any outside code share one page index; it is never
	/// clamped, so stepping back from 0 gives -1, which NavNumber then turns back into 0.
	/// </summary>
	public static int nav;
	[SerializeField] private Button navBackwards;
	[SerializeField] private Button navForwards;
	[SerializeField] private Button nav1;
	[SerializeField] private Button nav2;
	[SerializeField] private Button nav3;
	[SerializeField] private Button nav4;
	[SerializeField] private GameObject okButton;
	[SerializeField] private GameObject trophy1;
	[SerializeField] private GameObject trophy2;
	[SerializeField] private GameObject trophy3;
	[SerializeField] private GameObject trophy4;
	[SerializeField] private GameObject trophy5;
	[SerializeField] private GameObject trophy6;
	[SerializeField] private GameObject trophy7;
	[SerializeField] private GameObject trophy8;
	[SerializeField] private GameObject powerUpSprite;

	public void NavBackwards(){
		//backwards navigation
		nav--;
		NavNumber();
	}

	public void NavForwards(){
		//forward navigation
		nav++;
		NavNumber();
	}

	/// <summary>
	/// Shows only the page for the current value of nav and keeps no record of the previous page,
	/// so each page method switches off what the page next to it turned on.
	/// </summary>
	void NavNumber() {
		//Navigate through nav panels
		switch (nav) {
		case 0:
			LanguageButtons ();
			break;
		case 1:
			Nav1 ();
			break;
		case 2:
			Nav2 ();
			break;
		case 3:
			Nav3 ();
			break;
		case 4:
			Nav4 ();
			break;
		default:
			// Reached for values such as -1 or 5: nav is reset to 0 and no text or object changes.
			LanguageButtons ();
			break;
		}
	}

	/// <summary>
	/// Only resets the counter; no text or object changes, so the page shown last stays on screen.
	/// </summary>
	void LanguageButtons() {
		//start page
		nav = 0;
	}

	public void Nav1() {
		//Objective panel
		language = PlayerPrefs.GetInt ("Language", language);
		Nav1Text ();
		// nav2 to nav4 light up one by one as pages 2 to 4 are reached and go dark again when
		// stepping back; nav1 is never changed here.
		nav2.interactable = false;
		nav3.interactable = false;
		nav4.interactable = false;
		navForwards.interactable = true;
	}

	void Nav2() {
		//Pass nav
		Nav2Text ();
		// Hides the sprite again when stepping back from page 3.
		powerUpSprite.SetActive (false);
		nav2.interactable = true;
		nav3.interactable = false;
	}

	void Nav3() {
		//Power up nav
		Nav3Text ();
		powerUpSprite.SetActive (true);
		// Hides the trophies at once, so stepping back from page 4 clears them.
		DeactivateTrophies ();
		nav3.interactable = true;
		nav4.interactable = false;
		// Turns forward back on after page 4 turned it off, and hides the OK button that page 4
		// shows.
		navForwards.interactable = true;
		okButton.SetActive (false);
	}

	void Nav4() {
		//Trophies nav
		Nav4Text ();
		powerUpSprite.SetActive (false);
		ActivateTrophies ();
		nav4.interactable = true;
		// Page 4 is the last page, so forward is turned off and OK is offered instead.
		navForwards.interactable = false;
		okButton.SetActive (true);
	}

	void Nav1Text() {
		//nav 1 text
		switch (language) {
		case 0:
			title.text = "OBJECTIVE";
			body.text = "PASS AS MANY TIMES AS YOU CAN BEFORE THE 2 DEFENDERS BLOW UP THE BALL\n\n" + "YOU RECEIVE BONUS POINTS WHEN YOU PASS BETWEEN THE\n2 DEFENDERS!";
			break;
		case 1:
			title.text = "OBJETIVO";
			body.text = "PASA TANTAS VECES COMO PUEDAS ANTES DE QUE LOS\n2 DEFENSORES DESTRUYAN LA PELOTA\n\n" + "¡PASE ENTRE LOS\n2 DEFENSORES PARA OBTENER PUNTOS EXTRA!";
			break;
		case 2:
			title.text = "OBJECTIF";
			body.text = "PASSE AUTANT DE FOIS QUE TU PEUX AVANT QUE LES\n2 DÉFENSEURS NE DÉTRUISENT LE BALLON\n\n" + "PASSEZ ENTRE LES\n2 DÉFENSEURS POUR DES POINTS SUPPLÉMENTAIRES!";
			break;
		case 3:
			title.text = "목표";
			body.text = "두 수비수가 공을 날려 버리기 전에 가능한 많은 시간을 패스하십시오\n\n" + "추가 포인트를 얻기 위해 두 수비수 사이를지나갑니다!";
			break;
		case 4:
			title.text = "目的";
			body.text = "2人のディフェンダーがボー\nルを吹き飛ばす前にできる\nだけ多くの時間を渡します\n\n" + "追加ポイントのために\n2人のディフェンダーの間を\n通過する!";
			break;
		case 5:
			title.text = "目標";
			body.text = "在兩名防守隊員吹球之前\n盡可能多地傳球\n\n" + "來自“簡明英漢詞典”兩名\n防守球員之間傳球加分!";
			break;
		default:
			title.text = "OBJECTIVE";
			body.text = "PASS AS MANY TIMES AS YOU CAN BEFORE THE 2 DEFENDERS BLOW UP THE BALL\n\n" + "YOU RECEIVE BONUS POINTS WHEN YOU PASS BETWEEN THE\n2 DEFENDERS!";
			break;
		}
	}

	void Nav2Text(){
		//nav 2 text
		switch (language) {
		case 0:
			title.text = "PASS";
			body.text = "TAP ON THE PLAYER THAT YOU WANT TO RECEIVE THE PASS\n\n" + "LIKE TEXTING,\nUSING 2 THUMBS IS FASTER THAN USING\n1 FINGER!";
			break;
		case 1:
			title.text = "PASAR";
			body.text = "TOQUE EL JUGADOR QUE DESEA RECIBIR EL PASE\n\n" + "¡AL IGUAL QUE LOS MENSAJES DE TEXTO, USAR 2 PULGARES ES MÁS RÁPIDO QUE USAR 1 DEDO!";
			break;
		case 2:
			title.text = "PASSER";
			body.text = "TAPEZ SUR LE JOUEUR QUE VOUS VOULEZ RECEVOIR LA PASSE\n\n" + "COMME LE TEXTO, L'UTILISATION DE\n2 POUCES EST PLUS RAPIDE QUE L'UTILISATION D'UN SEUL DOIGT!";
			break;
		case 3:
			title.text = "그 공을 패스 해";
			body.text = "패스를 받으려는 플레이어를 누릅니다\n\n" + "문자 메시지처럼 2 손가락을 사용하는 것이 1 손가락을 사용하는 것보다 빠릅니다!";
			break;
		case 4:
			title.text = "ボールを渡します";
			body.text = "パスを受け取るプレーヤー\nをタップします\n\n" + "テキストのように、\n2本の指を使うのは1本の\n指を使うよりも速いです！";
			break;
		case 5:
			title.text = "传球";
			body.text = "点击您想要接收\n通行证的玩家\n\n" + "与发短信一样，\n使用2个拇指比使用\n1个手指快";
			break;
		default:
			title.text = "PASS";
			body.text = "TAP ON THE PLAYER THAT YOU WANT TO RECEIVE THE PASS\n\n" + "LIKE TEXTING,\nUSING 2 THUMBS IS FASTER THAN USING\n1 FINGER!";
			break;
		}
	}

	void Nav3Text(){
		//nav 3 text
		switch (language) {
		case 0:
			title.text = "POWER UP";
			// The leading line breaks push the body down on this page, where the power-up sprite
			// is shown.
			body.text = "\n\n" + "PASS OVER THE PULSATING BALL FOR A POWER UP\n\nPOWER UPS MAKE THE BALL MOVE FASTER!";
			break;
		case 1:
			title.text = "POWER UP";
			body.text = "\n\n" + "PASA LA BOLA PULSANTE PARA UN POWER UP\n\n" + "¡LOS POWER UPS HACEN QUE LA PELOTA SE MUEVA MÁS RÁPIDO!\n";
			break;
		case 2:
			title.text = "POWER UP";
			body.text = "\n\n" + "PASSEZ SUR LA BALLE PULSANTE POUR UNE POWER UP\n\n" + "LES POWER-UPS RENDENT LA BALLE PLUS RAPIDE!\n";
			break;
		case 3:
			title.text = "전원 켜기";
			body.text = "\n\n" + "파워 업을 위해 맥동 공을 지나쳐라\n\n파워 업으로 볼이 더 빨리 움직입니다!";
			break;
		case 4:
			title.text = "パワーアップ";
			// Uses three leading breaks, one more than the other languages on this page.
			body.text = "\n\n\n" + "パワーアップのために脈動\nするボールを渡す\n\nパワーアップは、ボール\nをより速く動かす！";
			break;
		case 5:
			title.text = "充电";
			body.text = "\n\n" + "通过脉动球通电\n\n他们让球移动得更快!";
			break;
		default:
			title.text = "POWER UP";
			body.text = "\n\n" + "PASS OVER THE PULSATING BALL FOR A POWER UP\n\nPOWER UPS MAKE THE BALL MOVE FASTER!";
			break;
		}
	}

	void Nav4Text(){
		//nav 4 text
		switch (language) {
		case 0:
			title.text = "TROPHIES";
			// The leading breaks push the body down on this page, where the eight trophies are
			// shown.
			body.text = "\n\n" + "EACH LEVEL HAS\n8 TROPHIES\n\nCOLLECT ALL 8 TROPHIES TO UNLOCK THE NEXT LEVEL!";
			break;
		case 1:
			title.text = "TROFEOS";
			body.text = "\n\n" + "CADA NIVEL TIENE\n8 TROFEOS\n\n" + "¡COLECCIONA LOS\n8 TROFEOS PARA DESBLOQUEAR EL SIGUIENTE NIVEL!";
			break;
		case 2:
			title.text = "TROPHÉES";
			body.text = "\n\n" + "CHAQUE NIVEAU A\n8 TROPHÉES\n\nRASSEMBLEZ LES\n8 TROPHÉES POUR DÉBLOQUER LE NIVEAU SUIVANT!";
			break;
		case 3:
			title.text = "트로피";
			body.text = "\n\n" + "각 레벨에는 8 개의 트로피가 있습니다\n\n다음 레벨을 풀기 위해 8 가지 트로피를 모두 모으십시오!";
			break;
		case 4:
			title.text = "トロフィー";
			body.text = "\n\n" + "各レベルには8つのトロ\nフィーがあります\n\n" + "次のレベルのロック\nを解除するために\n8トロフィーをすべて\n集めてください！";
			break;
		case 5:
			title.text = "奖杯";
			body.text = "\n\n" + "每个级别都有8个奖杯\n\n" + "收集所有8个奖杯\n来解锁下一个级别！";
			break;
		default:
			title.text = "TROPHIES";
			body.text = "\n\n" + "EACH LEVEL HAS\n8 TROPHIES\n\nCOLLECT ALL 8 TROPHIES TO UNLOCK THE NEXT LEVEL!";
			break;
		}
	}

	void ActivateTrophies() {
		//turn on trophy objects
		trophy1.SetActive (true);
		trophy2.SetActive (true);
		trophy3.SetActive (true);
		trophy4.SetActive (true);
		trophy5.SetActive (true);
		trophy6.SetActive (true);
		trophy7.SetActive (true);
		trophy8.SetActive (true);
	}

	void DeactivateTrophies() {
		//turn off trophy objects
		trophy1.SetActive (false);
		trophy2.SetActive (false);
		trophy3.SetActive (false);
		trophy4.SetActive (false);
		trophy5.SetActive (false);
		trophy6.SetActive (false);
		trophy7.SetActive (false);
		trophy8.SetActive (false);
	}

	public void DeactivateTrophiesDelay() {
		//slight delay of trophy off script
		StartCoroutine(DeactivatingTrophies ());
	}

	IEnumerator DeactivatingTrophies() {
		yield return new WaitForSeconds (0.8f);
		DeactivateTrophies ();
	}

}
