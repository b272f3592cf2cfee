// The start's commands, one a line: tap NAME, tap X Y, click X Y, key K, wait S, show, show NAME.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Splitting drops repeated spaces. A blank line gives no words, so FirstOrDefault is null and the
/// first case does nothing.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null: break;
            // Three words means tap X Y at a screen point, and two means tap NAME at the object's
            // centre. A missing argument throws IndexOutOfRangeException, which the start prints.
            case "tap" when words.Length == 3: Engine.Tap(Point(words)); break;
            case "tap": Engine.Tap(Centre(words[1])); break;
            case "click": Engine.Click(Point(words)); break;
            // Parsing ignores case, so key escape and key Escape name the same KeyCode; an unknown
            // name throws ArgumentException.
            case "key": Engine.Key(Enum.Parse<KeyCode>(words[1], true)); break;
            // Engine.Run turns seconds into frames at sixty a second, so wait 0.5 runs 30 frames.
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show" when words.Length == 2: Show(Find(words[1])); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Invariant culture keeps the decimal point a dot whatever the machine's locale.
    /// </summary>
    static Vector2 Point(string[] words) => new(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));

    static Vector2 Centre(string name)
    {
        var at = Find(name).transform.position;
        // Positions of GUI elements are in viewport units, so scaling by the screen gives pixels:
        // x 0.5 on a screen 800 wide gives 400.
        return new Vector2(at.x * Screen.width, at.y * Screen.height);
    }

    /// <summary>
    /// Engine.Find prefers an active object of that name; if no object has it, this throws
    /// ArgumentException.
    /// </summary>
    static GameObject Find(string name) => Engine.Find(name) ?? throw new ArgumentException("no object named " + name);

    // The scene, then each element that shows, then the car and the road where there are.
    static void Show()
    {
        Console.WriteLine($"scene {Engine.scene} timeScale {Time.timeScale}");
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
            if (o.GetComponent<GUIElement>() is { enabled: true } element)
                Console.WriteLine($"  {o.name}: {(element is GUIText text ? text.text : ((GUITexture)element).texture?.name)}");
        var car = Engine.Objects.Select(o => o.GetComponent<player>()).FirstOrDefault(p => p != null);
        if (car != null)
            Console.WriteLine($"car at {car.transform.position} speed {car.speed} score {GameControl.score}; road pieces: {RoadPieces()}");
    }

    /// <summary>
    /// Prefab originals are taken out of Engine.Objects, so this counts only the road pieces in the
    /// scene.
    /// </summary>
    public static int RoadPieces() => Engine.Objects.Count(o => o.GetComponent<DestroyObject>() != null);

    static void Show(GameObject o)
    {
        var t = o.transform;
        Console.WriteLine($"{o.name} active {o.activeInHierarchy} position {t.position} euler {t.eulerAngles} scale {t.localScale}");
        foreach (var material in o.GetComponent<Renderer>()?.materials ?? new Material[0]) Console.WriteLine("  material " + material);
        if (o.GetComponent<Animation>() is { } animation) Console.WriteLine("  animation " + animation);
    }
}
