/*
 * Plays the puzzle levels from scene 34 to 50. One theory gives each level's winning moves, the
 * scene that follows and a sign that must appear in the output. Another theory gives losing moves
 * or a timeout, with optional signs that must or must not appear. Levels whose winning row has
 * empty moves get their command string built in a switch with AddAndTap. The shared constants hold
 * setups reused across tests, and the remaining tests check that the door balloon comes to rest
 * and which scene each level's retry loads.
 */
using System.Linq;
using Xunit;

public class PuzzleLevelTests : Play
{
    /// <summary>An object carrying the script for each name, then a tap on each in turn.</summary>
    static string AddAndTap(string script, params string[] names) =>
        string.Join("; ", names.Distinct().Select(n => $"add {script} \"{n}\"").Concat(names.Select(n => $"tap \"{n}\"")));

    /// <summary>
    /// Drops the weight on the left detector only. A row then taps the left side to win or the
    /// right side to lose.
    /// </summary>
    const string Scale = "add DetectSideWeightController \"Left Weight Detector\"; add DetectScaleSideTouchController \"Left Touch Detector\"; add DetectScaleSideTouchController \"Right Touch Detector\"; drop Weight on \"Left Weight Detector\"";
    const string Words = "add DetectShapeController I; add DetectShapeController am; add DetectShapeController the; add DetectShapeController best";
    /// <summary>
    /// Sets up the balloon level: a draggable ballon, a gravity balloon, the detector and the door.
    /// It then taps Ballon Yellow, which ThePullOfTheDoorParksTheBalloon shows sends the balloon
    /// below y -1.9 within a second.
    /// </summary>
    const string Door = "add DragController ballon; add AddGravityController \"Ballon Yellow\"; add DetectBallonController Detector; add DetermineBallonStandController Door; tap \"Ballon Yellow\"";

    /// <summary>
    /// The level 44 winning row alternates door and detector drops and ends on the door. The losing
    /// row below ends its run of detector drops with a single door drop and then times out.
    /// </summary>
    [Theory]
    [InlineData("GameControllerScene34", Scale + "; tap \"Left Touch Detector\"", 8, "Scale State 1")]
    [InlineData("GameControllerScene35", "add DetectCarAndTntController Road; add TntTriggerController Trigger; tap Trigger; drop TNT on Road; tap Trigger", 71, "made rockCrush(Clone)")]
    [InlineData("GameControllerScene36", "", 22, "destroyed Six")]
    [InlineData("GameControllerScene37", "", 43, "destroyed Nine")]
    [InlineData("GameControllerScene38", "", 55, "destroyed Ballon Red")]
    [InlineData("GameControllerScene39", "add DragController line; add DetectRightSideController Right; drop \"Upper Text\" on Right; drop \"Upper Text\" on Right; drop Line on Right; drop \"Ballon Red\" on Right; drop Ruler on Right; drop Basketball on Right", 83, "made Basketball")]
    [InlineData("GameControllerScene40", "add NumberTouchController Five; add NumberTouchController Six; tap Six", 13, "made Six")]
    [InlineData("GameControllerScene41", "add ShapeTouchController \"Shape Option 3\"; tap \"Shape Option 3\"", 47, "correctShape State 1")]
    [InlineData("GameControllerScene42", "add FaucetTouchController Faucet; add DetectWaterController Sink; tap Faucet; drop Water on Sink", 26, "water speed 0")]
    [InlineData("GameControllerScene43", "add DetectTextTouchController Red; tap Red", 57, "made Red")]
    [InlineData("GameControllerScene44", Door + "; drop \"Ballon Yellow\" on Door; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Door; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Door", 74, "made Door")]
    [InlineData("GameControllerScene45", Words + "; drop I on I; drop am on am; drop the on the; drop best on best", 51, "made best")]
    [InlineData("GameControllerScene46", "", 67, "ballonGroup State 3")]
    [InlineData("GameControllerScene47", "", 75, "questionText text Tap the biggest balloon")]
    [InlineData("GameControllerScene48", "", 52, "innerQuestionText6 shown")]
    [InlineData("GameControllerScene49", "", 80, "map shown")]
    [InlineData("GameControllerScene50", "", 89, "mistakesCorrectText shown")]
    public void TheWinningMovesGiveThreeStarsAndLeadOn(string level, string moves, int next, string sign)
    {
        // Rows with empty moves are filled in here; any other level keeps the moves from its row.
        // The level 38 entry adds Ballon Green once more before AddAndTap adds one object per
        // name, so two objects carry that name, and its taps touch Green twice.
        moves = level switch
        {
            "GameControllerScene36" => AddAndTap("CircleNumberTouchControllerScene36", "One", "Two", "Three", "Four", "Five", "Six"),
            "GameControllerScene37" => AddAndTap("CircleNumberTouchControllerScene37", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine"),
            "GameControllerScene38" => "add DetectBallonTouchController \"Ballon Green\"; " + AddAndTap("DetectBallonTouchController", "Ballon Green", "Ballon Orange", "Ballon Yellow", "Ballon Green", "Ballon Red"),
            "GameControllerScene46" => AddAndTap("BallonNumberTouchController", "Bigger 1", "Bigger 2", "Bigger 3", "Bigger 4"),
            "GameControllerScene47" => AddAndTap("DetectBallonNumberController", "Correct 1", "Correct 2", "Correct 3", "Correct 4"),
            "GameControllerScene48" => AddAndTap("DetectBallonColorController", "Correct 1", "Correct 2", "Correct 3", "Correct 4", "Correct 5", "Correct 6"),
            "GameControllerScene49" => AddAndTap("ArrowTouchController", "Up Arrow", "Up Arrow", "Right Arrow", "Up Arrow", "Right Arrow", "Right Arrow", "Up Arrow"),
            "GameControllerScene50" => AddAndTap("MistakeTouchController", "Incorrect Numbers", "Incorrect Fint Text", "Incorrect Mitstakes Text"),
            _ => moves,
        };
        // Every row uses build index 9 and presses NextScene after a 3-second wait, so the win's
        // output and the next load come back in one string.
        string output = Open(level, 9, "set stopwatchValue 30; " + moves + "; wait 3; press NextScene");
        // Levels 36, 37, 38, 43 and 45 must save 8 and the others save 9, although all of them
        // open with build index 9.
        Assert.Contains("LevelReached " + (level == "GameControllerScene36" || level == "GameControllerScene37" || level == "GameControllerScene38" || level == "GameControllerScene43" || level == "GameControllerScene45" ? 8 : 9), output);
        Assert.Contains(sign, output);
        AssertWon(output, 3, next);
    }

    /// <summary>
    /// Rows ending in wait 30 lose by timeout rather than by a wrong move. Five Line drops on
    /// Right, six detector drops followed by the door, or tapping Incorrect Numbers twice must each
    /// fall short of a win.
    /// </summary>
    [Theory]
    [InlineData("GameControllerScene34", Scale + "; tap \"Right Touch Detector\"; tap \"Left Touch Detector\"")]
    [InlineData("GameControllerScene35", "add DetectCarAndTntController Road; add TntTriggerController Trigger; drop Car on Road; drop TNT on Road; tap Trigger", "Car State 1")]
    [InlineData("GameControllerScene36", "add CircleNumberTouchControllerScene36 One; add CircleNumberTouchControllerScene36 Two; tap Two; tap One", "destroyed Two", "destroyed One")]
    [InlineData("GameControllerScene37", "add CircleNumberTouchControllerScene37 One; add CircleNumberTouchControllerScene37 Three; tap One; tap Three")]
    [InlineData("GameControllerScene38", "add DetectBallonTouchController \"Ballon Green\"; add DetectBallonTouchController \"Ballon Orange\"; tap \"Ballon Orange\"; tap \"Ballon Green\"")]
    [InlineData("GameControllerScene38", "add DetectBallonTouchController \"Ballon Green\"; add DetectBallonTouchController \"Ballon Red\"; tap \"Ballon Green\"; tap \"Ballon Red\"")]
    [InlineData("GameControllerScene38", "add DetectBallonTouchController \"Ballon Green\"; add DetectBallonTouchController \"Ballon Orange\"; add DetectBallonTouchController \"Ballon Green\"; add DetectBallonTouchController \"Ballon Orange\"; add DetectBallonTouchController \"Ballon Yellow\"; tap \"Ballon Green\"; tap \"Ballon Orange\"; tap \"Ballon Yellow\"; tap \"Ballon Green\"; tap \"Ballon Orange\"")]
    [InlineData("GameControllerScene40", "add NumberTouchController Five; tap Five")]
    [InlineData("GameControllerScene41", "add ShapeTouchController \"Shape Option 1\"; add ShapeTouchController \"Shape Option 3\"; tap \"Shape Option 1\"; tap \"Shape Option 3\"")]
    [InlineData("GameControllerScene42", "add FaucetTouchController Faucet; add DetectWaterController Sink; drop Water on Sink; tap Faucet")]
    [InlineData("GameControllerScene43", "add DetectTextTouchController Blue; tap Blue")]
    [InlineData("GameControllerScene45", Words + "; drop I on I; drop am on the; drop the on am; drop best on best")]
    [InlineData("GameControllerScene46", "add BallonNumberTouchController \"Bigger 1\"; add BallonNumberTouchController Smaller; tap \"Bigger 1\"; tap Smaller")]
    [InlineData("GameControllerScene46", "add BallonNumberTouchController \"Bigger 1\"; add BallonNumberTouchController \"Bigger 2\"; tap \"Bigger 2\"")]
    [InlineData("GameControllerScene47", "add DetectBallonNumberController \"Correct 1\"; add DetectBallonNumberController Wrong; tap \"Correct 1\"; tap Wrong", "tryAgain shown")]
    [InlineData("GameControllerScene47", "add DetectBallonNumberController \"Correct 2\"; tap \"Correct 2\"")]
    [InlineData("GameControllerScene48", "add DetectBallonColorController Wrong; tap Wrong")]
    [InlineData("GameControllerScene48", "add DetectBallonColorController \"Correct 1\"; add DetectBallonColorController \"Correct 3\"; tap \"Correct 1\"; tap \"Correct 3\"")]
    [InlineData("GameControllerScene49", "add ArrowTouchController \"Up Arrow\"; add ArrowTouchController \"Right Arrow\"; tap \"Right Arrow\"; tap \"Up Arrow\"")]
    [InlineData("GameControllerScene39", "add DetectRightSideController Right; drop Line on Right; drop Line on Right; drop Line on Right; drop Line on Right; drop Line on Right; wait 30")]
    [InlineData("GameControllerScene44", Door + "; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Detector; drop \"Ballon Yellow\" on Door; wait 30")]
    [InlineData("GameControllerScene50", "add MistakeTouchController \"Incorrect Numbers\"; tap \"Incorrect Numbers\"; tap \"Incorrect Numbers\"; wait 30")]
    public void TheLosingMoveOrATimeoutLoses(string level, string moves, string sign = "", string never = "never")
    {
        // The defaults keep the extra checks idle: every string contains "", and the output is not
        // expected to hold the word never. The level 36 row uses both checks, expecting Two
        // destroyed and One not after Two is tapped first. The level 47 row expects tryAgain
        // shown.
        string output = Open(level, 9, "set stopwatchValue 30; " + moves + "; wait 3");
        AssertLost(output);
        Assert.Contains(sign, output);
        Assert.DoesNotContain(never, output);
    }

    [Fact]
    public void ThePullOfTheDoorParksTheBalloon()
    {
        // This test opens with build index 44. After the tap and one second, the gravity balloon
        // must already sit below y -1.9.
        Open("GameControllerScene44", 44, "set stopwatchValue 30; " + Door + "; wait 1");
        Assert.True(player.Object("Ballon Yellow").transform.position.y < -1.9f);
        // Seven detector drops are followed by the door. The ballon piece must then be locked, and
        // Ballon Yellow must stop moving: its y after one more second must equal the value read
        // just before.
        Run(string.Join("; ", Enumerable.Repeat("drop \"Ballon Yellow\" on Detector", 7)) + "; drop \"Ballon Yellow\" on Door");
        Assert.Null(player.Object("ballon").GetComponent<DragController>());
        float parked = player.Object("Ballon Yellow").transform.position.y;
        Run("wait 1");
        Assert.Equal(parked, player.Object("Ballon Yellow").transform.position.y);
    }

    [Theory]
    [InlineData("GameControllerScene36", 20)]
    [InlineData("GameControllerScene37", 41)]
    [InlineData("GameControllerScene38", 53)]
    [InlineData("GameControllerScene40", 10)]
    [InlineData("GameControllerScene43", 55)]
    [InlineData("GameControllerScene45", 49)]
    public void RetryLoadsItsFixedScene(string level, int reload)
    {
        // Every row uses build index 1, yet the scene loaded comes from the level. For example,
        // scene 36 reloads 20 and scene 40 reloads 10.
        Assert.EndsWith("scene loaded " + reload, Open(level, 1, "set stopwatchValue 30; press ReloadScene"));
    }
}
