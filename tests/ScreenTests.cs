/*
 * Covers the screens and props around the levels: the tutorial countdown, the loader, the help,
 * pay-attention and chat screens, go-back, sound, swipes, and single props dropped on detectors.
 * Most prop tests open GameSoundController and then add objects to that one scene with further Run
 * calls, so objects from earlier steps are still present. Timings are checked by splitting waits,
 * so that an event must fall between two of them.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
    [Fact]
    public void TheTutorialCountsDownThenShowsTheNextArrowAndLeadsToScene2()
    {
        // With 3 seconds on the clock, after 2.9 seconds the display must read 1 and no arrow may
        // be shown yet. Another 1.1 seconds brings 0, with the arrow on the very next line.
        string output = Open("GameControllerScene0", 0, "set stopwatchValue 3; wait 2.9");
        Assert.Contains("stopwatchValueText text 1", output);
        Assert.DoesNotContain("nextArrow", output);
        output = Run("wait 1.1; press NextScene");
        Assert.Contains("stopwatchValueText text 0\nnextArrow shown", output);
        Assert.EndsWith("scene loaded 2", output);
    }

    [Fact]
    public void APieceFollowsThePointerUntilALevelLocksIt()
    {
        Open("GameControllerScene45", 45, "set stopwatchValue 30; add DetectShapeController am; drop I on am; add DragController best; drag best 4 5");
        Assert.Equal((4f, 5f), (player.Object("best").transform.position.x, player.Object("best").transform.position.y));
        Run("drag I 4 5");
        Assert.Equal(-1.03f, player.Object("I").transform.position.x);
    }

    [Fact]
    public void TheLoaderResumesTheSavedLevelAfterThreeSeconds()
    {
        // Opening scene 17 first gives the loader a level to resume. The loader must not load it
        // by 2.9 seconds, but must do so at 3.0.
        Open("GameControllerScene17", 17, "set stopwatchValue 30; wait 1");
        Assert.DoesNotContain("scene loaded 17", Run("open GameControllerLoader; wait 2.9"));
        Assert.EndsWith("scene loaded 17", Run("wait 0.1"));
    }

    [Fact]
    public void TheLoaderStartsAtScene1WhenNothingIsSaved()
    {
        // The Play constructor cleared PlayerPrefs, so the loader is expected to start at scene 1.
        Assert.EndsWith("scene loaded 1", Open("GameControllerLoader", 0, "wait 3.1"));
    }

    [Fact]
    public void TheHelpScreenPlaysItsSoundAndShowsAnAdOnTheWayOn()
    {
        string output = Open("HelpController", 3, "set nextSceneIndex 12; press NextScene");
        Assert.Contains("GameController sound played", output);
        Assert.Contains("ads shown 1", output);
        Assert.Contains("scene loaded 12", output);
    }

    [Fact]
    public void AnAdIsShownOnceEvenWhenSeveralScenesListenForIt()
    {
        // The help screen shows the first ad. After the move to scene 17, the hint must give
        // exactly one ad line, with a count of 2, even though both scenes were opened.
        Open("HelpController", 3, "set nextSceneIndex 1; press NextScene; open GameControllerScene17 17; set stopwatchValue 30; wait 0.02");
        Assert.Equal("scene loaded 23\nads shown 2", Run("press MakeHint"));
    }

    [Fact]
    public void PayAttentionCountsDownAndLoadsTheNextSceneOnce()
    {
        string output = Open("PayAttentionSceneController", 5, "set stopwatchValue 2; set nextSceneIndex 6; wait 1");
        Assert.Contains("stopwatchValueText text 1", output);
        Assert.DoesNotContain("scene loaded", output);
        // The last wait of 2 seconds, after the count reaches 0, must add nothing, so the exact
        // output proves the scene loads only once.
        Assert.Equal("stopwatchValueText text 0\nscene loaded 6", Run("wait 1; wait 2"));
    }

    [Fact]
    public void PayAttentionCanBeInterrupted()
    {
        Assert.EndsWith("scene loaded 6", Open("PayAttentionSceneController", 5, "set stopwatchValue 9; set nextSceneIndex 6; press interuptedNext"));
    }

    [Fact]
    public void TheIntroChatShowsOneBalloonAtATimeUpToTheSixth()
    {
        // Nothing may appear before 4.9 seconds, and the second balloon must be shown by 5.1. Five
        // seconds later the second is hidden before the third hand and balloon appear. After 25
        // more seconds the sixth is shown and stays shown.
        Assert.Empty(Open("AnimationOrderControllerScene0", 0, "wait 4.9"));
        Assert.Equal("chatBallon2 shown", Run("wait 0.2"));
        string output = Run("wait 5");
        Assert.Equal("chatBallon2 hidden\nhand3 shown\nchatBallon3 shown", output);
        output = Run("wait 15; wait 10");
        Assert.Contains("hand6 shown", output);
        Assert.Contains("chatBallon6 shown", output);
        Assert.DoesNotContain("chatBallon6 hidden", output);
    }

    [Fact]
    public void TheEndChatSavesItsSceneAndShowsTheSecondBalloon()
    {
        Assert.Equal("LevelReached 91", Open("AnimationOrderControllerEndScene", 91, "wait 4.9"));
        Assert.Equal("chatBallon2 shown", Run("wait 0.2"));
    }

    [Fact]
    public void GoBackLoadsItsSceneAndQuitQuits()
    {
        Assert.Equal("quit", Open("GoBackController", 8, "set sceneIndex 4; press QuitGame"));
        Assert.Equal("scene loaded 4", Run("press GoBack"));
    }

    [Fact]
    public void TheBackgroundSoundPlays()
    {
        Assert.Equal("GameController sound played", Open("GameSoundController", 0, "wait 1"));
    }

    [Fact]
    public void ARightwardSwipeMovesTheCameraAndALeftwardOneDoesNot()
    {
        Open("GameSoundController", 0, "add SwipeController Swiper");
        // The swipe from 300 to 100 must produce no output at all, while the one from 100 to 300
        // moves the camera to State 1.
        Assert.Empty(Run("swipe 300 100"));
        Assert.Contains("cameraObject State 1", Run("swipe 100 300"));
    }

    [Fact]
    public void ScenePropsReactToWhatEntersThem()
    {
        string output = Open("GameSoundController", 0, "add DestroyController Pit; drop Rock on Pit");
        Assert.EndsWith("destroyed Rock", output);
        Assert.Contains("swingAndBall State 2", Run("add DetectSwingController Swing; drop \"Swing And Ball\" on Swing"));
        // The scale is tapped before the weight is dropped, and the drop must then output the
        // three lines in exactly this order.
        Run("add DetectWeightController Scale; tap Scale");
        Assert.Equal("made Weight\nScale State 1\nweightDuplicate shown", Run("drop Weight on Scale"));
        output = Run("add DetectScissorsController Cutter; drop Scissors on Cutter");
        Assert.Contains("rope2 shown", output);
        Assert.Contains("rope3 shown", output);
        Assert.Contains("weight State 1", output);
        Assert.Contains("Cutter hidden", output);
        Assert.Contains("smallInnerCollider shown", Run("add AddSmallColliderController Horizon; drop Sun on Horizon"));
        output = Run("add DetectBinocularsController Lookout; drop Binoculars on Lookout");
        Assert.Contains("destroyed Binoculars", output);
        Assert.Contains("bear shown", output);
    }

    [Fact]
    public void ADriverMakesTheScrewDraggable()
    {
        // DestroyController alone does not make Screw draggable, so it stays at x 0. Dropping the
        // driver on Screw2 hides the driver and lets Screw2 follow the drag to x 3.
        Open("GameSoundController", 0, "add DestroyController Screw; drag Screw 3 3");
        Assert.Equal(0f, player.Object("Screw").transform.position.x);
        Assert.Contains("Driver hidden", Run("add DetectDriverController Screw2; drop Driver on Screw2"));
        Run("drag Screw2 3 3");
        Assert.Equal(3f, player.Object("Screw2").transform.position.x);
    }

    [Fact]
    public void AReleasedBalloonFallsExceptInsideItsStand()
    {
        // Before the tap the balloon stays at y 0, and one second after it has fallen about 2
        // units. Inside the stand it holds still; after leaving the stand it falls about 2 more.
        Open("GameSoundController", 0, "add AddGravityController \"Ballon Yellow\"; add DetectBallonWithGravityController Stand; wait 1");
        Assert.Equal(0f, player.Object("Ballon Yellow").transform.position.y);
        Run("tap \"Ballon Yellow\"; wait 1");
        float fallen = player.Object("Ballon Yellow").transform.position.y;
        Assert.InRange(fallen, -2.1f, -1.9f);
        Run("drop \"Ballon Yellow\" on Stand; wait 1");
        Assert.Equal(fallen, player.Object("Ballon Yellow").transform.position.y);
        Run("leave \"Ballon Yellow\" Stand; wait 1");
        Assert.InRange(player.Object("Ballon Yellow").transform.position.y, fallen - 2.1f, fallen - 1.9f);
    }

    [Fact]
    public void AMagnetPullsTheObjectAtItsForceUntilItReachesIt()
    {
        Open("GameSoundController", 0, "add DragController magnet; drag magnet 4 0; add MoveTowardsController Screw; set magnetForce 2 Screw; add MagnetizeTriggerController Field");
        Run("drop Stone on Field; wait 1");
        Assert.Equal(0f, player.Object("Screw").transform.position.x);
        Run("drop Bar Magnet on Field; wait 1");
        Assert.InRange(player.Object("Screw").transform.position.x, 1.9f, 2.1f);
        // At force 2 the screw covers about 2 of the 4 units in the first second. After two more
        // seconds it must sit exactly at the magnet's (4, 0) and not past it.
        Run("wait 2");
        Vector3 end = player.Object("Screw").transform.position;
        Assert.Equal((4f, 0f), (end.x, end.y));
    }
}
