/*
 * Drives a 2D ball that players kick between team-mates. Input from PlayerInput.GoTo starts Pass,
 * which moves the ball to the chosen target's parent; ScoreUpdate then adds points and may start
 * an award Ceremony. Trigger contacts with tagged defenders either strip an active power-up or
 * implode the ball, and both implosion and a ceremony end in GameOver, which saves records, picks
 * the next starting target and resets the count. Progress is kept in PlayerPrefs and copied into
 * static fields on Awards and Levels, while static flags coordinate the coroutines. pointsPerPass
 * stays zero until NewPassCount runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class BallMovement : MonoBehaviour {

	public delegate void Ended();
	/// <summary>
	/// Static events are raised without a subscriber check, so each must have a listener before the
	/// code path that raises it runs.
	/// </summary>
	public static event Ended RoundOver;

	public delegate void PowerUp();
	public static event PowerUp PowerUpEnded;

	public delegate void PowerUpDelay();
	public static event PowerUpDelay DelayPowerUp;

	public delegate void Score();
	public static event Score AddScore;
	
	private Rigidbody2D target;
	/// <summary>
	/// The player who received the last completed pass; GameOver uses it to choose where the next
	/// round starts.
	/// </summary>
	public static Rigidbody2D lastPasser;
	/// <summary>
	/// Static flags shared with other scripts; beginRound gates defender contact, and
	/// ballShouldMove tells GameOver whether the round ended by implosion (true) or by ceremony
	/// (false).
	/// </summary>
	public static bool beginRound = true, ballShouldMove = true;

	public Rigidbody2D position1, position2, position3, position6, position7;
	/// <summary>
	/// Built in Start in a fixed order (1, 2, 3, 6, 7); GameOver indexes it with
	/// FriendStartingWithBall.index, so index 4 means position7.
	/// </summary>
	private Rigidbody2D[] positions;	

	public Transform origin;
	private Transform defender1, defender2;
	public GameObject firstGameYellowTarget;
	public GameObject powerUpSprite, bonusPoints, explosion, whiteBallChildObject;
	public Button settingsButton, level2, level3;
	[SerializeField] private GameObject level2YellowHighlight, level3YellowHighlight;

	private float speed;
	/// <summary>
	/// passCount is the round score, raised by pointsPerPass per completed pass or split; the
	/// awardLevel fields are per-level progress counters kept in PlayerPrefs.
	/// </summary>
	private int passCount, bronze100Count, silverHighScore, goldHighScore, awardNumber, awardLevel1, awardLevel2, awardLevel3, pointsPerPass;
	public static int roundNumber;

	public static bool nextRoundIsRunning, roundIsRunning, passIsRunning, roundEnded, firstGameEver, highScoreIsRunning, showReplayButton, ceremonyIsRunning;
	private bool splitIsRunning, trailIsRunning, powerUpIsRunning;

	private int everyplayScore;

	public TrailRenderer greenTrail, orangeTrail, pinkTrail, blueTrail, rainbowTrail, silverTrail, goldTrail, redTrail;
	private int color;

	public Sprite orangeBall, yellowBall, greenBall, violetBall;
	[SerializeField] private Sprite noSprite, whiteBall, greenBallDark, purpleBall, blueBall, pinkBall, redBall, fireBall, blackBall, silverBall, goldBall;
	private Sprite newSprite, randomRainbowBall;
	private int rainbowColor;

	public AudioSource themeSongSource, kickSource, splitSource, powerUpSource, powerDownSource, ballExplosionSource, celebrationSource;
	public AudioClip themeSong, kick, split, powerUp, powerDown, ballExplosion, celebration;

	[SerializeField] private GameObject thumbsMessage;

	private void Awake () 
	{
		// Each saved value is read with the current field (0 on a fresh object) as its default, so
		// a first install yields round 0 and marks firstGameEver.
		roundNumber = PlayerPrefs.GetInt("Round Number", roundNumber);

		if (roundNumber == 0) 
		{
			firstGameEver = true;
		}

		silverHighScore = PlayerPrefs.GetInt("Silver High Score", silverHighScore);
		goldHighScore = PlayerPrefs.GetInt("Gold High Score", goldHighScore);

		// Writing the values straight back keeps the stored keys present and copies them into the
		// static Awards fields other scripts read.
		SetSilverHighScore();
		SetGoldHighScore();
	}
	
	// Use this for initialization
	private void Start () 
	{
		passCount = 0;

		bronze100Count = PlayerPrefs.GetInt("Bronze 100 Count", bronze100Count);

		awardLevel1 = PlayerPrefs.GetInt("Award Level 1", awardLevel1);
		awardLevel2 = PlayerPrefs.GetInt("Award Level 2", awardLevel2);
		awardLevel3 = PlayerPrefs.GetInt("Award Level 3", awardLevel3);

		SetBronze100Count();

		TrailDisabled();
		SetRoundNumber();
		positions = new Rigidbody2D[] { position1, position2, position3, position6, position7 };
		
		if (themeSongSource.isActiveAndEnabled) 
		{
			SoundFx(themeSongSource, themeSong);
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled or re-enabled ball from
	/// holding duplicate PassNow handlers.
	/// </summary>
	void OnEnable () 
	{
		PlayerInput.GoTo += PassNow;
	}
	
	void OnDisable () 
	{
		PlayerInput.GoTo -= PassNow;
	}

	public void SetPassCount() 
	{
		// Raises AddScore only when the round has points; after GameOver resets passCount to 0,
		// NewPassCount's call does nothing.
		if(passCount > 0) 
		{
			AddScore();
		}
	}

	private void SetBronze100Count()
	{
		PlayerPrefs.SetInt("Bronze 100 Count", bronze100Count);
		Awards.bronze100Count = bronze100Count;
	}

	private void SetSilverHighScore()
	{
		PlayerPrefs.SetInt("Silver High Score", silverHighScore);
		Awards.silverHighScore = silverHighScore;
	}

	private void SetGoldHighScore()
	{
		PlayerPrefs.SetInt("Gold High Score", goldHighScore);
		Awards.goldHighScore = goldHighScore;
	}
	
	private void SetRoundNumber() 
	{
		PlayerPrefs.SetInt("Round Number", roundNumber);
	}

	public void PlayEveryplay()
	{
		Everyplay.PlayLastRecording();
	}
	
	/// <summary>
	/// Restores the normal state: base speed 7.5, the noSprite sprite and every trail off.
	/// OnTrigger, NewPassCount and Start all rely on it.
	/// </summary>
	private void TrailDisabled() 
	{
		trailIsRunning = false;

		speed = 7.5f;

		GetComponent<SpriteRenderer>().sprite = noSprite;

		greenTrail.enabled = false;
		redTrail.enabled = false;
		orangeTrail.enabled = false;
		pinkTrail.enabled = false;
		blueTrail.enabled = false;
		rainbowTrail.enabled = false;
		silverTrail.enabled = false;
		goldTrail.enabled = false;
	}

	private IEnumerator DelayPowerUpSprite () 
	{
		// The wait is a random whole number of seconds, since the int overload excludes its
		// maximum: 3 to 8 s, or 2 to 6 s once passCount reaches 50 passes' worth (50, 250 or 500
		// points at levels 1, 2 and 3).
		if(passCount < (50 * pointsPerPass)) 
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(3, 9));
		}
		else 
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(2, 7));
		}

		// The sprite shows and DelayPowerUp fires only while PowerUpCount still has power-ups left
		// when the wait ends.
		if(PowerUpCount.powerUpCount > 0) 
		{
			powerUpSprite.SetActive(true);
			DelayPowerUp();
		}
	}

	private void TrailEnabled() 
	{
		trailIsRunning = true;
		powerUpIsRunning = true;

		// Powered-up passes are faster because Pass uses speed as its per-frame interpolation
		// factor.
		speed = 10.0f;

		// The stored color, else the picker's (rainbow on the first game), selects the sprite and
		// trail. Case 4 matches the rainbow check in Pass, which cycles sprites on each kick.
		color = PlayerPrefs.GetInt("Color", BallColorPicker.color); 
		
		switch (color) 
		{
		case 0:
			GetComponent<SpriteRenderer>().sprite = greenBallDark;
			greenTrail.enabled = true;
			break;
		case 1:
			GetComponent<SpriteRenderer>().sprite = orangeBall;
			orangeTrail.enabled = true;
			break;
		case 2:
			GetComponent<SpriteRenderer>().sprite = blueBall;
			blueTrail.enabled = true;
			break;
		case 3:
			GetComponent<SpriteRenderer>().sprite = pinkBall;
			pinkTrail.enabled = true;
			break;
		case 4:
			GetComponent<SpriteRenderer>().sprite = redBall;
			rainbowTrail.enabled = true;
			break;
		case 5:
			GetComponent<SpriteRenderer>().sprite = fireBall;
			redTrail.enabled = true;
			break;
		case 6:
			GetComponent<SpriteRenderer>().sprite = blackBall;
			redTrail.enabled = true;
			break;
		case 7:
			GetComponent<SpriteRenderer>().sprite = silverBall;
			silverTrail.enabled = true;
			break;
		case 8:
			GetComponent<SpriteRenderer>().sprite = goldBall;
			goldTrail.enabled = true;
			break;
		default:
			GetComponent<SpriteRenderer>().sprite = noSprite;
			redTrail.enabled = true;
			break;
		}
	}

	public void SoundFx(AudioSource efxSource, AudioClip clip)
	{
		efxSource.clip = clip;
		efxSource.Play();
	}

	private void OnTriggerEnter2D(Collider2D other) 
	{
		OnTrigger(other);
	}

	private void OnTriggerExit2D(Collider2D other) 
	{
		OnTrigger(other);
	}

	private void OnTrigger(Collider2D other) 
	{
		// Entry and exit both land here, so one pass through a defender is handled twice. With a
		// power-up, the first call disables the trail and the second finds powerUpIsRunning still
		// true and starts PowerUpHelp. After that 0.2 s grace, a further contact implodes the
		// ball.
		if (other.gameObject.CompareTag("DefenderOne") || other.gameObject.CompareTag("DefenderTwo")) 
		{
			if (beginRound == true && ceremonyIsRunning == false) 
			{
				if (trailIsRunning == true) 
				{
					TrailDisabled();

					if (roundIsRunning == true) 
					{
						// Started by name so that GameOver's StopCoroutine with the same string
						// can reach this instance.
						StartCoroutine ("DelayPowerUpSprite");
					}
					
					PowerUpEnded();

					if (powerDownSource.isActiveAndEnabled) 
					{
						SoundFx(powerDownSource, powerDown);
					}
				}
				else if (powerUpIsRunning == true) 
				{		
					StartCoroutine ("PowerUpHelp");
				}
				else 
				{
					BallImplode ();
					TrailDisabled();
				}
			}
		}
		else if (other.gameObject.CompareTag("PowerUp") && roundIsRunning == true) 
		{			
			TrailEnabled();
			powerUpSprite.SetActive(false);

			powerUpIsRunning = true;

			if (powerUpSource.isActiveAndEnabled) 
			{
				SoundFx(powerUpSource, powerUp);
			}
		}
	}

	/// <summary>
	/// Short window that absorbs the exit trigger from the defender that removed the power-up
	/// before contacts become fatal again.
	/// </summary>
	private IEnumerator PowerUpHelp () 
	{
		yield return new WaitForSeconds (0.2f);

		powerUpIsRunning = false;
	}
	
	private void BallImplode() 
	{
		// Ignored during a ceremony so an award round cannot also end as an implosion.
		if (ceremonyIsRunning == false) 
		{
			beginRound = false;
			roundEnded = true;
			ballShouldMove = true;

			// Halts pending passes, split checks and power-up delays so none of them score or
			// respawn after the round has ended.
			StopAllCoroutines();

			if (ballExplosionSource.isActiveAndEnabled) 
			{
				SoundFx(ballExplosionSource, ballExplosion);
			}

			explosion.SetActive(true);

			whiteBallChildObject.GetComponent<SpriteRenderer>().enabled = false;

			// nextRoundIsRunning is set by GameOver, so this keeps two GameOver runs from
			// overlapping.
			if (nextRoundIsRunning == false) 
			{
				StartCoroutine (GameOver());
			}
		}
	}

	private IEnumerator Ceremony()           
	{
		ceremonyIsRunning = true;

		// Waits for the current pass to finish so the ball is at rest before the round is closed.
		while(passIsRunning == true) 
		{
			yield return null;
		}

		// false tells GameOver the round ended by ceremony, which then keeps the ball with the
		// current target instead of resetting it.
		ballShouldMove = false;

		beginRound = false;
		roundEnded = true;

		StopAllCoroutines();

		if (celebrationSource.isActiveAndEnabled) 
		{
			SoundFx(celebrationSource, celebration);
		}

		if (nextRoundIsRunning == false) 
		{
			StartCoroutine (GameOver());
		}
	}

	/// <summary>
	/// Runs every frame while a pass is in flight and watches whether the two defenders face
	/// roughly opposite ways.
	/// </summary>
	private IEnumerator DefenderRotation() 
	{
		while (passIsRunning == true) 
		{
			// True when either defender's z angle is 130 to 230 degrees below the other's.
			// Example: 10 and 190 gives 10 > -40 and 10 < 60 on the first test; 190 and 10 passes
			// the second test the same way. So the order of the two defenders does not matter.
			if ((defender1.eulerAngles.z > defender2.eulerAngles.z - 230f && defender1.eulerAngles.z < defender2.eulerAngles.z - 130f) || (defender2.eulerAngles.z > defender1.eulerAngles.z - 230f && defender2.eulerAngles.z < defender1.eulerAngles.z - 130f)) 
			{
				// splitIsRunning stops a run of matching frames from starting more than one split
				// reward.
				if (splitIsRunning == false) 
				{
					splitIsRunning = true;
					StartCoroutine (PassBetweenDefenders());
				}
			}
			yield return null;
		}
	}
	
	private IEnumerator PassBetweenDefenders () 
	{
		// The delay lets a round that ends at once clear roundIsRunning through GameOver before
		// any bonus is shown.
		yield return new WaitForSeconds (0.1f);
		
		if (roundIsRunning == true) 
		{
			if (bonusPoints.activeSelf) 
			{
				// Turning the bonus object off first restarts it when it is already showing.
				bonusPoints.SetActive(false);
			}

			bonusPoints.SetActive(true);

			if (splitSource.isActiveAndEnabled) 
			{
				SoundFx(splitSource, split);
			}
			
			yield return new WaitForSeconds (0.1f);
			
			// Clearing the guard after 0.1 s allows another split within the same pass; the final
			// 0.5 s only keeps the bonus visible.
			splitIsRunning = false;
			yield return new WaitForSeconds (0.5f);
			bonusPoints.SetActive(false);

			// A split adds one extra pointsPerPass through ScoreUpdate, on top of the normal pass
			// score.
			if (roundEnded == false) 
			{
				ScoreUpdate();
			}
		}
	}
	
	private void PassNow(Rigidbody2D newTarget) 
	{
		// Stores the target before starting Pass, because Pass reads target when it computes its
		// destination.
		target = newTarget;
		StartCoroutine(Pass());
	}

	private IEnumerator Pass() 
	{		
		passIsRunning = true;
		roundIsRunning = true;
		
		if (themeSongSource.isActiveAndEnabled) 
		{
			// The theme song plays only until the first kick and is not turned back on here.
			themeSongSource.enabled = false;
		}
		
		if (kickSource.isActiveAndEnabled) 
		{
			SoundFx(kickSource, kick);
		}

		if (BallColorPicker.color == 4 && powerUpIsRunning == true) 
		{
			RainbowColors ();
		}
		
		// At most one power-up delay starts per round from here, on the first pass, when none is
		// active.
		if (passCount == 0 && powerUpIsRunning == false && PowerUpCount.powerUpCount > 0) 
		{
			StartCoroutine (DelayPowerUpSprite());
		}

		if (passCount == 0 && thumbsMessage.activeSelf == true) 
		{
			thumbsMessage.SetActive(false);
		}

		StartCoroutine(DefenderRotation());
		
		if (firstGameYellowTarget.activeSelf) 
		{
			firstGameYellowTarget.SetActive(false);
		}

		if(ceremonyIsRunning == false) 
		{
			// The ball heads for the target's parent transform, not the rigidbody itself.
			Vector2 newBallPosition = new Vector2 (target.transform.parent.position.x, target.transform.parent.position.y);
			
			// Each frame covers speed × deltaTime of the remaining gap, e.g. 7.5 × 1/60 = 12.5 %,
			// so it slows on approach and stops within 0.2 units.
			while (Vector2.Distance(transform.position, newBallPosition) > 0.2f) 
			{
				transform.position = Vector2.Lerp(transform.position, newBallPosition, speed * Time.deltaTime);
				yield return null;
			}

			passIsRunning = false;

			// A pass that lands after an implosion or during a ceremony scores nothing and leaves
			// lastPasser unchanged.
			if (roundEnded == false && ceremonyIsRunning == false)
			{
				ScoreUpdate();
				lastPasser = target;
			}
		}
	}

	private void RainbowColors() 
	{
		Sprite[] rainbows =  new Sprite[7];
		rainbows[0] = redBall;
		rainbows[1] = orangeBall;
		rainbows[2] = yellowBall;
		rainbows[3] = greenBall;
		rainbows[4] = blueBall;
		rainbows[5] = purpleBall;
		rainbows[6] = violetBall;
		
		// rainbowColor steps 0 to 6 and wraps to 0, so each kick with the rainbow ball shows the
		// next of seven sprites.
		switch (rainbowColor) 
		{
		case 0:
			GetComponent<SpriteRenderer>().sprite = rainbows[0];
			rainbowColor++;
			break;
		case 1:
			GetComponent<SpriteRenderer>().sprite = rainbows[1];
			rainbowColor++;
			break;
		case 2:
			GetComponent<SpriteRenderer>().sprite = rainbows[2];
			rainbowColor++;
			break;
		case 3:
			GetComponent<SpriteRenderer>().sprite = rainbows[3];
			rainbowColor++;
			break;
		case 4:
			GetComponent<SpriteRenderer>().sprite = rainbows[4];
			rainbowColor++;
			break;
		case 5:
			GetComponent<SpriteRenderer>().sprite = rainbows[5];
			rainbowColor++;
			break;
		case 6:
			GetComponent<SpriteRenderer>().sprite = rainbows[6];
			rainbowColor = 0;
			break;
		}
	}

	private void ScoreUpdate() 
	{
		passCount = passCount + pointsPerPass;

		SetPassCount();

		// Ceremonies fire only when passCount lands on a multiple of 10 (100 at level 3) above a
		// threshold that grows with the award count. Level 1 (1 point per pass): award 0 at 30,
		// award 6 at 90, award 7 at 100, which unlocks level 2. Level 2 (5 per pass): award 0 at
		// 100 up to 400, then 500 unlocks level 3. Level 3 (10 per pass): 100 up to 700, then
		// 1000.
		switch (Levels.level) 
		{
		case 1:
			awardNumber = awardLevel1;

			if (passCount % 10 == 0) 
			{
				if (awardNumber < 7 && passCount > awardNumber * 10 + 29) 
				{
					awardLevel1++;
					PlayerPrefs.SetInt("Award Level 1", awardLevel1);
					awardNumber = awardLevel1;
					StartCoroutine (Ceremony());
				}
				else if (awardNumber == 7 && passCount > 99) 
				{	
					awardLevel1++;
					PlayerPrefs.SetInt("Award Level 1", awardLevel1);
					awardNumber = awardLevel1;
					StartCoroutine (Ceremony());

					showReplayButton = true;

					Levels.level2ButtonInteractable++;
					PlayerPrefs.SetInt("Level 2 Button Interactable", Levels.level2ButtonInteractable);
					level2.interactable = true;
					level2YellowHighlight.SetActive(true);
				}
				else if (awardNumber == 8) 
				{
					awardLevel1++;
					PlayerPrefs.SetInt("Award Level 1", awardLevel1);
					awardNumber = awardLevel1;
				}
			}
			Awards.awardsNumber = awardNumber;
			break;
		case 2:
			awardNumber = awardLevel2;

			if (awardNumber < 9) 
			{
				if (passCount % 10 == 0) 
				{
					if (awardNumber < 7 && passCount > awardNumber * 50 + 99) 
					{
						awardLevel2++;
						PlayerPrefs.SetInt("Award Level 2", awardLevel2);
						awardNumber = awardLevel2;
							
						// Reaching a silver award also records the current score as the silver
						// high score.
						silverHighScore = passCount;
						SetSilverHighScore();
							
						StartCoroutine (Ceremony());
					}
					else if (awardNumber == 7 && passCount > 499) 
					{
						awardLevel2++;
						PlayerPrefs.SetInt("Award Level 2", awardLevel2);
						awardNumber = awardLevel2;
							
						silverHighScore = passCount;
						SetSilverHighScore();
							
						showReplayButton = true;
						StartCoroutine (Ceremony());

						Levels.level3ButtonInteractable++;
						PlayerPrefs.SetInt("Level 3 Button Interactable", Levels.level3ButtonInteractable);
						level3.interactable = true;
						level3YellowHighlight.SetActive(true);
					}
					else if (awardNumber == 8) 
					{
						awardLevel2++;
						PlayerPrefs.SetInt("Award Level 2", awardLevel2);
						awardNumber = awardLevel2;
					}
				}
			}
			Awards.awardsNumber = awardNumber;
			break;
		case 3:
			awardNumber = awardLevel3;

			if (awardNumber < 9) 
			{
				if (passCount % 100 == 0) 
				{
					if (awardNumber < 7 && passCount > awardNumber * 100 + 99) 
					{
						awardLevel3++;
						PlayerPrefs.SetInt("Award Level 3", awardLevel3);
						awardNumber = awardLevel3;
							
						goldHighScore = passCount;
						SetGoldHighScore();
							
						StartCoroutine (Ceremony());
					}
					else if (awardNumber == 7 && passCount > 999) 
					{
						awardLevel3++;
						PlayerPrefs.SetInt("Award Level 3", awardLevel3);
						awardNumber = awardLevel3;
							
						goldHighScore = passCount;
						SetGoldHighScore();
							
						showReplayButton = true;
						StartCoroutine (Ceremony());
					}
					else if (awardNumber == 8) 
					{
						awardLevel3++;
						PlayerPrefs.SetInt("Award Level 3", awardLevel3);
						awardNumber = awardLevel3;
					}
				}
			}
			Awards.awardsNumber = awardNumber;
			break;
		}
	}
	
	private IEnumerator GameOver () 
	{
		// Setting passIsRunning true blocks Ceremony's wait loop and DefenderRotation while the
		// round winds down.
		nextRoundIsRunning = true;
		passIsRunning = true;
		roundIsRunning = false;
		
		RoundOver();
		
		firstGameEver = false;
		everyplayScore = passCount;
		
		powerUpSprite.SetActive(false);
		
		StopCoroutine("DelayPowerUpSprite");
		
		bonusPoints.SetActive(false);
		
		Awards.awardsNumber = awardNumber;
		
		// awardNumber above 7 means level 1's unlock award is already earned, so each later round
		// reaching 100 adds to the bronze count.
		if (awardNumber > 7 && Levels.level == 1 && passCount > 99) 
		{
			bronze100Count++;
			SetBronze100Count();
			
			Awards.bronze100Count = bronze100Count;
		}
		
		// Silver and gold high scores are raised here only after the level's final award (count
		// above 8) and only when beaten.
		if (awardNumber > 8 && Levels.level == 2 && passCount > 499 && passCount > silverHighScore) 
		{
			silverHighScore = passCount;
			SetSilverHighScore();
			
			highScoreIsRunning = true;
			showReplayButton = true;
			
			if (celebrationSource.isActiveAndEnabled) 
			{
				SoundFx(celebrationSource, celebration);
			}
		}
		
		if (awardNumber > 8 && Levels.level == 3 && passCount > 999 && passCount > goldHighScore) 
		{
			goldHighScore = passCount;
			SetGoldHighScore();
			
			highScoreIsRunning = true;
			showReplayButton = true;
			
			if (celebrationSource.isActiveAndEnabled) 
			{
				SoundFx(celebrationSource, celebration);
			}
		}
		
		yield return new WaitForSeconds (0.9f);
		
		passCount = 0;
		roundEnded = false;
		splitIsRunning = false;
		
		Everyplay.SetMetadata("everyplayScore", everyplayScore);
		
		roundNumber++;
		
		SetRoundNumber();

		// After an implosion the ball restarts at positions[FriendStartingWithBall.index]. After a
		// ceremony the current target is kept as lastPasser. Otherwise it returns to lastPasser.
		if (ballShouldMove == true) 
		{
			target = positions[FriendStartingWithBall.index];
		}
		else if (ceremonyIsRunning == true) 
		{
			lastPasser = target;
		}
		else 
		{
			target = lastPasser;
		}

		yield return new WaitForSeconds (0.9f);

		Everyplay.StopRecording();
		
		yield return new WaitForSeconds (2.0f);
		
		// The explosion stays visible for about 3.8 s in total across the three waits before it is
		// hidden.
		explosion.SetActive(false);
	}
	
	public void NewPassCount() 
	{
		// The first game ever starts at position7; later games start at position1.
		if (firstGameEver == true) 
		{
			target = position7;
			lastPasser = position7;
		}
		else 
		{
			target = position1;
			lastPasser = position1;
			
			SetPassCount();
		}
		
		// A level outside 1 to 3 leaves awardNumber and pointsPerPass at their previous values,
		// zero before any level has been set.
		switch (Levels.level) 
		{
		case 1:
			awardNumber = awardLevel1;
			pointsPerPass = 1;
			break;
		case 2:
			awardNumber = awardLevel2;
			pointsPerPass = 5;
			break;
		case 3:
			awardNumber = awardLevel3;
			pointsPerPass = 10;
			break;
		}
		
		StartCoroutine (IdentifyDefenders ());
		
		Awards.awardsNumber = awardNumber;
		
		TrailDisabled();

		powerUpIsRunning = false;
	}
	
	public void IdentifyBallAndDefenders () 
	{
		StartCoroutine (IdentifyDefenders ());
	}
	
	private IEnumerator IdentifyDefenders () 
	{
		// defender1 and defender2 stay unassigned until this wait ends: 1 s normally, 12 s on the
		// first game ever.
		if (firstGameEver == false) 
		{
			yield return new WaitForSeconds (1.0f);
		}
		else 
		{
			yield return new WaitForSeconds (12.0f);
		}
		
		defender1 = LoadFriendPosition.defender1;
		defender2 = LoadFriendPosition.defender2;
	}
}
