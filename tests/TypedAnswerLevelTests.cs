/*
 * Tests for typed-answer levels: each case hands Open a level name, a number and a
 * semicolon-separated script of set, wait, type and press commands, then checks the returned text.
 * Every script first sets stopwatchValue, so star counts and timeouts follow from fixed waits. Run
 * sends more commands without naming a level. Open, Run, AssertWon and AssertLost come from Play.
 */
using Xunit;

public class TypedAnswerLevelTests : Play
{
    [Theory]
    [InlineData("GameControllerScene1", "type SomeThing; press SetConfirmed", 86)]
    [InlineData("GameControllerScene5", "wait 25; type 90; press SetConfirmation", 72)]
    [InlineData("GameControllerScene6", "type 13; press SetConfirmation", 14)]
    [InlineData("GameControllerScene7", "type 17; press SetConfirmation", 53)]
    [InlineData("GameControllerScene8", "type 3; type 30", 11)]
    [InlineData("GameControllerScene9", "type vWxYz; press SetConfirmed", 76)]
    [InlineData("GameControllerScene10", "type Jas; press SetConfirmed", 90)]
    [InlineData("GameControllerScene18", "type 35; press SetConfirmed", 59)]
    [InlineData("GameControllerScene19", "type 87; press SetConfirmed", 85)]
    [InlineData("GameControllerScene20", "press IncrementInputValue; press IncrementInputValue; press IncrementInputValue; press IncrementInputValue; press IncrementInputValue; press IncrementInputValue; press DecrementInputValue; press IncrementInputValue; press IncrementInputValue; press SetConfirmed", 60)]
    [InlineData("GameControllerScene51", "press DecrementInputValue; press IncrementInputValue; press IncrementInputValue; press SetConfirmed", 81)]
    public void TheRightAnswerGivesThreeStarsAndLeadsOn(string level, string moves, int next)
    {
        // The second argument, 7, is expected back as "LevelReached 7". In scene 20 the presses
        // net seven increments (six, minus one, plus two) before confirming.
        string output = Open(level, 7, "set stopwatchValue 30; " + moves + "; wait 3; press NextScene");
        Assert.Contains("LevelReached 7", output);
        // With no wait the full 30 seconds count, so three stars are expected. next is the scene
        // number the win should lead to.
        AssertWon(output, 3, next);
    }

    [Theory]
    [InlineData(11, 2)]
    [InlineData(21, 1)]
    public void FewerSecondsLeftGiveFewerStars(int waited, int stars)
    {
        // From 30 seconds, waiting 11 leaves about 19 and two stars; waiting 21 leaves about 9 and
        // one star.
        string output = Open("GameControllerScene1", 1, "set stopwatchValue 30; wait " + waited + "; type something; press SetConfirmed; wait 3; press NextScene");
        AssertWon(output, stars, 86);
    }

    [Theory]
    [InlineData("GameControllerScene8", "type 30", 11)]
    [InlineData("GameControllerScene9", "type vwxyz; press SetConfirmed", 76)]
    public void AnAnswerInTheLastSecondStopsTheClockBeforeItRunsOut(string level, string moves, int next)
    {
        // Half a second remains when the answer is given. The test expects a one-star win and no
        // "tryAgain" text.
        string output = Open(level, 1, "set stopwatchValue 1; wait 0.5; " + moves + "; wait 3; press NextScene");
        AssertWon(output, 1, next);
        Assert.DoesNotContain("tryAgain", output);
    }

    [Theory]
    [InlineData("GameControllerScene1", "type nothing; press SetConfirmed")]
    [InlineData("GameControllerScene5", "type 91; press SetConfirmation")]
    [InlineData("GameControllerScene8", "type 31; wait 31")]
    [InlineData("GameControllerScene19", "type 87; wait 31")]
    [InlineData("GameControllerScene20", "press IncrementInputValue; press SetConfirmed")]
    public void AWrongConfirmedAnswerOrATimeoutLoses(string level, string moves)
    {
        // "wait 31" outlasts the 30-second clock, so those cases lose by timeout rather than by
        // confirming.
        AssertLost(Open(level, 1, "set stopwatchValue 30; " + moves + "; wait 3"));
    }

    [Theory]
    [InlineData("GameControllerScene1", "inputText text Someth")]
    [InlineData("GameControllerScene5", "lastNumberMiddle shown")]
    [InlineData("GameControllerScene8", "lastHintNumberLeft shown")]
    [InlineData("GameControllerScene9", "inputText text VWX")]
    [InlineData("GameControllerScene18", "scene loaded 58")]
    [InlineData("GameControllerScene19", "parking1 State 1")]
    [InlineData("GameControllerScene20", "inputNumber text 7")]
    public void TheHintShowsAnAdAndHelpsOnce(string level, string effect)
    {
        // Each case expects one ad and one level-specific effect from a single hint press.
        string output = Open(level, 1, "set stopwatchValue 30; press MakeHint");
        Assert.Contains("ads shown 1", output);
        Assert.Contains(effect, output);
        // A second hint press must not show another ad.
        Assert.DoesNotContain("ads shown 2", Run("press MakeHint"));
    }

    [Fact]
    public void TheHintedNumberStillNeedsConfirming()
    {
        // After the hint, nothing in the output may read "Canvas holds" until SetConfirmed is
        // pressed.
        Assert.DoesNotContain("Canvas holds", Open("GameControllerScene51", 1, "set stopwatchValue 30; press MakeHint; wait 3"));
        AssertWon(Run("press SetConfirmed; wait 3; press NextScene"), 3, 81);
    }
}
