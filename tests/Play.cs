using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays from a fresh run with nothing saved, through the example's ScenePlayer.</summary>
public abstract class Play
{
    protected ScenePlayer player;

    protected Play() => PlayerPrefs.DeleteAll();

    /// <summary>Opens the script's scene and runs the commands, split at ';'; returns what changed.</summary>
    protected string Open(string script, int buildIndex, string commands)
    {
        player = new ScenePlayer(script, buildIndex);
        return Run(commands);
    }

    protected string Run(string commands) => string.Join("\n", commands.Split(';').Select(c => player.Run(c.Trim())).Where(o => o.Length > 0));

    /// <summary>Stars made, the next arrow shown, and the next scene loaded.</summary>
    protected static void AssertWon(string output, int stars, int next)
    {
        Assert.Contains("Canvas holds " + stars, output);
        Assert.DoesNotContain("Canvas holds " + (stars + 1), output);
        Assert.Contains("nextArrow shown", output);
        Assert.DoesNotContain("wrongSound", output);
        Assert.EndsWith("scene loaded " + next, output);
    }

    /// <summary>The wrong sound made and the reload arrow shown, with no star.</summary>
    protected static void AssertLost(string output)
    {
        Assert.Contains("made wrongSound(Clone)", output);
        Assert.Contains("reloadArrow shown", output);
        Assert.DoesNotContain("Canvas holds", output);
        Assert.DoesNotContain("nextArrow shown", output);
    }
}
