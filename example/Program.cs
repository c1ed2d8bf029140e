using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the Unity player's part: loads "Start_scene", runs frames, and takes the keyboard, the
/// touches that physics would report and the start screen's button clicks as typed commands.
/// </summary>
public class Host
{
    public const float Frame = 1f / 60;

    readonly TextWriter output;
    /// <summary>
    /// The content last printed for each UI text.
    /// </summary>
    readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
    /// <summary>
    /// Starts empty, so the first Report always prints the scene line.
    /// </summary>
    string scene = "";

    public Host(TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene("Start_scene");
        // RunFrame begins with SceneManager.LoadPending, so the requested scene comes in during
        // this frame and its behaviours get their Start.
        Engine.RunFrame(Frame);
        Report();
    }

    public void Execute(string line)
    {
        // Runs of spaces count as one, and leading or trailing ones vanish, so "click ToStory
        // Jane " gives the argument "Jane".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // A known command with the wrong number or form of words falls through to the last branch
        // and is reported as unknown, as "run x" or a bare "press" are.
        if (command == "click" && words.Length > 1)
        {
            Click(words[1], string.Join(" ", words[2..]));
        }
        else if (command == "axis" && words.Length == 3 && Number(words[2], out float value))
        {
            Input.SetAxis(words[1], value);
        }
        else if (command == "press" && words.Length == 2)
        {
            Input.Press(words[1]);
        }
        else if (command == "release" && words.Length == 2)
        {
            Input.Release(words[1]);
        }
        else if (command == "run" && words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            // A zero or negative count runs no frame, but the report still follows.
            for (int i = 0; i < frames; i++)
            {
                Engine.RunFrame(Frame);
            }
        }
        else if (command == "touch" || command == "untouch" || command == "enter" || command == "exit")
        {
            Touch(command, words);
        }
        else if (command == "show")
        {
            Show(string.Join(" ", words[1..]));
        }
        else if (command != "")
        {
            output.WriteLine("unknown command: " + line);
        }
        Report();
    }

    void Show(string name)
    {
        GameObject obj = GameObject.Find(name);
        if (!obj)
        {
            output.WriteLine("no object named " + name);
            return;
        }
        Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
        output.WriteLine(name + ": position " + obj.transform.position + " velocity " +
            (body != null ? body.velocity.ToString() : "none") + " scale " + obj.transform.localScale);
    }

    void Click(string button, string argument)
    {
        // The buttons act only where the StartScreen object exists, which Scenes builds only for
        // Start_scene.
        GameObject screen = GameObject.Find("StartScreen");
        if (!screen)
        {
            output.WriteLine("no start screen in this scene");
        }
        else if (button == "ToStory")
        {
            InputField field = GameObject.Find("NameField").GetComponent<InputField>();
            field.text = argument;
            screen.GetComponent<StartScreen>().ToStory(field);
        }
        else if (button == "LoadScene" && Array.IndexOf(Scenes.names, argument) >= 0)
        {
            screen.GetComponent<StartScreen>().LoadScene(argument);
        }
        else if (button == "QuitGame")
        {
            screen.GetComponent<StartScreen>().QuitGame();
        }
        else
        {
            output.WriteLine("unknown button or scene: " + button + " " + argument);
        }
    }

    // "touch A B [NX NY]"/"untouch A B": collisions, normal (NX, NY) for A; "enter"/"exit" A B: triggers.
    void Touch(string command, string[] words)
    {
        Vector2 normal = new Vector2(0, 1);
        int end = words.Length;
        // The last two words become the normal only for touch, only with at least five words, and
        // only when both parse: "touch Player Ground 0.5 1" leaves end at 3 and the normal at
        // (0.5, 1).
        if (command == "touch" && end > 4 && Number(words[end - 2], out float x) && Number(words[end - 1], out float y))
        {
            normal = new Vector2(x, y);
            end -= 2;
        }
        // Names may hold spaces: take the first split where both halves name objects.
        for (int split = 2; split < end; split++)
        {
            // For "touch Long Vine Player" the loop tries "Long" with "Vine Player", then "Long
            // Vine" with "Player". Each half must name an object that has a Collider2D.
            Collider2D colliderA = GameObject.Find(string.Join(" ", words[1..split]))?.GetComponent<Collider2D>();
            Collider2D colliderB = GameObject.Find(string.Join(" ", words[split..end]))?.GetComponent<Collider2D>();
            if (colliderA != null && colliderB != null)
            {
                if (Physics2D.GetIgnoreCollision(colliderA, colliderB))
                {
                    output.WriteLine("collision ignored");
                }
                else if (command == "touch" || command == "untouch")
                {
                    // Both sides get A's position as the contact point. Each message carries the
                    // other collider, and B gets the normal reversed.
                    Vector2 point = colliderA.transform.position;
                    string message = command == "touch" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                    colliderA.SendMessage(message, new Collision2D(colliderB, new ContactPoint2D { point = point, normal = normal }));
                    colliderB.SendMessage(message, new Collision2D(colliderA, new ContactPoint2D { point = point, normal = normal * -1 }));
                }
                else
                {
                    string message = command == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                    colliderA.SendMessage(message, colliderB);
                    colliderB.SendMessage(message, colliderA);
                }
                return;
            }
        }
        output.WriteLine("no two touchable objects named so: " + string.Join(" ", words[1..end]));
    }

    static bool Number(string word, out float value)
    {
        // The invariant culture makes "0.5" parse the same under any machine locale.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // Every UI text that changed, and the scene when it changed.
    void Report()
    {
        string active = SceneManager.GetActiveScene().name;
        if (active != scene)
        {
            scene = active;
            shown.Clear();
            output.WriteLine("scene: " + scene);
        }
        foreach (Text text in Scenes.texts)
        {
            // A text never printed counts as "", so an empty text is not printed.
            if (shown.GetValueOrDefault(text, "") != text.text)
            {
                shown[text] = text.text;
                output.WriteLine(text.gameObject.name + ": " + text.text);
            }
        }
    }
}

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Host host = new Host(Console.Out);
        string line;
        // The quit flag is checked before the next line is read, so a QuitGame click ends the
        // session after that command's report.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }
}
