using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host does the engine's part: it loads the menu, then reads a command a line and prints what the screen shows.
const float Frame = 0.02f;
string[] panels = { "optionPanel", "infopanel", "soundLine", "soundlinee", "waveText", "redPanel", "GameOverPanel", "pausepanel" };
string[] shown = { "player", "e1", "Player", "Main Camera", "Enemy", "Bullet", "HealthPack", "AmmoPack" };
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

Scenes.Register();
// A scene loads at the end of a frame and starts in the next, so loading and clicks run two frames.
SceneManager.LoadScene("MainMenu");
Engine.Step(Frame);
Engine.Step(Frame);
Show();
while (!Application.quitRequested)
{
    Console.Write("> ");
    string[] words = Console.ReadLine()?.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words == null) break;
    int frames = 1;
    if (words is ["click", string method] && Engine.Components<MonoBehaviour>().FirstOrDefault(b => Button(b, method) != null) is MonoBehaviour target)
    {
        Button(target, method).Invoke(target, null);
        frames = 2;
    }
    else if (words is ["key", "Space" or "Alpha1" or "Alpha2"])
        Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
    else if (words is ["axis", "Horizontal" or "Vertical", "-1" or "0" or "1"])
        Input.axes[words[1]] = int.Parse(words[2]);
    else if (words is ["wait", string time] && float.TryParse(time, out float seconds))
        frames = (int)Math.Round(seconds / Frame);
    else
    {
        Console.WriteLine("unknown command: " + string.Join(' ', words) + " (click METHOD, key Space|Alpha1|Alpha2, axis Horizontal|Vertical -1|0|1, wait SECONDS)");
        continue;
    }
    for (int i = 0; i < frames; i++) Engine.Step(Frame);
    Show();
}
// Closing the game saves its prefs, as quitting does.
Application.Quit();

MethodInfo Button(MonoBehaviour b, string method) =>
    b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);

void Show()
{
    var live = Engine.Live();
    Console.WriteLine($"[{SceneManager.GetActiveScene().name}] panels: {string.Join(", ", live.Where(g => panels.Contains(g.name)).Select(g => g.name))}");
    Console.WriteLine("  " + string.Join(" | ", Engine.Components<Text>().Select(t => $"{t.gameObject.name}: {t.text?.Replace('\n', ' ')}")
        .Concat(Engine.Components<Slider>().Select(s => $"{s.gameObject.name}: {s.value}"))));
    Console.WriteLine("  " + string.Join("  ", live.Where(g => shown.Contains(g.name)).Select(g => $"{g.name} ({g.transform.position.x:0.0}, {g.transform.position.y:0.0})")));
}
