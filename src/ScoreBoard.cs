/*
 * Draws the round's score as digit sprites and keeps the running total. Any of three round-start
 * events runs NewRound, which blanks the board and copies Levels.level; that level picks the bonus
 * sprite and how much each BallMovement.AddScore event adds (1, 5 or 10). AddScore updates the
 * total and a set of digit counters, carrying by hand, then writes the counters' sprites into
 * renderers whose place value changes as the number grows from one to four digits. Start must
 * build the sprite arrays before any of these events is handled.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
	/// <summary>
	/// Slot roles by digit count: ones1Hundreds10 alone under 10; tens10Thousands100 and
	/// tens1Thousands10 for 10 to 99; hundreds100, ones1Hundreds10 and hundreds1 for 100 to 999;
	/// thousands1000, tens10Thousands100, tens1Thousands10 and thousands1 from 1000 up.
	/// </summary>
	[SerializeField] private SpriteRenderer ones1Hundreds10, tens10Thousands100, tens1Thousands10, hundreds100,
		hundreds1, thousands1000, thousands1;
	/// <summary>
	/// empty blanks a slot; zero to nine go into numbers so that numbers[d] is digit d, which
	/// requires every counter to stay within 0 to 9 when used as an index.
	/// </summary>
	[SerializeField] private Sprite empty, zero, one, two, three, four, five, six, seven, eight, nine;
	private Sprite[] numbers;
	[SerializeField] private Sprite bonusOne, bonusFive, bonusTen;
	private Sprite[] bonusArray;
	[SerializeField] private SpriteRenderer bonusPoints;

	/// <summary>
	/// score is the real total; the index fields are its ones, tens, hundreds and thousands digits,
	/// kept in step by AddScore instead of being derived from score.
	/// </summary>
	private int level, score, indexOnes, indexTens, indexHundreds, indexThousands;

	void Start()
	{
		//Array to hold all number sprites
		numbers = new Sprite[]{ zero, one, two, three, four, five, six, seven, eight, nine };

		//Array to hold all the Bonus value sprites
		bonusArray = new Sprite[] { bonusOne, bonusFive, bonusTen };
	}

	void OnEnable()
	{
		// All three round-start events lead to the same reset, while each AddScore event adds one
		// scoring step.
		GameTransition.BeginRound += NewRound;
		LoadGameScene.Random += NewRound;
		LoadGameScene.FirstGame += NewRound;
        BallMovement.AddScore += AddScore;
	} 

	void OnDisable()
	{
		GameTransition.BeginRound -= NewRound;
		LoadGameScene.Random -= NewRound;
		LoadGameScene.FirstGame -= NewRound;
        BallMovement.AddScore -= AddScore;
	}

	private void NewRound() 
	{
		ClearSprites();
        // level is copied once per round, so AddScore keeps the same step until the next round
        // start.
        level = Levels.level;
        // level must be 1 to 3 here: bonusArray holds three sprites, and any other value throws
        // IndexOutOfRangeException.
        bonusPoints.sprite = bonusArray[level - 1];
        // Zeroing the total and every counter matches the blank board, so the next AddScore starts
        // in the single-digit branch.
        score = 0;
		indexOnes = 0;
		indexTens = 0;
		indexHundreds = 0;
		indexThousands = 0;
	}

	private void ClearSprites()
	{
		ones1Hundreds10.sprite = empty;
        tens10Thousands100.sprite = empty;
        tens1Thousands10.sprite = empty;
        hundreds100.sprite = empty;
        hundreds1.sprite = empty;
        thousands1000.sprite = empty;
        thousands1.sprite = empty;
    }
	
	private void AddScore()
	{
        // The level sets the step, and the branches test the new total to choose which slot group
        // shows it; any other level only blanks the board.
        switch (level)
        {
            //If Bonus (Level) is 1.
            case 1:
                //Give 1 point
                score += 1;

                //If score is less than 10
                if (score < 10)
                {
                    // Example: from 8 the total becomes 9, indexOnes becomes 9, and numbers[9] is
                    // shown.
                    indexOnes += 1;
                    ones1Hundreds10.sprite = numbers[indexOnes];

                }
                //Else if score is exactly 10
                else if (score == 10)
                {
                    // At 10 the number moves from the single slot to the two-digit pair, so the
                    // old slot is blanked and the counters carry by hand to ones 0, tens 1.
                    ones1Hundreds10.sprite = empty;
                    indexOnes = 0;
                    indexTens += 1;
                    tens10Thousands100.sprite = one;
                    tens1Thousands10.sprite = zero;

                }
                //Else if score is less than 100
                else if (score < 100)
                {
                    indexOnes += 1;

                    // Manual carry: 19 to 20 takes indexOnes 9 to 10, reset to 0, and indexTens 1
                    // to 2, showing 2 and 0.
                    if (indexOnes == 10)
                    {
                        indexOnes = 0;
                        indexTens += 1;
                    }

                    tens10Thousands100.sprite = numbers[indexTens];
                    tens1Thousands10.sprite = numbers[indexOnes];
                }
                //Else if the score is exactly 100
                else if (score == 100)
                {
                    // At 100 the two-digit pair is blanked and 1, 0, 0 go to the three-digit
                    // group; both lower counters restart because 99 has rolled over.
                    tens10Thousands100.sprite = empty;
                    tens1Thousands10.sprite = empty;
                    indexOnes = 0;
                    indexTens = 0;
                    indexHundreds += 1;
                    hundreds100.sprite = one;
                    ones1Hundreds10.sprite = zero;
                    hundreds1.sprite = zero;
                }
                //Else if the score is less than 1000
                else if (score < 1000)
                {
                    indexOnes += 1;

                    if (indexOnes == 10)
                    {
                        indexOnes = 0;
                        indexTens += 1;
                    }

                    if (indexTens == 10)
                    {
                        indexTens = 0;
                        indexHundreds += 1;
                    }

                    hundreds100.sprite = numbers[indexHundreds];
                    ones1Hundreds10.sprite = numbers[indexTens];
                    hundreds1.sprite = numbers[indexOnes];
                }
                break;

            //If Bonus (Level) is 2.
            case 2:

                // From a zero start a step of 5 keeps the total a multiple of 5, so indexOnes only
                // takes 5 and 0, and testing for exactly 10 is enough to carry.
                score += 5;

                //If the score is greater than 100
                if (score > 100 && score < 1000)
                {
                    // Reached for 105 to 995, since the strict bounds send exactly 100 and 1000 to
                    // their own branches. Example: 195 to 200 takes ones 5 to 10, reset to 0, tens
                    // 9 to 10, reset to 0, and hundreds 1 to 2.
                    indexOnes += 5;

                    if (indexOnes == 10)
                    {
                        indexOnes = 0;
                        indexTens += 1;
                    }

                    if (indexTens == 10)
                    {
                        indexTens = 0;
                        indexHundreds += 1;
                    }

                    hundreds100.sprite = numbers[indexHundreds];
                    ones1Hundreds10.sprite = numbers[indexTens];
                    hundreds1.sprite = numbers[indexOnes];
                }

                //Else if the score greater than 10
                else if (score > 10 && score < 100)
                {
                    indexOnes += 5;

                    if (indexOnes == 10)
                    {
                        indexOnes = 0;
                        indexTens += 1;
                    }

                    tens10Thousands100.sprite = numbers[indexTens];
                    tens1Thousands10.sprite = numbers[indexOnes];
                }

                //Else if score is less than 10
                else if (score < 10)
                {
                    indexOnes += 5;
                    ones1Hundreds10.sprite = numbers[indexOnes];
                }
                //Else if score is exactly 10
                else if (score == 10)
                {
                    ones1Hundreds10.sprite = empty;
                    indexOnes = 0;
                    indexTens += 1;
                    tens10Thousands100.sprite = numbers[indexTens];
                    tens1Thousands10.sprite = numbers[indexOnes];

                }
                //Else if the score is exactly 100
                else if (score == 100)
                {
                    tens10Thousands100.sprite = empty;
                    tens1Thousands10.sprite = empty;
                    indexOnes = 0;
                    indexTens = 0;
                    indexHundreds += 1;
                    hundreds100.sprite = one;
                    ones1Hundreds10.sprite = zero;
                    hundreds1.sprite = zero;
                }
                //Else if the score is greater than 1000
                else if (score > 1000 && score < 10000)
                {
                    // Four-digit band: carries run from ones up to thousands, and
                    // tens10Thousands100 and tens1Thousands10 now show hundreds and tens.
                    indexOnes += 5;

                    if (indexOnes == 10)
                    {
                        indexOnes = 0;
                        indexTens += 1;
                    }

                    if (indexTens == 10)
                    {
                        indexTens = 0;
                        indexHundreds += 1;
                    }

                    if (indexHundreds == 10)
                    {
                        indexHundreds = 0;
                        indexThousands += 1;
                    }

                    thousands1000.sprite = numbers[indexThousands];
                    tens10Thousands100.sprite = numbers[indexHundreds];
                    tens1Thousands10.sprite = numbers[indexTens];
                    thousands1.sprite = numbers[indexOnes];
                }
                //Else if the score is exactly 1000
                else if (score == 1000)
                {
                    // At 1000 the three-digit group is blanked, 1, 0, 0, 0 go to the four-digit
                    // group, and all lower counters restart at 0.
                    hundreds100.sprite = empty;
                    ones1Hundreds10.sprite = empty;
                    hundreds1.sprite = empty;
                    indexOnes = 0;
                    indexTens = 0;
                    indexHundreds = 0;
                    indexThousands += 1;
                    thousands1000.sprite = one;
                    tens10Thousands100.sprite = zero;
                    tens1Thousands10.sprite = zero;
                    thousands1.sprite = zero;
                }

                break;

            //If Bonus (Level) is 3.
            case 3:
                // Steps of 10 keep the ones digit at 0, so indexOnes is never advanced and each
                // ones slot is drawn as the zero sprite.
                score += 10;

                //If the score is greater than 100
                if (score > 100 && score < 1000)
                {
                    indexTens += 1;

                    if (indexTens == 10)
                    {
                        indexTens = 0;
                        indexHundreds += 1;
                    }

                    hundreds100.sprite = numbers[indexHundreds];
                    ones1Hundreds10.sprite = numbers[indexTens];
                    hundreds1.sprite = zero;
                }
                //Else if the score greater than 0
                else if (score > 0 && score < 100)
                {
                    // Covers 10 to 90; the first step of 10 lands here rather than in an exact-10
                    // branch, so the single-digit slot stays blank at this level.
                    indexTens += 1;
                    tens10Thousands100.sprite = numbers[indexTens];
                    tens1Thousands10.sprite = zero;
                }
                //Else if the score is greater than 1000
                else if (score > 1000 && score < 10000)
                {
                    indexTens += 1;

                    if (indexTens == 10)
                    {
                        indexTens = 0;
                        indexHundreds += 1;
                    }

                    if (indexHundreds == 10)
                    {
                        indexHundreds = 0;
                        indexThousands += 1;
                    }

                    thousands1000.sprite = numbers[indexThousands];
                    tens10Thousands100.sprite = numbers[indexHundreds];
                    tens1Thousands10.sprite = numbers[indexTens];
                    thousands1.sprite = zero;
               }
               //Else if the score is exactly 100
                else if (score == 100)
                {
                    tens10Thousands100.sprite = empty;
                    tens1Thousands10.sprite = empty;
                    indexOnes = 0;
                    indexTens = 0;
                    indexHundreds += 1;
                    hundreds100.sprite = one;
                    ones1Hundreds10.sprite = zero;
                    hundreds1.sprite = zero;
                }
                //Else if the score is exactly 1000
                else if (score == 1000)
                {
                    hundreds100.sprite = empty;
                    ones1Hundreds10.sprite = empty;
                    hundreds1.sprite = empty;
                    indexOnes = 0;
                    indexTens = 0;
                    indexHundreds = 0;
                    indexThousands += 1;
                    thousands1000.sprite = one;
                    tens10Thousands100.sprite = zero;
                    tens1Thousands10.sprite = zero;
                    thousands1.sprite = zero;
                }
                break;

            default:
                // This includes level 0 before the first NewRound: the total is left unchanged and
                // only the digits are blanked.
                ClearSprites();
                break;
        }
    }
}
