/*
 * Turns each typed line into one action on the running game, followed by a frame. Run dispatches
 * on the first word. For object commands, Find resolves a slash path, then Act presses a button,
 * sends a pointer event, sets a dropdown or calls a method by reflection. Frame mirrors the
 * Player's Attack flag onto HitEnemy before Engine.Frame, and Show prints active objects under the
 * paths that Find accepts.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Passes typed input on to the game, one command a line, as the Unity player passes on touches,
/// keys and the events wired in a scene.
/// </summary>
public static class Commands
{
    /// <summary>One frame; before it, HitEnemy shows while the Player's Animator has Attack set, as the attack clip does.</summary>
    public static void Frame()
    {
        // In scenes without a Player, GameObject.Find gives null and the mirroring is skipped.
        var player = GameObject.Find("Player");
        if (player != null)
            player.transform.Find("HitEnemy").gameObject.SetActive(player.GetComponent<Animator>().GetBool("Attack"));
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // At sixty frames a second, 0.5 seconds gives 30 frames, and zero or less gives none.
        for (var frame = 0; frame < Math.Round(seconds * 60); frame++)
            Frame();
    }

    /// <summary>An active object by its path from the scene's root, such as "Level/HUD/BtnSave".</summary>
    public static GameObject Find(string path)
    {
        // Only the first slash splits: "Level/HUD/BtnSave" gives the root "Level" and leaves
        // "HUD/BtnSave" for Transform.Find.
        var parts = path.Split('/', 2);
        var root = Engine.Roots.FirstOrDefault(go => go.name == parts[0]);
        var found = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
        // An object inside a hidden panel gives null, which Run reports as not active.
        return found != null && found.gameObject.activeInHierarchy ? found.gameObject : null;
    }

    /// <summary>Runs one command, then a frame; false on quit.</summary>
    public static bool Run(string line)
    {
        // A blank line leaves no words, so the null case returns without a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return true;
                case "quit":
                    return false;
                // show and wait skip the trailing frame, because Wait has already stepped its own.
                case "show":
                    Show();
                    return true;
                case "wait":
                    Wait(Number(words[1]));
                    return true;
                case "stick":
                    // Takes the first Joystick under any root, inactive ones included; when there
                    // is none, this throws InvalidOperationException, which is caught below.
                    Engine.Roots.Select(root => root.GetComponentInChildren<Joystick>(true)).First(joystick => joystick != null)
                        .SetInput(Number(words[1]), Number(words[2]));
                    break;
                case "axis":
                    Input.SetAxis("Horizontal", Number(words[1]));
                    Input.SetAxis("Vertical", Number(words[2]));
                    break;
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "click":
                case "down":
                case "up":
                case "pick":
                case "call":
                    var go = Find(words[1]);
                    if (go == null)
                    {
                        Console.WriteLine("no active object at " + words[1]);
                        return true;
                    }
                    Act(go, words);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    return true;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException
            || e is InvalidOperationException || e is NullReferenceException)
        {
            // A missing word, a bad number, an unknown key, an absent component or an absent
            // method lands here, and no frame runs. Exceptions from the frame itself are outside
            // the try.
            Console.WriteLine("cannot do: " + line);
            return true;
        }
        // Taken before the frame so that a scene loaded by the command can be detected after it.
        var scene = SceneManager.GetActiveScene().buildIndex;
        Frame();
        // A scene loaded in that frame gets its first frame too, as it would before the player draws it.
        if (SceneManager.GetActiveScene().buildIndex != scene)
            Frame();
        return true;
    }

    private static void Act(GameObject go, string[] words)
    {
        switch (words[0])
        {
            case "click":
                go.GetComponent<Button>().onClick.Invoke();
                break;
            case "down":
                go.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
                break;
            case "up":
                go.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                break;
            case "pick":
                // "pick Menu/Settings/DropdownMusic 1" sets that dropdown's value to 1.
                go.GetComponent<Dropdown>().value = int.Parse(words[2]);
                break;
            default:
                // "Type.Method" gives the component's class name and the public method name; a
                // word with no dot throws IndexOutOfRangeException, which Run catches.
                var names = words[2].Split('.');
                var component = go.GetComponents<Component>().First(c => c.GetType().Name == names[0]);
                // A missing method gives null, so Invoke throws NullReferenceException, which is
                // also caught.
                var method = component.GetType().GetMethod(names[1]);
                // A fourth word becomes the single int argument, so "call PATH Type.Method 3"
                // calls Method(3).
                method.Invoke(component, words.Length > 3 ? new object[] { int.Parse(words[3]) } : null);
                break;
        }
    }

    /// <summary>
    /// Invariant culture keeps "0.5" a half on any locale.
    /// </summary>
    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, time scale {Time.timeScale}, audio {(AudioListener.pause ? "paused" : "on")}");
        foreach (var root in Engine.Roots)
            Show(root.transform, root.name);
    }

    private static void Show(Transform t, string path)
    {
        // An inactive object is skipped with its whole subtree, so every printed path is one that
        // Find can reach.
        if (!t.gameObject.activeSelf)
            return;
        var line = path + " " + t.position;
        foreach (var component in t.gameObject.GetComponents<Component>())
        {
            line += component switch
            {
                Text text => " \"" + text.text + "\"",
                Image image => $" image {image.sprite?.name} {(image.enabled ? "on" : "off")} fill {image.fillAmount:0.00} {image.color}",
                Dropdown dropdown => " [" + string.Join("|", dropdown.options.Select(option => option.text)) + "] " + dropdown.value,
                Animator animator => " " + string.Join(" ", animator.values.Select(value => value.Key + "=" + value.Value)),
                VariableJoystick joystick => " mode " + joystick.joystickType,
                AudioSource source => $" {source.clip?.name} {(source.isPlaying ? "playing" : "stopped")} pitch {source.pitch:0.00}",
                SpriteRenderer sprite => " " + sprite.color,
                _ => ""
            };
        }
        Console.WriteLine(line);
        for (var i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
