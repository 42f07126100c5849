/*
 * Runs a session driven by typed lines. Start resets the engine, registers the level builders in
 * build order (Intro, then Level twice), requests level 0 and loads it at once through EndOfFrame;
 * Main then hands each input line to Run. Command turns the words into axis or button input, frame
 * advancing, simulated contacts, messages or a printed state line, and Run prints unknown shapes
 * and exceptions instead of stopping. During a wait each 1/60 s frame is followed by Animate,
 * which stands in for the player's animation events and keeps step_time across frames.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the first level, turns typed commands into input, time and contacts,
/// fires the player's animation events and shows objects.
/// </summary>
public static class Game
{
    static readonly string[] buttons = { "Jump", "Fire1", "Fire2", "Accept" };
    static float step_time;

    public static void Main()
    {
        Start(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start(TextWriter output)
    {
        // Float parsing and number printing use the current culture, so switching to the invariant
        // one makes "0.5" parse and print with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.output = output;
        Engine.levels.Add(Levels.Intro);
        Engine.levels.Add(Levels.Level);
        // Index 2 runs the same builder as index 1, so the third level repeats the second's
        // layout.
        Engine.levels.Add(Levels.Level);
        Application.LoadLevel(0);
        // LoadLevel only records the index; EndOfFrame performs the load and the Start broadcast,
        // so level 0 exists before the first command.
        Engine.EndOfFrame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line yields no words and is ignored; a parse failure or a missing object
            // throws and is printed as an error, and the session goes on.
            if (words.Length > 0 && !Command(words))
                Engine.output.WriteLine("unknown command: " + line);
        } catch (Exception e)
        {
            Engine.output.WriteLine("error: " + e.Message);
        }
    }

    static bool Command(string[] words)
    {
        switch (words[0], words.Length)
        {
            case ("axis", 3) when words[1] == "Horizontal":
                Input.SetAxis(words[1], float.Parse(words[2]));
                return true;
            case ("down", 2) when buttons.Contains(words[1]):
            case ("up", 2) when buttons.Contains(words[1]):
                Input.SetButton(words[1], words[0] == "down");
                return true;
            case ("wait", 2):
                // Seconds become frames at 60 per second, rounded: wait 0.5 gives 30 frames, wait
                // 2 gives 120, and zero or a negative value gives none.
                for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0; frames--)
                {
                    Engine.Frame();
                    Animate();
                }
                return true;
            case ("enter", 3):
                return Contact("OnTriggerEnter2D", words, false);
            case ("stay", 3):
                return Contact("OnTriggerStay2D", words, false);
            case ("exit", 3):
                return Contact("OnTriggerExit2D", words, false);
            case ("hit", 3):
                return Contact("OnCollisionEnter2D", words, true);
            case ("send", 3):
                Find(words[1]).SendMessage(words[2]);
                // EndOfFrame applies any destroy that is due now and any level load the message
                // requested, without waiting for a frame.
                Engine.EndOfFrame();
                return true;
            case ("show", 2):
                Show(Find(words[1]));
                return true;
        }
        return false;
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (!found)
            throw new ArgumentException("there is no object " + name);
        return found;
    }

    /// <summary>
    /// Sends the contact to the scripts of both objects, unless a collider is disabled or an object
    /// is inactive.
    /// </summary>
    static bool Contact(string message, string[] words, bool collision)
    {
        GameObject a = Find(words[1]);
        GameObject b = Find(words[2]);
        Collider2D ca = a.GetComponent<Collider2D>();
        Collider2D cb = b.GetComponent<Collider2D>();
        if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
        {
            Engine.output.WriteLine("no contact: " + a.name + " or " + b.name + " has no active collider");
            return true;
        }
        // Each side gets the other's collider, wrapped in a Collision2D for hit: enter player sign
        // sends OnTriggerEnter2D with the sign's collider to the player's scripts, and with the
        // player's collider to the sign's scripts.
        a.SendMessage(message, collision ? new Collision2D(cb) : cb);
        b.SendMessage(message, collision ? new Collision2D(ca) : ca);
        Engine.EndOfFrame();
        return true;
    }

    /// <summary>
    /// The player's animation clips: "throw" calls ThrowSpear, "shield_attack" ShieldBash, and
    /// running on the ground calls Step every 0.3 s.
    /// </summary>
    static void Animate()
    {
        GameObject gfx = GameObject.Find("gfx");
        if (!gfx || !gfx.activeInHierarchy)
            return;
        Animator anim = gfx.GetComponent<Animator>();
        if (anim.GetBool("throw"))
        {
            // The trigger is read as a bool and cleared before the message goes out, so one
            // SetTrigger gives one ThrowSpear, and a trigger set again inside the handler
            // survives.
            anim.ResetTrigger("throw");
            gfx.SendMessage("ThrowSpear");
        }
        if (anim.GetBool("shield_attack"))
        {
            anim.ResetTrigger("shield_attack");
            gfx.SendMessage("ShieldBash");
        }
        // Running on the ground adds 1/60 s each frame, so Step comes about every 18 frames; any
        // other state zeroes the count, and resetting to 0 drops the excess over 0.3.
        step_time = anim.GetBool("running") && !anim.GetBool("airborn") ? step_time + Time.deltaTime : 0f;
        if (step_time >= 0.3f)
        {
            step_time = 0f;
            gfx.SendMessage("Step");
        }
    }

    static void Show(GameObject obj)
    {
        Transform t = obj.transform;
        string line = obj.name + ": position " + t.position + ", scale " + t.localScale + ", angle " + t.localEulerAngles.z.ToString("0.#");
        if (obj.GetComponent<Rigidbody2D>())
            line += ", velocity " + obj.GetComponent<Rigidbody2D>().velocity;
        foreach (Animator anim in obj.GetComponents<Animator>())
            line += ", animator" + string.Concat(anim.parameters.Select(p => " " + p.Key + "=" + p.Value));
        // A SpriteRenderer prints its sprite name and alpha; any other renderer prints the red
        // part of its material's _TintColor.
        foreach (Renderer r in obj.GetComponents<Renderer>())
            line += ", renderer " + (r.enabled ? "on" : "off") + (r is SpriteRenderer s ? " sprite " + (s.sprite ? s.sprite.name : "none") + " alpha " + s.color.a.ToString("0.##") : " tint " + r.material.GetColor("_TintColor").r.ToString("0.##"));
        foreach (Graphic g in obj.GetComponents<Graphic>())
            line += (g is Text text ? ", text \"" + text.text + "\"" : ", image") + " alpha " + g.color.a.ToString("0.##");
        foreach (Collider2D c in obj.GetComponents<Collider2D>())
            line += ", collider " + (c.enabled ? "on" : "off");
        Engine.output.WriteLine(line + (obj.activeInHierarchy ? ", active" : ", inactive"));
    }
}
