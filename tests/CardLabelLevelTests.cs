/*
 * Plays the card-matching, label-placing and four single-puzzle levels. Each test opens a scene
 * through Play with one command string and checks the joined output with AssertWon or AssertLost.
 * The static helpers build that string: Cards adds two objects for each card type, TapAll taps
 * them pair by pair, and Spots adds the four country targets. Tests that call Run after Open keep
 * using the player that Open created, so later commands act on the same scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CardLabelLevelTests : Play
{
    /// <summary>Two cards of each type, tagged "Card Type N", with the level's card script.</summary>
    static string Cards(int level, int types) => string.Join("; ", Enumerable.Range(1, types).Select(t =>
        $"add CardTouchControllerScene{level} \"Card {t}a\" \"Card Type {t}\"; add CardTouchControllerScene{level} \"Card {t}b\" \"Card Type {t}\""));

    /// <summary>
    /// Both cards of one type are tapped before the next type starts. For types 2 the text is tap
    /// "Card 1a"; tap "Card 1b"; tap "Card 2a"; tap "Card 2b".
    /// </summary>
    static string TapAll(int types) => string.Join("; ", Enumerable.Range(1, types).Select(t => $"tap \"Card {t}a\"; tap \"Card {t}b\""));

    static string Spots(int level) => string.Join("; ", new[] { "France", "Spain", "Italy", "Chile" }.Select(c => $"add DetectTextControllerScene{level} {c}"));

    [Theory]
    [InlineData(11, 2, 30, 12)]
    [InlineData(12, 3, 30, 32)]
    [InlineData(13, 4, 30, 49)]
    [InlineData(14, 8, 40, 62)]
    [InlineData(15, 10, 60, 78)]
    public void TappingBothCardsOfEveryTypeWins(int level, int types, int seconds, int next)
    {
        // Most of the clock is left after the taps, so three stars are expected. Card {types}b,
        // the last card tapped, must be hidden, which shows the final pair was accepted.
        string output = Open("GameControllerScene" + level, 20, $"set stopwatchValue {seconds}; {Cards(level, types)}; {TapAll(types)}; wait 3; press NextScene");
        Assert.Contains("LevelReached 19", output);
        Assert.Contains($"Card {types}b hidden", output);
        AssertWon(output, 3, next);
    }

    [Theory]
    [InlineData(14, 8, 40, 21, 2)]
    [InlineData(15, 10, 60, 21, 2)]
    [InlineData(15, 10, 60, 51, 1)]
    public void TheLongLevelsHaveTheirOwnBands(int level, int types, int seconds, int waited, int stars)
    {
        // Waiting before the taps drains the stopwatch. With 60 seconds, tapping after 21 seconds
        // is expected to give two stars and after 51 seconds only one. Level 14, on 40 seconds,
        // gives two stars after 21.
        AssertWon(Open("GameControllerScene" + level, 20, $"set stopwatchValue {seconds}; {Cards(level, types)}; wait {waited}; {TapAll(types)}; wait 3; press NextScene"), stars, level == 14 ? 62 : 78);
    }

    [Theory]
    [InlineData(11, 2, 10)]
    [InlineData(12, 3, 30)]
    [InlineData(13, 4, 47)]
    [InlineData(14, 8, 60)]
    [InlineData(15, 10, 76)]
    public void TwoHalfTappedTypesLoseAndLaterTapsAreIgnored(int level, int types, int reload)
    {
        // Card 1a and Card {types}a belong to different types, so two types are half open at once,
        // and that must lose. The tap on Card 1b that follows must then leave it unhidden. For
        // level 11 the taps are 1a, 2a, 1b.
        string output = Open("GameControllerScene" + level, 20, $"set stopwatchValue 30; {Cards(level, types)}; tap \"Card 1a\"; tap \"Card {types}a\"; tap \"Card 1b\"; wait 3");
        AssertLost(output);
        Assert.DoesNotContain("Card 1b hidden", output);
        Assert.EndsWith("scene loaded " + reload, Run("press ReloadScene"));
    }

    [Theory]
    [InlineData(21, 28)]
    [InlineData(22, 39)]
    [InlineData(23, 45)]
    public void EachLabelOnItsOwnSpotWinsAndStaysPut(int level, int next)
    {
        // Three of the four labels in place must not yet give any star, checked after a one-second
        // wait.
        string output = Open("GameControllerScene" + level, 30, $"set stopwatchValue 30; {Spots(level)}; drop France on France; drop Spain on Spain; drop Italy on Italy; wait 1");
        Assert.DoesNotContain("Canvas holds", output);
        output += Run("drop Chile on Chile; wait 3");
        // After the win, every object named Chile must have lost its DragController, so the placed
        // label can no longer be dragged.
        Assert.All(Engine.Objects.Where(o => o.name == "Chile"), o => Assert.Null(o.GetComponent<DragController>()));
        output += Run("press NextScene");
        Assert.Contains("LevelReached 29", output);
        AssertWon(output, 3, next);
    }

    [Theory]
    [InlineData(21, 26)]
    [InlineData(22, 37)]
    [InlineData(23, 43)]
    public void AWrongLabelLosesAndLocksAllFour(int level, int reload)
    {
        // Builds four labels named countryTexts[0] to countryTexts[3], each with a DragController,
        // so the test can check that one wrong drop locks all of them.
        string labels = string.Join("; ", Enumerable.Range(0, 4).Select(i => $"add DragController \"countryTexts[{i}]\""));
        string output = Open("GameControllerScene" + level, 30, $"set stopwatchValue 30; {labels}; {Spots(level)}; drop \"countryTexts[2]\" on France; wait 3");
        AssertLost(output);
        Assert.All(Enumerable.Range(0, 4), i => Assert.Null(player.Object($"countryTexts[{i}]").GetComponent<DragController>()));
        Assert.EndsWith("scene loaded " + reload, Run("press ReloadScene"));
    }

    [Theory]
    [InlineData("GameControllerScene30", "add SendMyNameController Tom; add SendMyNameController Richard; tap Richard", 35)]
    [InlineData("GameControllerScene31", "add MakeMeLaughController Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid", 41)]
    [InlineData("GameControllerScene32", "add DragController sun; add DetectSunController Sky; drop Moon on Sky; drop Sun on Sky", 69)]
    [InlineData("GameControllerScene33", "tilt LandscapeLeft; tilt LandscapeRight", 30)]
    public void NameLaughSunAndTiltLevelsWin(string level, string moves, int next)
    {
        string output = Open(level, 31, "set stopwatchValue 30; " + moves + "; wait 3");
        if (level.EndsWith("32"))
        {
            Assert.Null(player.Object("sun").GetComponent<DragController>());
        }
        output += Run("press NextScene");
        Assert.Contains("LevelReached 31", output);
        // Each level leaves its own sign in the output. The name level falls to the last branch,
        // which only needs the tapped name Richard to appear.
        Assert.Contains(level.EndsWith("31") ? "kidHappy shown" : level.EndsWith("32") ? "night shown" : level.EndsWith("33") ? "items State 1" : "Richard", output);
        AssertWon(output, 3, next);
    }

    [Fact]
    public void NineLaughsAreNotEnough()
    {
        Assert.DoesNotContain("Canvas holds", Open("GameControllerScene31", 31, "set stopwatchValue 30; add MakeMeLaughController Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; tap Kid; wait 3"));
    }

    [Fact]
    public void AnyOtherNameLoses()
    {
        // A lower-case richard must lose, so the name check is expected to be case-sensitive.
        AssertLost(Open("GameControllerScene30", 31, "set stopwatchValue 30; add SendMyNameController richard; tap richard; wait 3"));
        Assert.EndsWith("scene loaded 32", Run("press ReloadScene"));
    }

    [Theory]
    [InlineData("GameControllerScene32", "add DragController sun")]
    [InlineData("GameControllerScene33", "tilt Portrait")]
    public void TimeRunningOutLoses(string level, string moves)
    {
        AssertLost(Open(level, 1, "set stopwatchValue 2; " + moves + "; wait 3"));
        // If player.Object yields null, ?. passes null to Assert.Null. The lock check therefore
        // only matters for the sun row, which added a sun.
        Assert.Null(player.Object("sun")?.GetComponent<DragController>());
    }
}
