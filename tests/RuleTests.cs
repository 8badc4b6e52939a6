// The rules the jobs rest on: the scoreboard's layouts, award thresholds and unlocks, the power-up
// count running out, and the forced visit to the settings at the 20th press.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test launches the game through Play with chosen saved prefs, drives it with typed commands
/// and passes, then checks the scene and the prefs file; the using declaration disposes Play at the
/// end, which fails the test if a script threw.
/// </summary>
public class RuleTests
{
    /// <summary>Scores until the goal; at every point scored the board showed the score.</summary>
    static void ScoreTo(Play play, int goal, int step)
    {
        // PassUntil counts scoring events, not points, so the goal is divided by the step; for
        // example, goal 1000 with step 5 means 200 events.
        play.PassUntil(goal / step);
        // Event i must have shown (i + 1) * step spelled digit by digit with spaces, in the same
        // form Score returns; for example, index 19 with step 5 gives "1 0 0".
        Assert.Equal(play.Boards.Select((_, i) => string.Join(" ", ((i + 1) * step).ToString().ToCharArray())), play.Boards);
    }

    [Fact]
    public void HundredthPassOfLevel1GivesTheEighthAwardAndUnlocksLevel2()
    {
        // Seven awards are already saved, so the hundredth point is expected to raise the count to
        // 8.
        using var play = new Play("Round Number=1", "Award Level 1=7");
        play.StartLevel("level1Button");
        Assert.False(play.Scene.Get<UnityEngine.UI.Button>("level2").interactable);
        ScoreTo(play, 100, 1);
        Assert.True(play.Scene.Get<UnityEngine.UI.Button>("level2").interactable && play.Active("level2YellowHighlight"));
        Assert.Equal(1, play.Pref("Level 2 Button Interactable"));
        Assert.Equal(8, play.Pref("Award Level 1"));
        // The wait lets the award screen finish before its sprite and buttons are checked.
        play.Do("wait 6");
        Assert.Equal("bronzeY", play.Sprite("Y1000"));
        Assert.True(play.Active("everyplayButtonText"));
        Assert.Equal(new Vector2(-.56f, -3.4f), play.At("everyplayButton"));
        play.Do("click playButton", "wait 1");
        // The unlock wrote 1, and this press of play is expected to turn it into 2.
        Assert.Equal(2, play.Pref("Level 2 Button Interactable"));
        Assert.True(play.Scene.Get<Animator>("settingsButton").GetBool("InSettings"));
        Assert.False(play.Active("newBallTopLeft") || play.Active("newBallTopRight") || play.Active("newBallBottomLeft") || play.Active("newBallBottomRight"));
    }

    [Fact]
    public void PastAllAwardsLevel1RoundsGoOnCountingPast100WithoutAnotherCeremony()
    {
        // Nine awards and level 2 already at 2 put level 1 past every award, so scoring must leave
        // both prefs unchanged.
        using var play = new Play("Round Number=1", "Award Level 1=9", "Level 2 Button Interactable=2");
        play.StartLevel("level1Button");
        ScoreTo(play, 100, 1);
        Assert.Equal(9, play.Pref("Award Level 1"));
        // Boards is never cleared after launch, so a goal of 120 means 20 more events, and the
        // check covers all 120 boards again.
        ScoreTo(play, 120, 1);
        Assert.Equal(2, play.Pref("Level 2 Button Interactable"));
    }

    [Fact]
    public void Level2CountsInFivesToFourDigitsAndPastAllAwardsKeepsAHighScore()
    {
        using var play = new Play("Round Number=1", "Level 2 Button Interactable=2", "Award Level 2=9", "Silver High Score=600", "Count=50");
        play.StartLevel("level2");
        ScoreTo(play, 1000, 5);
        // Passing goes on until the ball is lost, or for at most 60 tries, so the final score ends
        // above 1000 and above the saved 600.
        for (int i = 0; i < 60 && !play.Active("explosion"); i++)
        {
            play.Do("wait 1");
            if (!play.Active("explosion")) play.Pass();
        }
        play.Do("wait 6");
        Assert.Equal("silverHighScoreSprite", play.Sprite("highScoreAward"));
        // The final score is the number of events times five; for example, 210 events give "1050".
        Assert.Equal((play.Boards.Count * 5).ToString(), play.Text("highScoreAwardText"));
        Assert.Equal(play.Boards.Count * 5, play.Pref("Silver High Score"));
    }

    [Fact]
    public void Level3CountsInTensAndAwardsAtAHundred()
    {
        using var play = new Play("Round Number=1", "Level 3 Button Interactable=2");
        play.StartLevel("level3");
        ScoreTo(play, 100, 10);
        play.Do("wait 3.5");
        Assert.Equal("goldP", play.Sprite("P100"));
        Assert.Equal("200 =", play.Text("AwardChallengeText"));
        Assert.Equal(100, play.Pref("Gold High Score"));
    }

    [Fact]
    public void PowerUpsRunOutAtZeroAndPlayOpensTheStoreWhoseNoPowerUpsButtonLeadsToTheNextRound()
    {
        // With one power-up saved, the count text uses the singular; at zero it turns plural.
        using var play = new Play("Round Number=1", "Count=1");
        play.Do("wait 1");
        Assert.Equal("1 POWER UP", play.Text("countText") + " " + play.Text("powerUpText"));
        play.StartLevel("level1Button");
        for (int i = 0; i < 60 && !play.Active("powerUpSprite"); i++) play.Pass();
        for (int i = 0; i < 60 && play.Active("powerUpSprite"); i++) play.Pass(play.At("powerUpSprite"));
        // Printed clears the record on each call, so each check sees only the output since the
        // last wait; 600 waits of 0.02 cover up to 12 seconds.
        for (int i = 0; i < 600 && !play.Printed().Contains("sound: powerDown"); i++) play.Do("wait 0.02");
        Assert.Equal(0, play.Pref("Count"));
        Assert.Equal("0 POWER UPS", play.Text("countText") + " " + play.Text("powerUpText"));
        // With the count at zero, forty passes must not bring a power-up.
        for (int i = 0; i < 40; i++) play.Pass();
        Assert.False(play.Active("powerUpSprite"));
        play.Do("wait 15");
        var start = play.At("ball");
        play.Do("click playButton", "wait 1.5");
        Assert.True(play.Active("noPowerUpsButton") && play.Scene.Get<Animator>("settingsButton").GetBool("InSettings"));
        Assert.False(play.Scene.Get<SpriteRenderer>("whiteBallChildObject").enabled);
        Assert.Equal(0, play.Pref("Count"));
        // This empties the record so the check below counts only the bounce sounds from the next
        // round.
        play.Printed();
        play.Do("click noPowerUpsButton", "wait 1.5", "click playButton", "wait 3");
        Assert.Equal(start, play.At("ball"));
        Assert.Single(play.Printed().Split('\n'), l => l == "sound: newBallBounce");
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(300, true)]
    public void TheTwentiethPressOpensTheSettingsInsteadOfARoundBeforeRound300(int round, bool roundStarts)
    {
        using var play = new Play("Round Number=" + round, "Count=50");
        play.StartLevel("level1Button");
        // StartLevel was the first press, so this loop covers presses 2 to 19, and each of them
        // must start a round.
        for (int press = 2; press < 20; press++)
        {
            play.Pass();
            play.Do("wait 12", "click playButton", "wait 2.5");
            Assert.True(play.Scene.Get<SpriteRenderer>("whiteBallChildObject").enabled);
        }
        // This is the twentieth press: from round 1 it opens the settings, but from round 300 a
        // round starts.
        play.Pass();
        play.Do("wait 12", "click playButton", "wait 2.5");
        Assert.Equal(roundStarts, play.Scene.Get<SpriteRenderer>("whiteBallChildObject").enabled);
        Assert.Equal(!roundStarts, play.Scene.Get<Animator>("settingsButton").GetBool("InSettings") && play.Active("ballColorContainer"));
    }
}
