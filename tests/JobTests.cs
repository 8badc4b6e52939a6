// One test for each job of shared/jobs.md, played through the scene of example/ with the user's
// clicks, taps and waits.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Starts with the Round Number preference at 1, the value FirstGameEver finds once its first
    /// round ends, so tests using it skip the first-game messages that FirstGameEver and the
    /// firstGame: true starts go through.
    /// </summary>
    const string LaterGame = "Round Number=1";

    [Fact]
    public void StartTheGame()
    {
        using var play = new Play();
        // The colour picker must still be hidden at 0.45 s and shown by 0.55 s, which pins its
        // appearance to that window.
        play.Do("wait 0.45");
        Assert.False(play.Active("ballColorContainer"));
        play.Do("wait 0.1");
        Assert.True(play.Active("ballColorContainer"));
        // At 1.45 s the highlight sits on the rainbow ball, the choice for a game with no stored
        // colour; InSettings flips between 1.45 s and 1.55 s.
        play.Do("wait 0.9");
        Assert.Equal(play.At("rainbowBall"), play.At("yellowOutline"));
        Assert.False(play.Scene.Get<Animator>("settingsButton").GetBool("InSettings"));
        play.Do("wait 0.1");
        Assert.True(play.Scene.Get<Animator>("settingsButton").GetBool("InSettings"));
        Assert.True(play.Scene.Get<Animator>("mainCamera").GetBool("Button"));
        Assert.Equal(new[] { "LeVeL 1", "SCORE = PASSES X 1", "LeVeL 2", "SCORE = PASSES X 5", "LeVeL 3", "SCORE = PASSES X 10" },
            new[] { "easy", "easyScore", "mid", "midScore", "hard", "hardScore" }.Select(play.Text));
        // A fresh game shows 50 power ups, the same count FirstGameEver still reads after scoring.
        Assert.Equal("50 POWER UPS", play.Text("countText") + " " + play.Text("powerUpText"));
        Assert.True(play.Active("orangeBall"));
        Assert.Contains("sound: themeSong", play.Printed());
        // The bare Printed calls in later tests clear earlier output, so only the three refusals
        // remain, each printed because these buttons are not clickable at 1.55 s.
        play.Do("click playButton", "click level2", "click level3");
        Assert.Equal("playButton can't be clicked now\nlevel2 can't be clicked now\nlevel3 can't be clicked now\n", play.Printed());
    }

    [Fact]
    public void ChooseALevel()
    {
        using var play = new Play(LaterGame, "Level 2 Button Interactable=2");
        play.StartLevel("level2");
        // Level 2 moves position2 to (2.3, -2) and turns it to 180 degrees, checked to one decimal
        // place.
        Assert.Equal(new Vector2(2.3f, -2f), play.At("position2"));
        var spot = play.Scene["position2"].transform;
        Assert.Equal(180, spot.eulerAngles.z, 1);
        var friends = Enumerable.Range(1, 10).Select(i => play.Scene["friend" + i]).ToArray();
        // Exactly two of the ten friends carry a defender tag, and the next check requires that
        // only those two have an enabled collider.
        Assert.Equal(new[] { "DefenderOne", "DefenderTwo" }, friends.Select(f => f.tag).Where(t => t != "Friend").OrderBy(t => t));
        Assert.All(friends, f => Assert.Equal(f.tag != "Friend", f.GetComponent<CircleCollider2D>().enabled));
        // Every non-defender friend must stand within 0.1 of one of position1 to position8.
        Assert.All(friends.Where(f => f.tag == "Friend"), f => Assert.Contains(Enumerable.Range(1, 8), i => Vector2.Distance(f.transform.position, play.At("position" + i)) < 0.1f));
        Assert.True(Vector2.Distance(play.At("ball"), play.At("position1")) < 0.01f);
        Assert.True(Everyplay.IsRecording());
        Assert.Equal("", play.Score());
        // Before any pass, level 2 shows the 100-pass challenge with the green P award sprite.
        Assert.Equal("100 =", play.Text("AwardChallengeText"));
        Assert.Equal("greenP", play.Sprite("P100"));
    }

    [Fact]
    public void FirstGameEver()
    {
        using var play = new Play();
        // The messages run on a clock from the click: the first at 3.1 s, the second at 8.1 s, the
        // two-thumbs prompt at 12.3 s, and the yellow target only after 13.9 s.
        play.Do("wait 2", "click level1Button", "wait 3.1");
        Assert.Equal("YOUR OFFENSE", play.Text("firstGameText"));
        play.Do("wait 5");
        Assert.Equal("2 DEFENDERS", play.Text("firstGameText"));
        play.Do("wait 4.2");
        Assert.Equal("PASS!\n(USE 2 THUMBS)", play.Text("firstGameText"));
        Assert.True(play.Active("firstGameText") && play.Active("faqFirstGame"));
        Assert.False(play.Active("firstGameYellowTarget"));
        play.Do("wait 1.6");
        Assert.True(play.Active("firstGameYellowTarget"));
        Assert.True(Vector2.Distance(play.At("ball"), play.At("position7")) < 0.01f);
        // The first pass to (0.95, 0.3) leaves the score blank, while the same pass 0.5 s later
        // makes it 1, and the power-up count stays at 50.
        play.PassTo(0.95f, 0.3f);
        Assert.Equal("", play.Score());
        play.Do("wait 0.5");
        play.PassTo(0.95f, 0.3f);
        Assert.Equal("1", play.Score());
        Assert.Equal(50, play.Pref("Count"));
        // After 12 s the round is over and Round Number has reached 1, the value LaterGame starts
        // from.
        play.Do("wait 12");
        Assert.Equal(1, play.Pref("Round Number"));

        // On the next launch the first-game panel is gone within 0.1 s and the thumbs hint shows
        // by 3.1 s.
        play.Launch();
        play.Do("wait 0.1");
        Assert.False(play.Active("faqFirstGame"));
        play.Do("wait 3");
        Assert.Equal("USE 2 THUMBS\nTO PASS FAST!", play.Text("thumbsMessage"));
    }

    [Fact]
    public void Pass()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        play.Printed();
        play.PassUntil(12);
        // The twelfth board reads "1 2": digits are spaced, as in the "3 0" of AwardsAndLevels.
        Assert.Equal("1 2", play.Boards[11]);
        Assert.Contains("sound: kick", play.Printed());
        int scored = play.Boards.Count;
        var ball = play.At("ball");
        // Tapping the ball itself and then (0, 3) must neither move the ball nor add a board.
        play.Do(Play.Tap(ball), "tap 0 3", "wait 0.2");
        Assert.Equal(ball, play.At("ball"));
        Assert.Equal(scored, play.Boards.Count);
        // Only starting spots more than 1 away from the ball are used; tapping two of them sends
        // the ball to the first within 0.4 s and adds exactly one board.
        var others = Enumerable.Range(1, 8).Select(i => play.At("position" + i)).Where(p => Vector2.Distance(p, ball) > 1).ToArray();
        play.Do(Play.Tap(others[0]), Play.Tap(others[1]), "wait 0.4");
        Assert.True(Vector2.Distance(others[0], play.At("ball")) < 0.2f);
        Assert.Equal(scored + 1, play.Boards.Count);
    }

    [Fact]
    public void SplitBonus()
    {
        using var play = new Play();
        play.StartLevel("level1Button", firstGame: true);
        // A pass to (0.95, -4.3) raises the bonus sprite and puts the score at 2 after 0.7 s; the
        // next pass hides it and brings the score to 3.
        play.PassTo(0.95f, -4.3f);
        Assert.True(play.Active("bonusPoints"));
        Assert.Equal("bonusOne", play.Sprite("bonusPoints"));
        play.Do("wait 0.7");
        Assert.Equal("2", play.Score());
        play.PassTo(2.3f, -2.95f);
        play.Do("wait 0.2");
        Assert.False(play.Active("bonusPoints"));
        Assert.Equal("3", play.Score());
    }

    [Fact]
    public void LoseTheBall()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        play.Pass();
        play.Pass();
        play.Printed();
        // Polls in 0.02 s steps for up to 600 steps, 12 s in all, until the ball explodes.
        for (int i = 0; i < 600 && !play.Active("explosion"); i++) play.Do("wait 0.02");
        Assert.True(play.Active("explosion"));
        Assert.False(play.Scene.Get<SpriteRenderer>("whiteBallChildObject").enabled);
        Assert.Contains("sound: ballExplosion", play.Printed());
        // 2 s after the explosion the round counter has moved from 1 to 2 and recording has
        // stopped, but the play button waits another 0.3 s.
        play.Do("wait 2");
        Assert.Equal(2, play.Pref("Round Number"));
        Assert.False(Everyplay.IsRecording());
        Assert.False(play.Active("playButton"));
        play.Do("wait 0.3");
        Assert.True(play.Active("playButton") && play.Active("settingsButton"));
        play.Do("wait 6");
        // 6 s later the ball must be within 0.06 of one of positions 1, 2, 3, 6 or 7, and each
        // defender at middleRight or middleLeft.
        var starts = new[] { 1, 2, 3, 6, 7 }.Select(i => play.At("position" + i));
        Assert.Contains(starts, p => Vector2.Distance(p, play.At("ball")) < 0.06f);
        var defenders = new[] { "DefenderOne", "DefenderTwo" }.Select(t => (Vector2)GameObject.FindGameObjectWithTag(t).transform.position);
        Assert.All(defenders, d => Assert.True(Vector2.Distance(d, play.At("middleRight")) < 0.06f || Vector2.Distance(d, play.At("middleLeft")) < 0.06f));
    }

    [Fact]
    public void NextRound()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        play.Pass();
        // The 12 s wait outlasts the ball, as LoseTheBall shows it exploding within that time;
        // after the click both menu buttons hide.
        play.Do("wait 12", "click playButton");
        Assert.False(play.Active("playButton") || play.Active("settingsButton"));
        play.Do("wait 0.6");
        // 0.6 s after the click exactly one of the four corner balls is shown.
        Assert.Single(new[] { "TopLeft", "TopRight", "BottomLeft", "BottomRight" }, c => play.Active("newBall" + c));
        play.Do("wait 1.6");
        Assert.Equal("", play.Score());
        play.Pass();
        Assert.Equal("1", play.Score());
    }

    [Fact]
    public void PowerUps()
    {
        using var play = new Play();
        play.StartLevel("level1Button", firstGame: true);
        // Passes up to 60 times until the power-up sprite appears; tapping the sprite directly
        // must leave the ball where it was.
        for (int i = 0; i < 60 && !play.Active("powerUpSprite"); i++) play.Pass();
        Assert.True(play.Active("powerUpSprite"));
        Assert.Equal("rainbow", play.Sprite("powerUpSprite"));
        var ball = play.At("ball");
        play.Do(Play.Tap(play.At("powerUpSprite")), "wait 0.2");
        Assert.Equal(ball, play.At("ball"));
        play.Printed();
        // Passes onto the sprite until it is taken, which plays the power-up sound, turns the ball
        // red and lights the trail; two passes later the ball is orange.
        for (int i = 0; i < 60 && play.Active("powerUpSprite"); i++) play.Pass(play.At("powerUpSprite"));
        Assert.Contains("sound: powerUp", play.Printed());
        Assert.Equal("redBall", play.Sprite("ball"));
        Assert.True(play.Scene.Get<TrailRenderer>("rainbowTrail").enabled);
        play.Pass();
        play.Pass();
        Assert.Equal("orangeBall", play.Sprite("ball"));
        // Polls up to 12 s for the power-down sound; one power up is spent (50 to 49), and the
        // ball does not explode.
        for (int i = 0; i < 600 && !play.Printed().Contains("sound: powerDown"); i++) play.Do("wait 0.02");
        Assert.Equal(49, play.Pref("Count"));
        Assert.False(play.Active("explosion"));
        Assert.False(play.Scene.Get<TrailRenderer>("rainbowTrail").enabled);
    }

    [Fact]
    public void AwardsAndLevels()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        // At 29 passes level 1's award preference is still below 1; the thirtieth pass shows "3
        // 0".
        play.PassUntil(29);
        Assert.True(play.Pref("Award Level 1") < 1);
        play.Printed();
        play.PassUntil(30);
        Assert.Equal("3 0", play.Score());
        // The bronze award appears 0.35 s after the thirtieth pass, and 3.1 s later it must be at
        // least 0.5 closer to P100 than (0, -2) is.
        play.Do("wait 0.35");
        Assert.True(play.Active("awardsAnim"));
        Assert.Equal("bronzeP", play.Sprite("awardsAnim"));
        play.Do("wait 3.1");
        Assert.True(play.Active("awardsAnim") && Vector2.Distance(play.At("awardsAnim"), play.At("P100")) < Vector2.Distance(new Vector2(0, -2), play.At("P100")) - 0.5f);
        Assert.Contains("sound: celebration", play.Printed());
        Assert.Equal(new[] { "bronzeP", "greenA" }, new[] { "P100", "A200" }.Select(play.Sprite));
        // Earning bronze on level 1 sets the challenge text to "40 =" and the Award Level 1
        // preference to 1.
        Assert.Equal("40 =", play.Text("AwardChallengeText"));
        Assert.Equal(1, play.Pref("Award Level 1"));
    }

    [Fact]
    public void BallColour()
    {
        using var play = new Play(LaterGame, "Count=50");
        // Clicking the orange ball moves the highlight to it, shows purpleBall in the middle and
        // stores Color 1; Launch must keep all of it.
        play.Do("wait 1.5", "click orangeBall");
        Assert.Equal(play.At("orangeBall"), play.At("yellowOutline"));
        Assert.Equal("purpleBall", play.Sprite("middleBall"));
        Assert.Equal(1, play.Pref("Color"));
        play.Launch();
        play.Do("wait 1.5");
        Assert.Equal(play.At("orangeBall"), play.At("yellowOutline"));
        Assert.Equal("purpleBall", play.Sprite("middleBall"));
    }

    [Fact]
    public void PowerUpStore()
    {
        // With Count=0 the store offers the free and both paid buttons.
        using var play = new Play(LaterGame, "Count=0");
        play.Do("wait 1");
        Assert.True(play.Active("freePowerUpButton") && play.Active("iap500Button") && play.Active("iap1000Button"));
        Assert.Equal(new[] { "+50", "FREE\nPOWER UPS", "NO POWER UPS" }, new[] { "freeText", "freePowerUps", "noPowerUps" }.Select(play.Text));
        // A cancelled purchase shows the message and hides the paid button, and the count stays at
        // 0; the free button then adds 50.
        play.Do("click iap500Button");
        Assert.Equal("THE IN-APP PURCHASE WAS CANCELLED", play.Text("message"));
        Assert.True(play.Active("okButton") && !play.Active("iap500Button"));
        Assert.Equal(0, play.Pref("Count"));
        play.Do("click okButton", "click freePowerUpButton");
        Assert.StartsWith("50 FREE POWER UPS!", play.Text("message"));
        Assert.Equal(50, play.Pref("Count"));
        play.Do("click okButton");
        Assert.True(play.Active("orangeBall") && !play.Active("message"));
    }

    [Fact]
    public void Language()
    {
        using var play = new Play();
        // Choosing French stores Language 2 and relabels the level, replay and title texts.
        play.Do("wait 2", "click faqButton", "wait 0.1", "click french");
        Assert.Equal(new[] { "niveau 1", "niveau 2", "REDOO", "OBJECTIF" }, new[] { "easy", "mid", "everyplayButtonText", "title" }.Select(play.Text));
        Assert.Equal(2, play.Pref("Language"));
    }

    [Fact]
    public void HelpPages()
    {
        using var play = new Play();
        play.Do("click faqButton");
        Assert.True(play.Active("english") && !play.Active("title"));
        play.Do("click english");
        Assert.Equal("OBJECTIVE", play.Text("title"));
        // The pages run OBJECTIVE, PASS, POWER UP, TROPHIES; forwards from TROPHIES stays there,
        // and two backs from OBJECTIVE then one forward still shows OBJECTIVE.
        play.Do("click navForwards");
        Assert.Equal("PASS", play.Text("title"));
        play.Do("click navForwards");
        Assert.Equal("POWER UP", play.Text("title"));
        Assert.True(play.Active("faqPowerUpSprite"));
        play.Do("click navForwards");
        Assert.Equal("TROPHIES", play.Text("title"));
        Assert.True(play.Active("trophy8") && play.Active("faqOkButton") && !play.Active("faqPowerUpSprite"));
        play.Do("click navForwards");
        Assert.Equal("TROPHIES", play.Text("title"));
        play.Do("click navBackwards", "click navBackwards", "click navBackwards");
        Assert.Equal("OBJECTIVE", play.Text("title"));
        play.Do("click navBackwards", "click navBackwards", "click navForwards");
        Assert.Equal("OBJECTIVE", play.Text("title"));
        // Opening help a second time skips the language choice and shows the title directly.
        play.Do("click faqButton", "click faqButton");
        Assert.True(play.Active("title") && !play.Active("english"));
        // After the OK on the trophies page, help is still up at 0.85 s with the trophies hidden,
        // and gone by 1.05 s.
        play.Do("click navForwards", "click navForwards", "click navForwards", "click faqOkButton", "wait 0.85");
        Assert.True(play.Active("faq") && !play.Active("trophy1"));
        play.Do("wait 0.2");
        Assert.False(play.Active("faq"));
        play.Do("click faqFirstGameOk", "wait 1.1");
        Assert.False(play.Active("faqFirstGame"));
    }

    [Fact]
    public void SoundOnAndOff()
    {
        using var play = new Play();
        // The audioOnButton click turns sound off and stores Audio Off 1; after Launch a 16 s game
        // prints no sound until audioOffButton is clicked.
        play.Do("wait 1", "click audioOnButton");
        Assert.False(play.Active("kickSource"));
        Assert.Equal(1, play.Pref("Audio Off"));
        play.Launch();
        play.Printed();
        play.Do("wait 2", "click level1Button", "wait 16");
        Assert.DoesNotContain("sound:", play.Printed());
        play.Do("click audioOffButton");
        play.PassTo(0.95f, 0.3f);
        Assert.Contains("sound: kick", play.Printed());
    }

    [Fact]
    public void Replay()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        for (int i = 0; i < 3; i++) play.Pass();
        play.Do("wait 12");
        play.Printed();
        play.Do("click everyplayButton");
        // Exactly one replay line is printed: the length with one decimal, then the three passes
        // as everyplayScore.
        Assert.Matches(@"^replay: \d+\.\d s, everyplayScore=3\n$", play.Printed());
    }

    [Fact]
    public void SettingsView()
    {
        using var play = new Play(LaterGame);
        play.StartLevel("level1Button");
        play.Pass();
        // In settings the ball sprite is hidden and the challenge panel shown, and a defender must
        // not move for 1 s.
        play.Do("wait 12", "click settingsButton", "wait 0.8");
        var settings = play.Scene.Get<Animator>("settingsButton");
        Assert.True(settings.GetBool("InSettings") && !settings.GetBool("InGame"));
        Assert.False(play.Scene.Get<SpriteRenderer>("whiteBallChildObject").enabled);
        Assert.True(play.Active("awardChallenge"));
        var defender = GameObject.FindGameObjectWithTag("DefenderOne").transform;
        Vector2 before = defender.position;
        play.Do("wait 1");
        Assert.Equal(before, (Vector2)defender.position);
        play.Do("click level1Button");
        Assert.True(settings.GetBool("InGame") && !settings.GetBool("InSettings"));
    }
}
