/*
 * Builds each scene's objects in code whenever a scene loads, with Host hooking Build onto
 * SceneManager.sceneLoaded. Every build empties the UI text list that Host's Report reads, then
 * adds a Music object. It then adds what the scene's name calls for: the start screen with the
 * high score table, the table alone for End_scene, or a player and camera followed by the map's
 * level objects. Objects made through Make get the Collider2D that Host's touch commands need.
 * Spawned things come from prefabs handed to spawners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds each scene's objects in code when the engine stand-in loads it, as the Unity editor's
/// scene files would: the scripts from src/ with their inspector values, names and tags.
/// </summary>
public static class Scenes
{
    public static readonly string[] names =
    {
        "Start_scene", "Map_1_scene", "Map_2_scene", "Map_3_scene", "Map_4_scene", "End_scene", "Fail_scene"
    };

    // The loaded scene's UI texts, for the host to show.
    public static readonly List<Text> texts = new List<Text>();

    public static void Build(Scene scene)
    {
        // This must come first, or the previous scene's texts would still be reported.
        texts.Clear();
        // A Music object is made in every scene, start included; the tests expect only the first
        // one to outlive later loads.
        new GameObject("Music") { tag = "Music" }.AddComponent<Music>();
        if (scene.name == "Start_scene")
        {
            StartScreen start = new GameObject("StartScreen").AddComponent<StartScreen>();
            start.story = UiText("Story");
            new GameObject("NameField").AddComponent<InputField>();
            Table();
            // Start_scene and End_scene return before the player and camera are made.
            return;
        }
        if (scene.name == "End_scene")
        {
            Table();
            return;
        }

        // The player's controller gets the four HUD texts, so these are the texts Report prints in
        // play scenes.
        GameObject player = Make("Player", "Player", 0, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.livesText = UiText("LivesText");
        controller.oxygenText = UiText("OxygenText");
        controller.totalScore = UiText("TotalScore");
        controller.currentScore = UiText("CurrentScore");

        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        Camera_system view = camera.AddComponent<Camera_system>();
        view.xMin = -10;
        view.xMax = 10;
        view.yMin = 0;
        view.yMax = 4;

        if (scene.name == "Fail_scene")
        {
            // Fail_scene gets the player, the camera and a high score table, but no level objects.
            Table();
        }
        else if (scene.name == "Map_1_scene")
        {
            Make("Ground", "Tile", 0, -1);
            GameObject tribesman = Make("Kannibaali", "Enemy", -3, 0);
            tribesman.AddComponent<Rigidbody2D>();
            tribesman.AddComponent<KannibaaliController>();
            GameObject vine = Make("Long Vine", "Vine", 4, 4);
            // The vine is the only object given sprite bounds: 0.2 wide and 3 high.
            vine.AddComponent<SpriteRenderer>().bounds.size = new Vector3(0.2f, 3, 0);
            vine.AddComponent<VineController>();
            Make("Pata", "Untagged", 8, -1);
            Make("Exit", "LevelEnd", 12, 0).AddComponent<End_script>();
        }
        else if (scene.name == "Map_2_scene")
        {
            // Prefabs are not in Engine.objects, so GameObject.Find cannot reach them. Their
            // behaviours neither Awake nor update until Instantiate clones them into the scene.
            GameObject crocodile = Prefab("Kroko", "Enemy");
            crocodile.AddComponent<Rigidbody2D>();
            crocodile.AddComponent<KrokoController>().krokoSpeed = 2;
            KrokoSpawner crocodiles = Make("KrokoSpawner", "Untagged", -8, 0).AddComponent<KrokoSpawner>();
            crocodiles.crocodile = crocodile;
            crocodiles.player = player;

            GameObject bubble = Prefab("Bubble", "Bubble");
            bubble.AddComponent<BubbleController>();
            BubbleSpawner bubbles = Make("BubbleSpawner", "Untagged", 0, -5).AddComponent<BubbleSpawner>();
            bubbles.bubble = bubble;
            bubbles.player = player;
            bubbles.minSpawnDistance = 2;
            bubbles.maxSpawnDistance = 6;

            Make("Surface", "Untagged", 0, 5);
            Make("BubbleBurster", "Untagged", 0, 6);
            // This exit lies far to the left at x -40, while the other maps put theirs to the
            // right.
            Make("Exit", "LevelEnd", -40, 0).AddComponent<EndWaterController>();
        }
        else if (scene.name == "Map_3_scene")
        {
            Make("Ground", "Tile", 0, -1);
            GameObject big = Prefab("BoulderIso", "Enemy");
            big.AddComponent<Rigidbody2D>();
            big.AddComponent<AudioSource>();
            big.AddComponent<BoulderIsoController>();
            GameObject small = Prefab("BoulderPieni", "Enemy");
            small.AddComponent<Rigidbody2D>();
            small.AddComponent<BoulderPieniController>();
            // Both spawners are the same component type, each given one of the two boulder
            // prefabs.
            Make("IsoSpawner", "Untagged", -10, 0).AddComponent<BoulderSpawner>().boulder = big;
            Make("PieniSpawner", "Untagged", -12, 0).AddComponent<BoulderSpawner>().boulder = small;
            Make("Boulder_destroyer", "Boulder_destroyer", 15, 0);
            Make("Exit", "LevelEnd", 20, 0).AddComponent<EndBoulderController>();
        }
        else if (scene.name == "Map_4_scene")
        {
            // Map_4_scene has no exit; its one level object is Vaimo, tagged Finish.
            GameObject wife = Make("Vaimo", "Finish", 5, 0);
            wife.AddComponent<Rigidbody2D>();
            wife.AddComponent<VaimoController>();
        }
    }

    static void Table()
    {
        HighScores table = new GameObject("HighScores").AddComponent<HighScores>();
        table.highScoreNamesText = UiText("HighScoreNames");
        table.highScorePointsText = UiText("HighScorePoints");
    }

    static Text UiText(string name)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        // Registering a text here is what makes Host print it.
        texts.Add(text);
        return text;
    }

    // A scene object that can be touched.
    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        // Every made object gets a Collider2D, so any of them can be named in a touch command.
        obj.AddComponent<Collider2D>();
        return obj;
    }

    static GameObject Prefab(string name, string tag)
    {
        // The prefab is tagged and given a collider before any clone exists, and Instantiate
        // copies both to each clone.
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<Collider2D>();
        return prefab;
    }
}
