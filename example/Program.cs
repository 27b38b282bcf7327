// The start: loads the GamePlay scene, then does the engine's part for the player, one command a line
// from standard input (README lists them). End of input ends it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The first word picks the command and the word count must match exactly, so extra or missing
    /// words make it unknown.
    /// </summary>
    public static void Main()
    {
        Scene.Load();
        Console.WriteLine("GamePlay loaded. Commands: run SECONDS, tap, send OBJECT METHOD, rate rate|decline|remind, show");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Parsed with the invariant culture, so 0.5 works in any locale; Run rounds seconds
            // over frameTime to whole frames, so 1 gives 50 frames and 0.005 gives none.
            if (words[0] == "run" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Run(seconds);
                Console.WriteLine($"ran {seconds} s");
            }
            else if (words[0] == "tap" && words.Length == 1)
            {
                // The touch is seen only by the next frame's scripts and is cleared at that
                // frame's end, so the frame runs here at once.
                Engine.Touch();
                Engine.Step();
                Console.WriteLine("tapped");
            }
            else if (words[0] == "send" && words.Length == 3)
                Send(words[1], words[2]);
            else if (words[0] == "rate" && words.Length == 2 && new[] { "rate", "decline", "remind" }.Contains(words[1]))
            {
                // The answer stays set until another rate command, so every later prompt gets it,
                // not just the next one.
                UniRate.Instance.answer = words[1];
                Console.WriteLine($"the next rating prompt is answered: {words[1]}");
            }
            else if (words[0] == "show" && words.Length == 1)
                Show();
            else
                Console.WriteLine($"unknown command: {line}");
        }
    }

    /// <summary>A button click or an animation event, in the next frame; InstanceEffect is given the object's position.</summary>
    static void Send(string name, string method)
    {
        // Prefabs are out of Engine.objects, so only scene objects match; when several active ones
        // share the name, the earliest made wins.
        GameObject go = Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (go == null)
            Console.WriteLine($"no active object named {name}");
        else if (!go.GetComponents<MonoBehaviour>().Any(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
            Console.WriteLine($"{name} has no method {method}");
        else
        {
            // Delivered as the frame's input, before the updates; if no script takes the message
            // without arguments, it is sent again with the object's position as the one argument.
            Engine.Step(() => { if (!Engine.SendAll(go, method)) Engine.SendAll(go, method, go.transform.position); });
            Console.WriteLine($"sent {method} to {name}");
        }
    }

    static void Show()
    {
        foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null)) Print(go, "");
        GameManager game = GameManager.GetInstance();
        Console.WriteLine($"meter {game.iMeter}, coins {game.iCoin}, kills {game.iCountEnemyKilled}, pause {game.isPause}, music {game.isMusic}, sound {game.isSound}, time scale {Time.timeScale}");
        Console.WriteLine("saved: " + string.Join(", ", ES2.All().Select(p => p.Key + "=" + p.Value)));
        Console.WriteLine("sounds since the last show: " + string.Join(", ", AudioSource.played));
        AudioSource.played.Clear();
        // banner1 stays null until AdsController.Start has run in a frame, and until then it reads
        // as hidden.
        Console.WriteLine($"interstitials {SA_Singleton<AndroidAdMobController>.instance.interstitialsShown}, banner {(AdsController.banner1?.visible == true ? "up" : "hidden")}, rating prompts {UniRate.Instance.prompts}");
    }

    static void Print(GameObject go, string indent)
    {
        if (!go.activeInHierarchy) return;
        Console.WriteLine($"{indent}{go.name} {go.transform.position} {go.tag}{string.Concat(go.GetComponents<Component>().Select(Part))}");
        // Children are found by scanning Engine.objects, so they print in the order they were
        // made.
        foreach (GameObject child in Engine.objects.Where(g => g.transform.parent == go.transform).ToList()) Print(child, indent + "  ");
    }

    /// <summary>
    /// The first matching arm wins, so a component that fits several types shows only the first; a
    /// dead enemy shows dead even if it is still attacking.
    /// </summary>
    static string Part(Component c) => c switch
    {
        tk2dTextMesh t => $" text \"{t.shown}\" alpha {t.color.a:0.00} scale {t.scale.x:0.0}",
        tk2dSprite s => $" sprite {s.spriteName}",
        Renderer r => $" renderer {(r.enabled ? "on" : "off")} {r.sortingLayerName}/{r.sortingOrder}",
        Collider2D k => $" collider {(k.enabled ? "on" : "off")}",
        Animator a => $" triggers [{string.Join(" ", a.triggers)}]",
        EnemyController e => e._bIsDie ? " dead" : e._bIsAttack ? " attacking" : "",
        _ => ""
    };
}
