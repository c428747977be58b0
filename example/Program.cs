// The program's start. It does the Unity host's part: it builds the scenes (Scenes.cs), runs the
// frames, and turns the commands read from standard input into a player's clicks (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;

Scenes.Start();
Frames();
string line;
while (!Engine.Quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith('#')) continue;
    Console.WriteLine("> " + line.Trim());
    // The unwrap matters for clicks: MethodInfo.Invoke wraps whatever the called method throws in
    // a TargetInvocationException. A line with too few words also lands here, as an
    // IndexOutOfRangeException.
    try { Run(words); }
    catch (Exception e) { Console.WriteLine("failed: " + (e.InnerException ?? e).Message); }
}

// A scene loads at the end of a frame and starts in the next, so each action is followed by two.
static void Frames()
{
    Engine.Frame();
    Engine.Frame();
}

static void Run(string[] words)
{
    switch (words[0])
    {
        // Engine.Run rounds the seconds to whole 0.02 s frames, so "wait 1" runs 50 frames and
        // "wait 0.01" may run none.
        case "wait": Engine.Run(Number(words[1])); break;
        case "look": Look(); break;
        // Any word other than "on" turns filling off.
        case "fill": MoPub.Fills = words[1] == "on"; break;
        case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
        case "axis": CnInputManager.SetAxis(words[1], Number(words[2])); break;
        case "enter":
            // The first name is the trigger object and the second is the object whose Collider
            // enters it; both must be active.
            Engine.Trigger(Find(words[1]), Find(words[2]).GetComponent<Collider>() ?? throw new Exception(words[2] + " has no collider"));
            Frames();
            break;
        case "set":
            // Takes the first component, in the order components were added, that has a public
            // field of exactly that name. The text is converted with invariant culture, so "set
            // Timer Minutes 2" sets the TimeCounter's Minutes to 2.
            var field = Find(words[1]).GetComponents().Select(c => (c, f: c.GetType().GetField(words[2]))).FirstOrDefault(p => p.f != null);
            if (field.f == null) throw new Exception($"{words[1]} has no {words[2]}");
            field.f.SetValue(field.c, Convert.ChangeType(words[3], field.f.FieldType, CultureInfo.InvariantCulture));
            Frames();
            break;
        default:
            // Anything else is a click. For example, "WeaponsManager SelectPrimary 2" finds the
            // active WeaponsManager object and takes its first component with a public instance
            // SelectPrimary of one parameter. It converts "2" to int, calls the method, then gives
            // the scene two frames.
            var args = words.Skip(2).ToArray();
            var click = Find(words[0]).GetComponents()
                .Select(c => (c, m: c.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance)))
                .FirstOrDefault(p => p.m != null && p.m.GetParameters().Length == args.Length);
            if (click.m == null) throw new Exception($"{words[0]} has no {words[1]} taking {args.Length} argument(s)");
            click.m.Invoke(click.c, click.m.GetParameters()
                .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            Frames();
            break;
    }
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// Only active objects are found, and when names repeat the first in hierarchy order wins. An
// object under a hidden parent can therefore be neither clicked nor set.
static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active object " + name);

// What the screen shows: each active object in hierarchy order with what it shows or holds.
static void Look()
{
    Console.WriteLine($"scene {Engine.Scene}, time scale {Time.timeScale}");
    foreach (var obj in Engine.All().Where(o => o.activeInHierarchy))
    {
        int depth = 0;
        for (var t = obj.transform.parent; t != null; t = t.parent) depth++;
        var shows = obj.GetComponents().Select(Describe).Where(s => s != null).ToList();
        Console.WriteLine(new string(' ', 2 * depth) + obj.name + (shows.Count > 0 ? ": " + string.Join(", ", shows) : ""));
    }
}

// Arms are tried in order and the first matching type wins. A Transform shows its position only
// when it is not zero and its rotation only when it is not the identity. When both are default it
// gives null, so the object's line stays bare.
static string Describe(Component c) => c switch
{
    Text text => $"\"{text.text}\"",
    Slider slider => $"slider {slider.value}",
    AudioSource audio => $"volume {audio.volume}, {(audio.isPlaying ? "playing" : "stopped")}, played {audio.plays} times",
    CharacterHealth health => $"health {health.Health}" + (health.IsTakingDamage ? ", taking damage" : ""),
    CharacterMotor motor => (motor.IsAlive ? "alive" : "dead") + (motor.Weapon > 0 ? $", weapon slot {motor.Weapon}" : "")
        + (motor.Weapons.Any(w => w.Item != null) ? ", slots " + string.Join(" and ", motor.Weapons.Select(w => w.Item?.name)) : ""),
    ThirdPersonController controller => $"grenades thrown {controller.GrenadesThrown}",
    ThirdPersonCamera camera => "crosshair " + (camera.IsCrosshairEnabled ? "on" : "off"),
    AIFire fire => fire.enabled ? "firing" : "holding fire",
    SWS.splineMove mover => $"on {mover.pathContainer?.gameObject.name ?? "no path"}, speed {mover.speed}, gone {mover.distance:0.#}",
    SkinnedMeshRenderer mesh => mesh.enabled ? "mesh shown" : "mesh hidden",
    Transform t => string.Join(", ", new[] {
        t.position.Equals(default(Vector3)) ? null : "at " + t.position,
        t.rotation.Equals(new Quaternion(0, 0, 0, 1)) ? null : "turned " + t.rotation }.Where(s => s != null)) is { Length: > 0 } s ? s : null,
    _ => null,
};
