/*
 * Drives the player through staged maps with command strings sent to Play, then checks rigidbody
 * velocity, scale, position, UI text and the loaded scene. Play.Stage loads a scene and runs its
 * commands, and Play.Do runs more commands in that same scene. Each test's later assertions
 * therefore depend on the state left by its earlier steps. The static score fields on
 * PlayerController are set directly before the steps that read them.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void RunsJumpsFromTheGroundAndCrouches()
    {
        // Moving right at axis 1 and pressing Jump while grounded gives velocity (5, 6), and the x
        // scale flips to -1.
        Play.Stage("Map_1_scene", "touch Player Ground", "axis Horizontal 1", "press Jump", "run 1");
        Assert.Equal(new Vector2(5, 6), Play.Body("Player").velocity);
        Assert.Equal(-1, Play.Find("Player").transform.localScale.x);

        // Holding S on the ground halves the run speed from 5 to 2.5, and releasing it restores 5.
        Play.Do("touch Player Ground", "press S", "run 1");
        Assert.Equal(2.5f, Play.Body("Player").velocity.x);
        Play.Do("release S", "run 1");
        Assert.Equal(5, Play.Body("Player").velocity.x);
    }

    [Fact]
    public void NoJumpInTheAirOrCrouchedAndCrouchSlowsOnlyOnTheGround()
    {
        // Without ground contact Jump leaves y velocity at 0. Touching and then untouching Ground
        // in one step also leaves the player unable to jump.
        Play.Stage("Map_1_scene", "axis Horizontal 1", "press Jump", "run 1");
        Assert.Equal(0, Play.Body("Player").velocity.y);
        Play.Do("touch Player Ground", "untouch Player Ground", "press Jump", "run 1");
        Assert.Equal(0, Play.Body("Player").velocity.y);
        // Crouching in the air keeps full speed 5, and once grounded with S still held, Jump is
        // refused.
        Play.Do("press S", "run 1");
        Assert.Equal(5, Play.Body("Player").velocity.x);
        Play.Do("touch Player Ground", "press Jump", "run 1");
        Assert.Equal(0, Play.Body("Player").velocity.y);
    }

    /// <summary>
    /// Distance from the vine's pivot to a point 0.5 above the player's position. The climb tests
    /// read it as how far down the vine the player hangs.
    /// </summary>
    static float Hang(Transform vine)
    {
        Vector2 grab = Play.Find("Player").transform.position + new Vector3(0, 0.5f, 0);
        return Vector2.Distance(vine.position, grab);
    }

    [Fact]
    public void GrabsAVineClimbsItAndLetsGoAlongIt()
    {
        Play.Stage("Map_1_scene");
        GameObject vine = Play.Find("Long Vine");
        Play.Find("Player").transform.position = new Vector3(4, 2, 0);
        // Grabbing the vine turns off collision between player and vine, sets the hang distance to
        // 2 and zeroes the velocity.
        Play.Do("touch Player Long Vine", "run 1");
        Assert.True(Physics2D.GetIgnoreCollision(Play.Find("Player").GetComponent<Collider2D>(), vine.GetComponent<Collider2D>()));
        Assert.Equal(2, Hang(vine.transform), 3);
        Assert.Equal(new Vector2(0, 0), Play.Body("Player").velocity);

        // Ten frames of climbing shorten the hang from 2 to 1.5, so the climb rate is 0.05 per
        // frame.
        Play.Do("axis Vertical 1", "run 10");
        Assert.Equal(1.5f, Hang(vine.transform), 3);

        VineController swing = vine.GetComponent<VineController>();
        // The expected launch is built from the vine's own dirVector and swingSpeed at hang 1.5,
        // so it follows VineController. The nonzero check keeps the equality from passing with a
        // zero velocity.
        Vector2 launch = swing.dirVector(0) * swing.swingSpeed(1.5f) * 110 * 0.02f;
        Play.Do("press Jump", "run 1");
        Assert.NotEqual(0, launch.y);
        Assert.Equal(launch.y, Play.Body("Player").velocity.y, 3);
    }

    [Fact]
    public void ClimbIsClampedBetweenPointTwoAndTheVinesLength()
    {
        Play.Stage("Map_1_scene");
        Play.Find("Player").transform.position = new Vector3(4, 2, 0);
        // At 0.05 per frame, 60 frames up would take the hang from 2 to -1, so the 0.2 floor stops
        // it. 100 frames down would add 5, and the vine length clamps it at 3.
        Play.Do("touch Player Long Vine", "axis Vertical 1", "run 60");
        Assert.Equal(0.2f, Hang(Play.Find("Long Vine").transform), 3);
        Play.Do("axis Vertical -1", "run 100");
        Assert.Equal(3, Hang(Play.Find("Long Vine").transform), 3);
    }

    [Fact]
    public void SwimsOnOxygenThatDrainsRefillsAndKills()
    {
        // Swimming right and up gives (-3, 5).
        Play.Stage("Map_2_scene", "axis Horizontal 1", "axis Vertical 1", "run 1");
        Assert.Equal(new Vector2(-3, 5), Play.Body("Player").velocity);
        // After 100 frames outside the surface, oxygen reads 90 %, a drop of 10 points per 100
        // frames. Entering Surface refills it to 100 % within one frame.
        Play.Do("run 99");
        Assert.Equal("Oxygen level: 90 %", Play.Text("OxygenText"));
        Play.Do("enter Player Surface", "run 1");
        Assert.Equal("Oxygen level: 100 %", Play.Text("OxygenText"));

        // A consume rate of 2 makes two frames outside the surface enough to cost a life, so lives
        // drop from 5 to 4.
        Play.Find("Player").GetComponent<PlayerController>().oxygen_consume_rate = 2;
        Play.Do("exit Player Surface", "run 2");
        Assert.Equal("Player lives: 4", Play.Text("LivesText"));
    }

    [Fact]
    public void SwimSpeedFollowsHorizontalAndTheSurfaceHoldsThePlayer()
    {
        Play.Stage("Map_2_scene");
        // Horizontal input shifts a base swim speed of -4 by its value: 1 gives -3, 0 gives -4 and
        // -1 gives -5.
        foreach ((string input, float speed) in new[] { ("1", -3f), ("0", -4f), ("-1", -5f) })
        {
            Play.Do("axis Horizontal " + input, "run 1");
            Assert.Equal(speed, Play.Body("Player").velocity.x);
        }
        // Inside Surface, upward swimming is cut to 0, while diving at -5 still passes.
        Play.Do("enter Player Surface", "axis Vertical 1", "run 1");
        Assert.Equal(0, Play.Body("Player").velocity.y);
        Play.Do("axis Vertical -1", "run 1");
        Assert.Equal(-5, Play.Body("Player").velocity.y);
    }

    [Fact]
    public void TheLastLifeGoesToTheFailSceneWithTheTotalAndAHighScore()
    {
        Play.Stage("Map_1_scene");
        PlayerPrefs.SetString("PlayerName", "Ann");
        // One Pata hit takes lives from 5 to 4, and four Kannibaali hits use up the rest. The
        // fifth death loads Fail_scene, which shows the total of 7, lives reset to 5, and the
        // stored name Ann first in the high-score list.
        PlayerController.total_points = 7;
        Play.Do("touch Player Pata", "run 1");
        Assert.Equal("Player lives: 4", Play.Text("LivesText"));
        for (int death = 2; death <= 5; death++)
        {
            Play.Do("touch Player Kannibaali", "run 1");
        }
        Assert.Equal("Fail_scene", Play.Scene);
        Assert.Equal("Total score: 7", Play.Text("TotalScore"));
        Assert.Equal("Player lives: 5", Play.Text("LivesText"));
        Assert.StartsWith("Name\n1. Ann", Play.Text("HighScoreNames"));
    }

    [Fact]
    public void SlantedPataSparesADeathReloadsTheStageAndFinishPaysTenALife()
    {
        Play.Stage("Map_1_scene");
        PlayerController.total_points = 7;
        GameObject player = Play.Find("Player");
        // A Pata contact with normal (0.6, 0.8) does not kill, so the same Player object remains
        // and lives stay 5. A plain Pata contact then reloads Map_1_scene with a new Player, and
        // the static total of 7 survives the reload.
        Play.Do("touch Player Pata 0.6 0.8", "run 1");
        Assert.Same(player, Play.Find("Player"));
        Assert.Equal("Player lives: 5", Play.Text("LivesText"));

        Play.Do("touch Player Pata", "run 1");
        Assert.Equal("Map_1_scene", Play.Scene);
        Assert.NotSame(player, Play.Find("Player"));
        Assert.Equal("Total score: 7", Play.Text("TotalScore"));

        // Reaching Vaimo with 4 lives left adds 10 per life: 7 + 40 = 47.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Map_4_scene");
        Play.Do("run 1", "touch Player Vaimo");
        Assert.Equal("Total score: 47", Play.Text("TotalScore"));
    }

    [Fact]
    public void PassingAnEnemyScoresOnceAndExitsAndTheFinishBankIt()
    {
        // Moving left for 120 frames passes one enemy, which is worth 2. Touching Exit moves those
        // 2 into the total and zeroes the current score.
        Play.Stage("Map_1_scene", "axis Horizontal -1", "run 120");
        Assert.Equal("Current score: 2", Play.Text("CurrentScore"));
        Play.Do("touch Player Exit");
        Assert.Equal("Total score: 2", Play.Text("TotalScore"));
        Assert.Equal("Current score: 0", Play.Text("CurrentScore"));

        // At the finish the current 3 and 10 for each of 5 lives are added: 2 + 3 + 50 = 55. That
        // sum also becomes the top stored high score.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Map_4_scene");
        PlayerController.current_score = 3;
        Play.Do("run 1", "touch Player Vaimo");
        Assert.Equal("Total score: 55", Play.Text("TotalScore"));
        Assert.Equal(55, PlayerPrefs.GetInt("HighScorePoints1"));
    }

    [Fact]
    public void CameraFollowsThePlayerWithinItsBoundsAndKeepsZ()
    {
        Play.Stage("Map_1_scene");
        Transform player = Play.Find("Player").transform;
        // The camera copies the player's x and y, clamped to x in [-10, 10] and y in [0, 4], and
        // stays at z -10.
        foreach ((Vector3 at, Vector3 seen) in new[]
        {
            (new Vector3(3, 2, 0), new Vector3(3, 2, -10)),
            (new Vector3(-20, -5, 0), new Vector3(-10, 0, -10)),
            (new Vector3(20, 9, 0), new Vector3(10, 4, -10)),
        })
        {
            player.position = at;
            Play.Do("run 1");
            Assert.Equal(seen, Play.Find("Camera").transform.position);
        }
    }
}
