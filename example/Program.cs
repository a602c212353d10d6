// Plays the engine's part: builds the scenes and turns typed lines into frames, touches, contacts and clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the menu first, then reads one command per console line and, after each, prints the active
/// scene's name with its active objects, followed by every saved pref.
/// </summary>
public static class Program
{
    static void Main()
    {
        build();
        SceneManager.LoadScene(0);
        // The first pass runs the empty line, which matches no command, so it only prints the
        // freshly loaded menu; the loop stops when ReadLine gives null at the end of input.
        for (string typed = ""; typed != null; typed = Console.ReadLine())
        {
            line(typed);
            Console.WriteLine($"[{SceneManager.GetActiveScene().name}] " + string.Join(", ", GameObject.all.Where(g => g.activeInHierarchy).Select(describe)));
            Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        }
    }

    // build order: 0 the menu, 1 a blank place-holder, 2 to 9 levels 1 to 8
    public static void build()
    {
        // Index 1 builds no objects at all.
        SceneManager.scenes = new() { ("menu", build_menu), ("blank", () => { }) };
        for (int level = 1; level <= 8; level++)
        {
            // A copy per pass: otherwise the lambdas would share the loop variable and, run after
            // the loop, all build level 9.
            int current = level;
            SceneManager.scenes.Add(("level " + level, () => build_level(current)));
        }
    }

    static GameObject make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag, activeSelf = active };
        go.transform.parent = parent?.transform;
        return go;
    }

    static Text text(string name)
    {
        var t = make(name).AddComponent<Text>();
        t.text = "0";
        return t;
    }

    static void build_menu()
    {
        var canvas = make("canvas").AddComponent<canvas_script>();
        canvas.max_scene_count = 8;
        canvas.coin_count_text = text("coins");
        canvas.pass_layer = make("pass layer");
    }

    static void build_level(int level)
    {
        var control = make("control");
        control.AddComponent<AudioSource>();
        var scene = control.AddComponent<scene_control>();
        scene.current_scene = level;
        scene.start_text = text("title");
        // The panel starts inactive, so its four children count as hidden even though each has
        // activeSelf set.
        var panel = scene.show_object = make("panel", active: false);
        scene.pause_img = make("pause", panel);
        scene.good_pass_png = make("good pass", panel);
        scene.death_png = make("death", panel);
        scene.close_button = make("close", panel);
        scene.player_object = make("player");
        scene.player_object.AddComponent<Rigidbody2D>();
        var hero = scene.player_object.AddComponent<player>();
        hero.speed = 2;
        hero.coin_count_text = text("coins");
        hero.scene_main_control_object = control;
        foreach (var name in new[] { "coin1", "coin2" })
        {
            var go = make(name, tag: "coin");
            go.AddComponent<Renderer>();
            go.AddComponent<Collider2D>();
            go.AddComponent<coin>().coin_1 = go.AddComponent<AudioSource>();
            go.GetComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
        }
        var mob = make("mob", tag: "mob");
        mob.AddComponent<Collider2D>();
        mob.AddComponent<Animator>();
        mob.AddComponent<mob_script>().audio_1 = mob.AddComponent<AudioSource>();
        make("flash", mob, active: false);
        // Both children start inactive, so neither shows nor can be hit until something activates
        // them; the blast is tagged mob_exp.
        make("blast", mob, "mob_exp", false).AddComponent<Collider2D>();
        make("pass", tag: "pass").AddComponent<Collider2D>();
        if (level == 1)
        {
            make("help").AddComponent<help_sprite>();
        }
    }

    /// <summary>
    /// Only active objects count, so hit cannot reach a hidden or destroyed one; with duplicate
    /// names the first in the list wins.
    /// </summary>
    static GameObject find(string name) => GameObject.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    // click METHOD, touch DX DY, hit NAME or wait SECONDS
    public static void line(string typed)
    {
        // The first word picks the command and the rest, joined back with single spaces, is its
        // argument; an empty or unknown command falls through the switch and does nothing.
        var words = typed.Split(' ');
        string arg = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                // ToList copies the list because a handler may load a scene, which clears it; Any
                // stops at the first object with a receiver, so one click reaches one object only.
                if (!GameObject.all.ToList().Any(g => g.SendMessage(arg)))
                {
                    Console.WriteLine("no script has " + arg);
                }
                break;
            case "touch":
                var delta = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                // A zero delta counts as a stationary touch and anything else as a moved one; both
                // numbers must parse, or float.Parse throws.
                var phase = delta.x == 0 && delta.y == 0 ? TouchPhase.Stationary : TouchPhase.Moved;
                // The touch lasts for exactly one 0.02 s frame and is cleared before the next
                // command.
                Input.touches = new[] { new Touch { phase = phase, deltaPosition = delta } };
                Time.frame(0.02f);
                Input.touches = new Touch[0];
                break;
            case "hit":
                var target = find(arg)?.GetComponent<Collider2D>();
                // The target needs an enabled Collider2D, and the player must be active to receive
                // the contact.
                if (target?.enabled != true || find("player")?.SendMessage("OnTriggerEnter2D", target) != true)
                {
                    Console.WriteLine("nothing happens: the player can't touch " + arg);
                }
                break;
            case "wait":
                // Counts down in 0.02 s frames; the small threshold absorbs rounding, so wait 0.4
                // runs 20 frames rather than 21, and zero or a negative value runs none.
                for (double t = float.Parse(arg); t > 0.0001; t -= 0.02)
                {
                    Time.frame(0.02f);
                }
                break;
        }
    }

    static string describe(GameObject g)
    {
        var t = g.GetComponent<Text>();
        var body = g.GetComponent<Rigidbody2D>();
        // Shows the name, then the Text in quotes and the body's velocity where the object has
        // them.
        return g.name + (t != null ? $" \"{t.text}\"" : "") + (body != null ? " " + body.velocity : "");
    }
}
