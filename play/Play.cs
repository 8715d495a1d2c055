// The start: does Unity's part for the stand-in in stubs/UnityEngine.cs. It lays out the Menu and
// Game scenes with placeholder art, then runs frames with the input typed on standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads "N KEY..." lines as held keys for N frames and "click METHOD" lines as button presses, and
/// prints one status line after each command's frames.
/// </summary>
public class Play
{
    static void Main()
    {
        Begin();
        Read(Console.In);
    }

    public static void Begin()
    {
        // The list order is the build order, so LoadScene(0) opens Menu and LoadScene(1) opens
        // Game; each layout method creates that scene's objects from nothing.
        SceneManager.scenes = new List<Scene> { new Scene { name = "Menu", layout = Menu }, new Scene { name = "Game", layout = Game } };
        // Open clears GameObject.all before running the Menu layout, so calling Begin again
        // restarts from a bare Menu scene.
        SceneManager.Open(SceneManager.scenes[0]);
    }

    // "N KEY..." holds those keys for N frames; "click METHOD" presses a button for one frame.
    public static void Read(TextReader input)
    {
        string line;
        // Once a frame sets quitRequested, no further lines are read; for "click ExitGame\n1 D"
        // the "1 D" line is never read.
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A click whose method no active behaviour declares falls through to the frame-count
            // branch, where "click" fails int.TryParse, so it is reported as unreadable.
            var button = words.Length == 2 && words[0] == "click" ? Button(words[1]) : null;
            if (button != null)
            {
                // The click frame passes an empty key set, so a key held in the next command
                // counts as newly pressed again.
                Engine.Frame(new HashSet<KeyCode>(), button);
            }
            else if (words.Length > 0 && int.TryParse(words[0], out int frames) && words.Skip(1).All(Enum.GetNames<KeyCode>().Contains))
            {
                // Every word was checked against the KeyCode names, so Parse cannot throw; "2 Z"
                // is rejected, while "12" runs twelve frames with no keys, and "0" runs none but
                // still prints.
                var keys = new HashSet<KeyCode>(words.Skip(1).Select(Enum.Parse<KeyCode>));
                for (int i = 0; i < frames; i++)
                {
                    Engine.Frame(keys, null);
                }
            }
            else
            {
                Console.WriteLine("Can't read: " + line);
                // Skipping Print means an unreadable line produces only the error message.
                continue;
            }
            // One status line per command, taken after its last frame.
            Print();
        }
    }

    /// <summary>
    /// Only public, parameterless instance methods declared on the behaviour's own class count, so
    /// inherited members such as GetComponent never match; the first active behaviour in
    /// GameObject.all order wins, and the returned action runs later inside Engine.Frame.
    /// </summary>
    static Action Button(string name)
    {
        foreach (var behaviour in Engine.Active<MonoBehaviour>())
        {
            var method = behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (method != null)
            {
                return () => method.Invoke(behaviour, null);
            }
        }
        return null;
    }

    static void Print()
    {
        var line = SceneManager.GetActiveScene().name;
        foreach (var art in Engine.Active<SpriteRenderer>())
        {
            line += $" | {art.gameObject.name} ({art.transform.position.x:0.00}, {art.transform.position.y:0.00}) {art.sprite.name}";
        }
        foreach (var timer in Engine.Active<TextMesh>())
        {
            line += " | timer " + timer.text;
        }
        // Find skips inactive objects, so this reports whether the PauseMenu object is currently
        // active.
        if (GameObject.Find("PauseMenu") != null)
        {
            line += " | pause menu shown";
        }
        // Text sits only on GameOver, which starts inactive, so its text appears only after
        // something activates that object.
        foreach (var points in Engine.Active<Text>())
        {
            line += " | " + points.text;
        }
        Console.WriteLine(line);
    }

    static void Menu()
    {
        new GameObject("Canvas").AddComponent<MainMenu>();
    }

    static void Game()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.timerText = new GameObject("Timer").AddComponent<TextMesh>();
        var gameOver = new GameObject("GameOver");
        manager.gameOverScript = gameOver.AddComponent<GameOver>();
        manager.gameOverScript.pointsText = gameOver.AddComponent<Text>();
        // Components are added before deactivating, so GameOver stays out of Engine.Active and
        // Find until it is switched on.
        gameOver.SetActive(false);
        var pauseMenu = new GameObject("PauseMenu");
        pauseMenu.SetActive(false);
        // The Canvas holding the PauseMenu script stays active so its Update runs; the menu it
        // shows is the separate, inactive PauseMenu object.
        new GameObject("Canvas").AddComponent<PauseMenu>().pauseMenuUI = pauseMenu;
        Player<Player1>("Player1", -4);
        Player<Player2>("Player2", 4);
        // Three people at x = -2, 0 and 2, with 1×1 trigger boxes.
        for (int x = -2; x <= 2; x += 2)
        {
            var person = Place("Person", x, 0, 1, 1, true).AddComponent<Person>();
            person.neuSprite = Art("neu");
            person.infSprite = Art("inf");
            person.vaccSprite = Art("vacc");
            person.gameObject.AddComponent<SpriteRenderer>().sprite = person.neuSprite;
        }
        // The solid platform spans x from -10 to 10 just below the players; the ladder is a
        // trigger spanning y from -0.5 to 2.5 at x = -6.
        Place("Platform", 0, -1, 20, 1, false);
        Place("Ladder", -6, 1, 1, 3, true);
    }

    static void Player<T>(string tag, float x) where T : Component, new()
    {
        var o = Place(tag, x, 0, 1, 1, false);
        o.AddComponent<Rigidbody2D>();
        // dynamic lets one method fill the same-named fields on Player1 and Player2; a missing
        // field throws only at runtime, when the Game scene is laid out.
        dynamic player = o.AddComponent<T>();
        player.spriteRenderer = o.AddComponent<SpriteRenderer>();
        // The renderer and defaultSprite share one Sprite instance.
        player.spriteRenderer.sprite = player.defaultSprite = Art("default");
        player.l1Sprite = Art("l1");
        player.l2Sprite = Art("l2");
        player.l3Sprite = Art("l3");
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // A tagged object with a box collider.
    static GameObject Place(string tag, float x, float y, float width, float height, bool trigger)
    {
        // Name and tag are both set, so Find and FindGameObjectsWithTag both work; the three
        // people share the name "Person".
        var o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        var box = o.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }
}
