/*
 * Plays the drag-and-drop levels. Each row of the main theory gives the winning command string,
 * the piece that must lose its DragController and the scene loaded next. The other tests cover
 * wrong drops, drops in the wrong order, timeouts and the hint button; each listed level answers
 * the hint with its own scene and one ad. Win and loss are judged only from the output lines that
 * AssertWon and AssertLost in Play look for.
 */
using Xunit;

public class DragDropLevelTests : Play
{
    [Theory]
    [InlineData("GameControllerScene2", "add DragController magnet Magnet; add DetectMagnetController Spoon \"Yes Metal\"; drop magnet on Spoon", "magnet", 6)]
    [InlineData("GameControllerScene3", "add DragController spaceshattle Spaceshattle; add DragController alien; add DetectSpaceshattleController Earth; drop spaceshattle on Earth", "alien", 4)]
    [InlineData("GameControllerScene4", "set allScrewsNumber 2; add DragController magnet Magnet; add ScrewMagnetizedController \"Screw 1\"; add ScrewMagnetizedController \"Screw 2\"; drop magnet on \"Screw 1\"; drop magnet on \"Screw 1\"; drop magnet on \"Screw 2\"", "magnet", 20)]
    [InlineData("GameControllerScene17", "add DragController scissors; add DetectBallController Hoop; drop Ball on Hoop; wait 15; drop Basketball on Hoop", "scissors", 24)]
    [InlineData("GameControllerScene24", "add BearLegTouchController Leg; tap Leg", "binoculars", 64)]
    [InlineData("GameControllerScene25", "add DragController champagne; add DetectChampagneController Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass; drop Champagne on Glass", "champagne", 16)]
    [InlineData("GameControllerScene26", "add DragController cloud; add DetectCloudController Sun; drop Cloud on Sun", "cloud", 34)]
    [InlineData("GameControllerScene27", "add DragController eraser; add DetectEraserController Mark; drop Eraser on Mark", "eraser", 10)]
    [InlineData("GameControllerScene28", "add DragController cLetter; add DetectRullerTouchController Ruler; add DetectLetterOutController Out; drop \"C Letter\" on Out; tap Ruler", "cLetter", 66)]
    [InlineData("GameControllerScene29", "add DragController missingPart1; add DetectPuzzlePartController Gap; drop \"Missing Part 1\" on Gap", "missingPart1", 37)]
    public void TheWinningMoveGivesThreeStarsAndLocksThePieces(string level, string moves, string piece, int next)
    {
        // Every row opens with build index 7 and 30 seconds on the clock, then waits 3 seconds
        // before the checks.
        string output = Open(level, 7, "set stopwatchValue 30; " + moves + "; wait 3");
        Assert.Contains("LevelReached 7", output);
        // Level 24's moves only add and tap Leg and create no binoculars object, so that row skips
        // the lock check.
        if (piece != "binoculars")
        {
            Assert.Null(player.Object(piece).GetComponent<DragController>());
        }
        // NextScene runs after the first checks. Its output is appended after a newline so that
        // AssertWon can require the whole text to end with the next scene's load.
        AssertWon(output + "\n" + Run("press NextScene"), 3, next);
    }

    [Fact]
    public void FiveSmileyPartsInTheirOwnSlotsWinAndOneAnywhereElseLoses()
    {
        // There is one detector per face part. Four correct drops followed by a wait must not yet
        // give a star; only the fifth drop, Hair on Hair, wins.
        string output = Open("GameControllerScene16", 17, "set stopwatchValue 30; add DetectSmileyController Eye; add DetectSmileyController Nose; add DetectSmileyController Mouth; add DetectSmileyController Ear; add DetectSmileyController Hair");
        output += Run("drop Eye on Eye; drop Nose on Nose; drop Mouth on Mouth; drop Ear on Ear; wait 1");
        Assert.DoesNotContain("Canvas holds", output);
        output += Run("drop Hair on Hair; wait 3; press NextScene");
        Assert.Contains("LevelReached 16", output);
        AssertWon(output, 3, 18);
        // A fresh open. Nose dropped on Eye loses, and the correct Nose drop that follows must not
        // undo the loss.
        AssertLost(Open("GameControllerScene16", 17, "set stopwatchValue 30; add DetectSmileyController Eye; add DetectSmileyController Nose; drop Nose on Eye; drop Nose on Nose; wait 3"));
        Assert.EndsWith("scene loaded 16", Run("press ReloadScene"));
    }

    [Fact]
    public void TheMagnetOnANonMetalItemSoundsAndLoses()
    {
        // The magnet goes to Wood, tagged No Metal, before Spoon, tagged Yes Metal. The first drop
        // must play Wood's sound and lose, and the Spoon drop after it must not turn the loss into
        // a win.
        string output = Open("GameControllerScene2", 2, "set stopwatchValue 30; add DragController magnet Magnet; add DetectMagnetController Wood \"No Metal\"; add DetectMagnetController Spoon \"Yes Metal\"; drop magnet on Wood; drop magnet on Spoon; wait 3");
        Assert.Contains("Wood sound played", output);
        AssertLost(output);
        Assert.Null(player.Object("magnet").GetComponent<DragController>());
    }

    [Fact]
    public void AWrongPuzzlePartLoses()
    {
        AssertLost(Open("GameControllerScene29", 29, "set stopwatchValue 30; add DetectPuzzlePartController Gap; drop \"Missing Part 2\" on Gap; wait 3"));
    }

    [Fact]
    public void TheRulerDoesNothingBeforeTheLetterIsOut()
    {
        // The ruler is tapped before the letter is out, then B Letter is dropped instead of the C
        // Letter that wins in the theory above. Neither a star nor the wrong sound may follow.
        string output = Open("GameControllerScene28", 28, "set stopwatchValue 30; add DetectRullerTouchController Ruler; add DetectLetterOutController Out; tap Ruler; drop \"B Letter\" on Out; tap Ruler; wait 3");
        Assert.DoesNotContain("Canvas holds", output);
        Assert.DoesNotContain("wrongSound", output);
    }

    [Theory]
    [InlineData("GameControllerScene3", "alien")]
    [InlineData("GameControllerScene24", "binoculars")]
    [InlineData("GameControllerScene25", "champagne")]
    public void TimeRunningOutLosesAndLocksThePiece(string level, string piece)
    {
        // Only the piece is added, so nothing is won before the 2-second stopwatch runs out during
        // the 3-second wait. The piece must then be locked.
        AssertLost(Open(level, 3, "set stopwatchValue 2; add DragController " + piece + "; wait 3"));
        Assert.Null(player.Object(piece).GetComponent<DragController>());
    }

    [Theory]
    [InlineData("GameControllerScene2", 5)]
    [InlineData("GameControllerScene3", 3)]
    [InlineData("GameControllerScene4", 19)]
    [InlineData("GameControllerScene17", 23)]
    [InlineData("GameControllerScene24", 63)]
    [InlineData("GameControllerScene25", 15)]
    [InlineData("GameControllerScene26", 33)]
    [InlineData("GameControllerScene27", 9)]
    [InlineData("GameControllerScene28", 65)]
    [InlineData("GameControllerScene29", 36)]
    [InlineData("GameControllerScene31", 40)]
    [InlineData("GameControllerScene32", 68)]
    [InlineData("GameControllerScene33", 29)]
    [InlineData("GameControllerScene34", 7)]
    [InlineData("GameControllerScene35", 70)]
    [InlineData("GameControllerScene39", 82)]
    [InlineData("GameControllerScene41", 46)]
    [InlineData("GameControllerScene42", 25)]
    [InlineData("GameControllerScene44", 73)]
    [InlineData("GameControllerScene50", 88)]
    public void TheHintShowsAnAdThenItsScene(string level, int hintScene)
    {
        // The hint's output must end with the scene load followed directly by a single ads shown 1
        // line.
        Assert.EndsWith("scene loaded " + hintScene + "\nads shown 1", Open(level, 1, "set stopwatchValue 30; press MakeHint"));
    }
}
