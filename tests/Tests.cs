/*
 * Each test rebuilds a scene with Program's builders, feeds input lines through Run, and checks
 * the transforms, clip names, animator flags or captured console output. Scene contents, the frame
 * counter and the input state are static, so they carry over. Each test therefore rebuilds first,
 * while Time.time keeps climbing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

/// Drives the example's own scene; the engine's state is static, so every test stays in this class.
public class Tests
{
    /// <summary>
    /// The player is looked up anew on each access, so it follows rebuilds within a test.
    /// </summary>
    static Transform player => Find("Player").transform;
    StringWriter log = new();

    public Tests()
    {
        // The log gathers whatever Run and the scene handler print, and OnlyTheWallLogsAHit
        // searches it.
        Console.SetOut(log);
    }

    [Fact]
    public void PlayHidesTheButtonsShowsLoadingAndLoadsTheLevel()
    {
        var menu = BuildMenu();
        menu.LoadLevel(1);
        Assert.All(menu.buttons, button => Assert.False(button.activeSelf));
        Assert.True(menu.loadingText.activeSelf);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void QuitQuitsTheApplication()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        BuildMenu().QuitLevel();
        Assert.True(quit);
    }

    [Fact]
    public void MouseTurnsTheViewAndPitchStopsAt60()
    {
        BuildLevel();
        // x=18 gives 90 degrees of yaw and y=4 gives -20 of pitch: 5 degrees a unit, with pitch
        // inverted. Then y=20 would reach -120 and stops at -60, and y=-30 would reach 90 and
        // stops at 60.
        Run("x=18 y=4");
        Assert.Equal(90, player.localEulerAngles.y, 0.01f);
        Assert.Equal(-20, player.localEulerAngles.x, 0.01f);
        Run("y=20");
        Assert.Equal(-60, player.localEulerAngles.x, 0.01f);
        Run("y=-30");
        Assert.Equal(60, player.localEulerAngles.x, 0.01f);
    }

    [Fact]
    public void WalkingFollowsTheView()
    {
        BuildLevel();
        // 60 frames move 2.5 units, so the speed is 2.5 per second. After the 90 degree turn, W
        // moves along x.
        Run("W 60");
        Assert.Equal(2.5f, player.localPosition.z, 0.01f);
        Run("x=18");
        Run("W 60");
        Assert.Equal(2.5f, player.localPosition.x, 0.01f);
    }

    [Fact]
    public void FootstepsCycleMetalAndRestartOnRelease()
    {
        BuildLevel();
        var steps = "";
        // A change is recorded only when the name differs from the last entry. About 30 frames per
        // clip over 140 frames gives four clips and the start of a fifth.
        for (int i = 0; i < 140; i++)
        {
            Run("W");
            if (!steps.EndsWith(Playing("Player") + " ")) steps += Playing("Player") + " ";
        }
        Assert.Equal("metal1 metal2 metal3 metal4 metal1 ", steps);
        Run("");
        Assert.Equal("-", Playing("Player"));
        Run("W");
        Assert.Equal("metal1", Playing("Player"));
    }

    [Fact]
    public void TheRadioRisesAtItsPointThenSinksAndRisesAgain()
    {
        BuildLevel();
        var radio = Find("Radio");
        // After 120 frames the player is at z=5, on radioPoint. 60 more frames raise the radio to
        // about 0.56.
        Run("W 120");
        Run("60");
        Assert.InRange(radio.transform.localPosition.y, 0.55f, 0.57f);
        Run("240");
        Assert.True(radio.activeSelf);
        Run("60");
        Assert.False(radio.activeSelf);
        Run("S 60");
        Run("W 60");
        Run("60");
        Assert.InRange(radio.transform.localPosition.y, 0.55f, 0.57f);
    }

    [Fact]
    public void TheSpeakerPlaysTheFirstSongOrElseTheSecond()
    {
        BuildLevel();
        Run("W 120");
        Assert.Equal("song1", Playing("Speaker"));
        BuildLevel();
        // With the first clip nulled, the second one plays instead.
        Find("Speaker").GetComponent<AudioSwitch>().audioClips[0] = null;
        Run("W 120");
        Assert.Equal("song2", Playing("Speaker"));
    }

    [Fact]
    public void TheAmbiencePlaysWind()
    {
        BuildLevel();
        Run("");
        Assert.Equal("wind", Playing("Ambience"));
    }

    [Fact]
    public void TheFinishLineSetsTheDoorOnce()
    {
        BuildLevel();
        var door = Find("Door").GetComponent<Animator>();
        Run("x=18");
        // 80 frames reach x of about 3.33, within 1 of the finish at x=4. Walking on clears Check,
        // and coming back does not set it again.
        Run("W 80");
        Assert.True(door.GetBool("Check"));
        Run("W 60");
        Assert.False(door.GetBool("Check"));
        Run("S 60");
        Assert.False(door.GetBool("Check"));
    }

    [Fact]
    public void OnlyTheWallLogsAHit()
    {
        BuildLevel();
        // W and S 168 pass radioPoint and the speaker and return to the origin. Turning and
        // walking 80 reaches the finish with no HIT. S 160 then ends near x=-3.33, within 1 of the
        // wall at -4.
        Run("W 168");
        Run("S 168");
        Run("x=18");
        Run("W 80");
        Assert.DoesNotContain("HIT", log.ToString());
        Run("S 160");
        Assert.Contains("HIT", log.ToString());
    }
}
