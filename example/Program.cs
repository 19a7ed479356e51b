// The start: plays Unity's part for the game. It loads level 0, then reads typed lines until input ends,
// each line one step (the README lists them); frames run at a fixed step of 0.02 s.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Levels are registered before the first load, then input is read line by line until it ends.
    /// Blank lines and lines starting with # are skipped without echo, and each other line is
    /// echoed after "&gt; " before it runs.
    /// </summary>
    public static void Main()
    {
        Levels.Register();
        Host.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Step returns false for an unknown first word.
                if (!Step(words)) Console.WriteLine("can't read that line; skipped");
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("can't read that line (" + e.Message + "); skipped");
            }
        }
    }

    /// <summary>
    /// Invariant culture, so a decimal point is read as in 0.5 whatever the machine's locale.
    /// </summary>
    static float F(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// A missing object throws ArgumentException, so the line is reported and skipped rather than
    /// ending the run.
    /// </summary>
    static GameObject Find(string name) => Host.Find(name) ?? throw new ArgumentException("no object " + name);

    static bool Step(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Levels.Run(F(w[1]));
                return true;
            case "hold":
                // Keys are joined by +, as in W+D, and matched to KeyCode ignoring case. They are
                // held for the given seconds and released, then one more frame runs so the release
                // is seen.
                var keys = w[1].Split('+').Select(k => Enum.Parse<KeyCode>(k, true)).ToArray();
                foreach (var k in keys) Input.SetKey(k, true);
                Levels.Run(F(w[2]));
                foreach (var k in keys) Input.SetKey(k, false);
                Host.Frame(Levels.Step);
                return true;
            case "send":
                // An optional third word is sent as an int argument; without it the message goes
                // with null.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
                return true;
            case "hit":
                // Strength defaults to 1 when left out.
                Host.Collide(Find(w[1]), Find(w[2]), w.Length > 3 ? F(w[3]) : 1f);
                return true;
            case "enter":
            case "exit":
                Host.Trigger(Find(w[1]), Find(w[2]), w[0] == "enter");
                return true;
            case "type":
                (Find(w[1]).GetComponent<InputField>() ?? throw new ArgumentException(w[1] + " has no input field")).text = string.Join(" ", w.Skip(2));
                return true;
            case "touch":
                // Puts finger id down at screen point (x, y) or moves it there; lift removes it.
                Input.SetTouch(int.Parse(w[1]), new Vector2(F(w[2]), F(w[3])));
                return true;
            case "lift":
                Input.SetTouch(int.Parse(w[1]), null);
                return true;
            case "load":
                Application.LoadLevel(int.Parse(w[1]));
                // One frame runs after the load, as after a hold.
                Host.Frame(Levels.Step);
                return true;
            case "show":
                Show(Find(w[1]), "");
                return true;
        }
        return false;
    }

    // The screen: an object, its components' state and its children.
    static void Show(GameObject g, string indent)
    {
        var t = g.transform;
        Console.WriteLine($"{indent}{g.name}{(g.activeSelf ? "" : " (hidden)")} at {t.position} scale {t.localScale} turn {t.eulerAngles}"
            + (t.parent == null ? "" : " under " + t.parent.name));
        foreach (var text in g.GetComponents<Component>().Select(Describe).Where(s => s != null))
            Console.WriteLine(indent + "  - " + text);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, indent + "  ");
    }

    static string Describe(Component c)
    {
        // The cases are tried in order, so the specific types come before the MonoBehaviour
        // fallback. A component matching no case gives null and is left out.
        switch (c)
        {
            case Image i: return $"Image {i.color}";
            case Text x: return $"Text \"{x.text}\" {x.color} size {x.fontSize}";
            case InputField f: return $"InputField \"{f.text}\"";
            case TextMesh m: return $"TextMesh \"{m.text}\" {m.color}";
            case Renderer r: return $"Renderer {r.material.color}";
            case ParticleSystem p: return $"Particles rate {p.emissionRate} emitted {p.particleCount}";
            case Rigidbody b: return $"Rigidbody velocity {b.velocity} kinematic {b.isKinematic} asleep {b.IsSleeping()}";
            case Collider k: return $"{k.GetType().Name} {(k.enabled ? "on" : "off")}";
            case Animator a: return $"Animator {(a.enabled ? "on" : "off")} {a}";
            case MonoBehaviour m:
                // Only public fields declared on the script's own class, static ones included, and
                // only primitives, strings and Unity objects; a null value prints as none.
                var fields = m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
                return m.GetType().Name + " " + string.Join(" ", fields.Select(f => $"{f.Name}={f.GetValue(f.IsStatic ? null : m) ?? "none"}"));
        }
        return null;
    }
}
