/*
 * xUnit tests of the start screen, the high score table, the lasting Music object and a typed
 * session. Each starts the game afresh and checks saved preferences, UI texts or the active scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ToStorySavesTheTrimmedNameOrMrHuntAndEndsTheStoryWithIt()
    {
        // Host's split drops the doubled and trailing spaces, so the name given is just "Jane";
        // with no name at all the stored name is "Mr. Hunt".
        Play.Start("click ToStory  Jane ");
        Assert.Equal("Jane", PlayerPrefs.GetString("PlayerName"));
        Assert.EndsWith("woman, Jane...", Play.Text("Story"));

        Play.Start("click ToStory    ");
        Assert.Equal("Mr. Hunt", PlayerPrefs.GetString("PlayerName"));
        Assert.EndsWith("woman, Mr. Hunt...", Play.Text("Story"));
    }

    [Fact]
    public void StartScreenButtonsLoadTheSceneAndQuit()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is taken off again once the quit has been
        // seen.
        Application.quitting += onQuit;
        // "run 1" is needed because a requested scene comes in only at the start of the next
        // frame.
        Play.Start("click LoadScene Map_3_scene", "run 1");
        Assert.Equal("Map_3_scene", Play.Scene);

        Play.Start("click QuitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void FirstRunSeedsTheTableAndStartShowsItLineForLine()
    {
        Play.Start();
        Assert.Equal("Name\n1. Player 1\n2. Player 2\n3. Player 3\n4. Player 4\n5. Player 5", Play.Text("HighScoreNames"));
        // A first run seeds five entries with points 4 down to 0, each column headed by its title
        // line.
        Assert.Equal("Points\n4\n3\n2\n1\n0", Play.Text("HighScorePoints"));
    }

    [Fact]
    public void NewScoreKeepsTheSizeHighestFirstAndDropsTheLowest()
    {
        Play.Start();
        HighScores table = Play.Find("HighScores").GetComponent<HighScores>();
        table.NewScore("Ann", 2);
        Assert.Contains(table.GetScores(), s => s.name == "Ann");
        Assert.DoesNotContain(table.GetScores(), s => s.name == "Player 5");
        // Ann's 2 joins the table and Player 5's 0, the lowest, drops out, leaving 4, 3, 2, 2, 1.
        Assert.Equal(new[] { 4, 3, 2, 2, 1 }, table.GetScores().ConvertAll(s => s.points));
    }

    [Fact]
    public void HighScoreRules()
    {
        Play.Start();
        HighScores table = Play.Find("HighScores").GetComponent<HighScores>();
        // Below every entry: dropped itself.
        table.NewScore("Low", -1);
        Assert.DoesNotContain(table.GetScores(), s => s.name == "Low");
        // A new top score goes first, and the table is not seeded again.
        table.NewScore("Top", 99);
        Assert.Equal("Top", table.GetScores()[0].name);
        Assert.Equal(5, table.GetScores().Count);

        // With a text missing, Start leaves both alone.
        GameObject other = new GameObject("Other");
        HighScores half = other.AddComponent<HighScores>();
        half.highScorePointsText = other.AddComponent<UnityEngine.UI.Text>();
        // One frame runs Start on the new component, which has only one of its two texts.
        Engine.RunFrame(Host.Frame);
        Assert.Equal("", half.highScorePointsText.text);
    }

    [Fact]
    public void OneMusicLivesOnAndTheNewCopyRemovesItself()
    {
        Play.Start();
        GameObject music = Play.Find("Music");
        Play.Do("click LoadScene Map_1_scene", "run 1");
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("Music")));
    }

    [Fact]
    public void ATypedSessionWalksIntoTheJungleAndScores()
    {
        StringWriter output = new StringWriter();
        Host host = new Host(output);
        foreach (string command in new[] { "click LoadScene Map_1_scene", "run 1", "axis Horizontal -1", "run 60" })
        {
            host.Execute(command);
        }
        Assert.Contains("scene: Map_1_scene", output.ToString());
        // The 60 frames at 1/60 s are one second of holding left, and the line is matched in
        // Report's "name: text" form.
        Assert.Contains("CurrentScore: Current score: 2", output.ToString());
    }
}
