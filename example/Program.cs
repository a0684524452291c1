// The start: runs the game's scenes at 60 frames a second, opening on the menu, and plays the lines
// typed on standard input:
//   tap            a tap on the play area
//   click NAME     a click on the button of that object's name
//   wait SECONDS   lets that much game time pass
// After each line it prints what is on screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
var before = Wheel();
Show(before);
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    before = Wheel();
    switch (words.FirstOrDefault())
    {
        case "tap":
            Engine.Tap();
            break;
        case "click" when words.Length == 2:
            var target = GameObject.Find(words[1]);
            var button = target ? target.GetComponent<Button>() : null;
            if (button == null)
            {
                Console.WriteLine($"no button {words[1]} on screen");
                continue;
            }
            if (!Engine.Click(button))
            {
                Console.WriteLine($"{words[1]} is locked");
            }
            break;
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
            for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0; i--)
            {
                before = Wheel();
                Engine.Frame();
            }
            break;
        default:
            Console.WriteLine("commands: tap | click NAME | wait SECONDS");
            continue;
    }
    Show(before);
}

/// <summary>The wheel of this scene and its angle, to tell its turn over the next frame.</summary>
static (GameObject wheel, float angle) Wheel()
{
    var circle = GameObject.Find("Circle");
    return (circle, circle ? circle.transform.eulerAngles.z : 0);
}

/// <summary>Prints the scene, its Texts, buttons and sounds, and the wheel with what is stuck on it.</summary>
static void Show((GameObject wheel, float angle) before)
{
    Console.WriteLine($"-- scene {SceneManager.GetActiveScene().buildIndex}");
    var canvas = GameObject.Find("Canvas");
    var texts = canvas.GetComponentsInChildren<Text>().Where(t => t.gameObject.name != "Text");
    Console.WriteLine("texts: " + string.Join(", ", texts.Select(t => $"{t.gameObject.name} {t.text}")));
    var buttons = canvas.GetComponentsInChildren<Button>();
    var levels = buttons.Where(b => b.transform.Find("Text") != null).ToList();
    var others = buttons.Except(levels).Select(b => b.GetComponent<Image>() is Image icon ? $"{b.gameObject.name} [{icon.sprite?.name}]" : b.gameObject.name);
    Console.WriteLine("buttons: " + string.Join(", ", others));
    if (levels.Count > 0)
    {
        var open = levels.Where(b => b.interactable).Select(b => b.transform.Find("Text").GetComponent<Text>().text);
        Console.WriteLine($"levels open: {string.Join(" ", open)} (of {levels.Count})");
    }
    foreach (var name in new[] { "BackgroundMusic", "Music" })
    {
        var source = GameObject.Find(name)?.GetComponent<AudioSource>();
        if (source != null && source.clip != null)
        {
            Console.WriteLine($"sound: {source.clip.name} {(source.enabled && source.isPlaying ? "playing" : "off")}");
        }
    }
    var circle = GameObject.Find("Circle");
    if (!circle)
    {
        return;
    }
    float angle = circle.transform.eulerAngles.z;
    float turn = before.wheel == circle ? Scenes.Degrees(angle - before.angle) : 0;
    Console.WriteLine($"wheel at {angle:0}°, turning {turn * 60:0}°/s");
    var items = circle.GetComponentsInChildren<CircleCollider2D>()
        .Select(c => (angle: Scenes.AngleFromLanding(c.transform),
            kind: c.tag == "apple" ? "apple" : c.GetComponent<MonoBehaviour>() != null ? "knife" : "obstacle"))
        .OrderBy(i => i.angle);
    Console.WriteLine("on the wheel, degrees from the landing point: " + string.Join(", ", items.Select(i => $"{i.kind} {i.angle:0}")));
    var camera = Camera.main;
    Console.WriteLine($"camera size {camera.orthographicSize:0.00}, background {camera.backgroundColor.r:0.00} {camera.backgroundColor.g:0.00} {camera.backgroundColor.b:0.00}");
}
