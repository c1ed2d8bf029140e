/*
 * Checks the non-player objects: vine swing, bubble and enemy spawners, boulder, crocodile and
 * patrol movement, exits and the finish. Most tests stage a map, advance frames, and then read
 * positions, velocities, tags and UI text. Spawned objects are found by their "(Clone)" names. The
 * vine test instead builds bare vines after Play.Start and recomputes the expected angle from
 * Host.Frame.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void VinesStartAtMinusSixtyAndSwingAtTheRateTheirNameGives()
    {
        // Each vine's name sets its rate: Long Vine gives 1.5, Short Vine gives 2.5 and any other
        // name gives 2. The sprite height of 3 is set before the controller is added.
        Play.Start();
        var vines = new[] { ("Long Vine 2", 1.5f), ("Short Vine", 2.5f), ("Vine", 2f) };
        foreach ((string name, float rate) in vines)
        {
            GameObject vine = new GameObject(name);
            vine.AddComponent<SpriteRenderer>().bounds.size = new Vector3(0, 3, 0);
            vine.AddComponent<VineController>();
        }
        Play.Do("run 30");
        foreach ((string name, float rate) in vines)
        {
            // The expected angle starts at 300, which is -60 in Unity's 0 to 360 euler range. Each
            // of the 30 frames then adds sin(t·rate)·rate, with t summed from Host.Frame.
            double angle = 300, time = 0;
            for (int frame = 0; frame < 30; frame++)
            {
                time += Host.Frame;
                angle += Math.Sin(time * rate) * rate;
            }
            Assert.Equal(angle, Play.Find(name).transform.eulerAngles.z, 2);
        }
    }

    [Fact]
    public void BubblesRiseLeftOfThePlayerBurstAndCarryThePlayerUp()
    {
        Play.Stage("Map_2_scene");
        // A new bubble appears 2 to 6 units left of the player at y -5 and rises 0.05 in its first
        // frame.
        GameObject bubble = Play.RunUntil("Bubble(Clone)");
        float left = Play.Find("Player").transform.position.x - bubble.transform.position.x;
        Assert.InRange(left, 2, 6);
        Assert.Equal(-5, bubble.transform.position.y);
        Play.Do("run 1");
        Assert.Equal(-4.95f, bubble.transform.position.y, 4);

        Transform player = Play.Find("Player").transform;
        float y = player.position.y;
        // Ten frames inside the bubble lift the player by 0.5, and ten more frames after leaving
        // it do not move the player.
        Play.Do("enter Bubble(Clone) Player", "run 10");
        Assert.Equal(y + 0.5f, player.position.y, 3);
        Play.Do("exit Player Bubble(Clone)", "run 10");
        Assert.Equal(y + 0.5f, player.position.y, 3);

        // Contact with BubbleBurster destroys the bubble, and a destroyed Unity object compares as
        // false.
        Play.Do("enter Bubble(Clone) BubbleBurster", "run 1");
        Assert.False(bubble);
    }

    [Fact]
    public void LeavingABubbleAtTheSurfaceGivesGravityTwentyElsewhereTheSavedOne()
    {
        Play.Stage("Map_2_scene");
        Play.RunUntil("Bubble(Clone)");
        // Leaving a bubble in open water restores gravity scale 1, while leaving it inside Surface
        // sets 20.
        Play.Do("enter Bubble(Clone) Player", "run 1", "exit Player Bubble(Clone)");
        Assert.Equal(1, Play.Body("Player").gravityScale);
        Play.Do("enter Bubble(Clone) Player", "enter Player Surface", "exit Player Bubble(Clone)");
        Assert.Equal(20, Play.Body("Player").gravityScale);
    }

    // Two points for each enemy right of the player, each counted once.
    static int Passed(GameObject[] enemies)
    {
        return 2 * Array.FindAll(enemies, e => e.transform.position.x > Play.Find("Player").transform.position.x).Length;
    }

    [Fact]
    public void BouldersSpawnAgainRollHopAndGoAtTheDestroyer()
    {
        // After 660 frames each boulder kind has spawned at least twice, and the score counts
        // every enemy already passed. Big boulders roll at 3 and small ones at 5.
        Play.Stage("Map_3_scene", "run 660");
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.True(Array.FindAll(enemies, e => e.name == "BoulderIso(Clone)").Length >= 2);
        Assert.True(Array.FindAll(enemies, e => e.name == "BoulderPieni(Clone)").Length >= 2);
        Assert.Equal("Current score: " + Passed(enemies), Play.Text("CurrentScore"));
        Assert.Equal(3, Play.Body("BoulderIso(Clone)").velocity.x);
        Assert.Equal(5, Play.Body("BoulderPieni(Clone)").velocity.x);

        GameObject big = Play.Find("BoulderIso(Clone)");
        GameObject small = Play.Find("BoulderPieni(Clone)");
        // On Ground the big boulder hops with y velocity 2 and plays its sound. The small one
        // keeps y velocity 0 and is not destroyed.
        Play.Do("touch BoulderIso(Clone) Ground", "touch BoulderPieni(Clone) Ground", "run 1");
        Assert.Equal(2, big.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(big.GetComponent<AudioSource>().isPlaying);
        Assert.True(small);
        Assert.Equal(0, small.GetComponent<Rigidbody2D>().velocity.y);
        // Boulder_destroyer removes both boulders.
        Play.Do("touch BoulderIso(Clone) Boulder_destroyer", "touch BoulderPieni(Clone) Boulder_destroyer", "run 1");
        Assert.False(big);
        Assert.False(small);
    }

    [Fact]
    public void CrocodilesComeAtTheCapturedOffsetAndSwimRight()
    {
        Play.Stage("Map_2_scene");
        // Crocodiles spawn 8 units left of the player's x, at a height within [-3.7, 4.1], and
        // then move at (2, 0).
        GameObject crocodile = Play.RunUntil("Kroko(Clone)");
        Assert.Equal(Play.Find("Player").transform.position.x - 8, crocodile.transform.position.x, 4);
        Assert.InRange(crocodile.transform.position.y, -3.7f, 4.1f);
        Play.Do("run 1");
        Assert.Equal(new Vector2(2, 0), crocodile.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void CrocodilesAndBubblesSpawnAgain()
    {
        // 400 frames of Map_2 are enough for repeat spawns of both enemies and bubbles.
        Play.Stage("Map_2_scene", "run 400");
        Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Length >= 2);
        Assert.Equal("Current score: " + Passed(GameObject.FindGameObjectsWithTag("Enemy")), Play.Text("CurrentScore"));
        Assert.True(GameObject.FindGameObjectsWithTag("Bubble").Length >= 2);
    }

    [Fact]
    public void TheTribesmanPatrolsWithinItsRangeAndTurnsItsScale()
    {
        Play.Stage("Map_1_scene");
        Rigidbody2D tribesman = Play.Body("Kannibaali");
        bool left = false, right = false;
        for (int frame = 0; frame < 600; frame++)
        {
            Play.Do("run 1");
            // Kannibaali stays within 1.45 of x -3, allowing 2/60 of overshoot before it turns.
            // Each frame its scale sign matches its velocity sign, and the 600 frames must show
            // both directions.
            Assert.InRange(tribesman.position.x, -3 - 1.45f - 2f / 60, -3 + 1.45f + 2f / 60);
            Assert.Equal(Math.Sign(tribesman.velocity.x), Math.Sign(tribesman.transform.localScale.x));
            left |= tribesman.velocity.x < 0;
            right |= tribesman.velocity.x > 0;
        }
        Assert.True(left && right);
    }

    [Fact]
    public void TheWifeMovesBetweenHerBoundsAndHerTouchEndsTheGame()
    {
        Play.Stage("Map_4_scene");
        Transform wife = Play.Find("Vaimo").transform;
        bool top = false, bottom = false;
        for (int frame = 0; frame < 400; frame++)
        {
            Play.Do("run 1");
            // Vaimo's y stays between -1.75 and 2, allowing 0.031 of overshoot. Both bounds must
            // be crossed slightly within 400 frames, which shows it turns at each one.
            Assert.InRange(wife.position.y, -1.75f - 0.031f, 2.031f);
            top |= wife.position.y > 2;
            bottom |= wife.position.y < -1.75f;
        }
        Assert.True(top && bottom);

        // Vaimo's contact with Player loads End_scene.
        Play.Do("touch Player Vaimo", "run 1");
        Assert.Equal("End_scene", Play.Scene);
    }

    [Fact]
    public void EachExitLoadsTheNextStage()
    {
        Play.Stage("Map_1_scene");
        // Exits chain the maps in order, from 1 to 2, 2 to 3 and 3 to 4.
        foreach (string next in new[] { "Map_2_scene", "Map_3_scene", "Map_4_scene" })
        {
            Play.Do("touch Player Exit", "run 1");
            Assert.Equal(next, Play.Scene);
        }
    }

    [Fact]
    public void ExitsAndTheWifeIgnoreOtherTouches()
    {
        // Exit ignores a Ground contact and Vaimo ignores a contact from an unrelated Rock, so
        // only Player contacts change the scene.
        Play.Stage("Map_3_scene", "touch Exit Ground", "run 1");
        Assert.Equal("Map_3_scene", Play.Scene);
        Play.Do("touch Player Exit", "run 1");
        new GameObject("Rock").AddComponent<Collider2D>();
        Play.Do("touch Vaimo Rock", "run 1");
        Assert.Equal("Map_4_scene", Play.Scene);
    }
}
