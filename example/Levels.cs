/*
 * Builds each level in code while the game runs. Intro makes one object carrying scr_intro. Level
 * makes the player hierarchy, terrain, two button-and-door pairs, a crate, a breakable wall,
 * message triggers, spikes, an exit and decoration, then fills the scripts' fields with the parts
 * it just made. Make, Sprite and Clip create positioned objects, and sprites or clips known only
 * by name. Door and Button build live pieces, while Spear, Bash and Message build whole objects
 * and mark them with Engine.Prefab, so the scripts get templates instead of level objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The levels in build order, built in code in place of scenes; art and sounds are blank named
/// placeholders.
/// </summary>
public static class Levels
{
    public static void Intro()
    {
        Make("intro", 0f, 0f).AddComponent<scr_intro>();
    }

    public static void Level()
    {
        GameObject player = Make("player", 0f, 0f);
        scr_player sp = player.AddComponent<scr_player>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        AudioSource paudio = player.AddComponent<AudioSource>();
        // gfx and its children hang under the player, so they follow it; held_spear and
        // spear_trail share the offset (0.4, 0.3), so the trail starts at the held spear.
        GameObject gfx = Make("gfx", 0f, 0f, player);
        Animator anim = gfx.AddComponent<Animator>();
        scr_gfx sg = gfx.AddComponent<scr_gfx>();
        gfx.AddComponent<AudioSource>();
        SpriteRenderer held = Sprite(Make("held_spear", 0.4f, 0.3f, gfx), "spear");
        Transform trail = Make("spear_trail", 0.4f, 0.3f, gfx).transform;
        // scr_player and scr_gfx share one Animator, held-spear renderer and trail Transform, and
        // scr_groundchecker gets that Animator too, so all three act on the same parts.
        sp.anim = anim;
        sp.pspear = held;
        sp.speartrail = trail;
        sp.jump_sound = Clip("jump");
        sg.player_spear = held;
        sg.spear_trail = trail;
        sg.pref_spear = Spear();
        sg.player_shield = Make("shield", 0.5f, 0f, gfx).transform;
        sg.pref_shieldbash = Bash();
        sg.step_sound = new[] { Clip("step1"), Clip("step2"), Clip("step3"), Clip("step4") };
        // The checker sits 1 unit below the player and needs its own collider, since Game.Contact
        // ignores objects without an enabled Collider2D; it gets the player's AudioSource, not the
        // one on gfx.
        GameObject checker = Make("checker", 0f, -1f, player);
        checker.AddComponent<Collider2D>();
        scr_groundchecker sc = checker.AddComponent<scr_groundchecker>();
        sc.scr = sp;
        sc.anim = anim;
        sc.land_sound = Clip("land");
        sc.land_spear = Clip("land_spear");
        sc.paudio = paudio;

        Make("ground", 0f, -1.5f).AddComponent<Collider2D>();
        Make("wall", 14f, 0f).AddComponent<Collider2D>();
        GameObject dim = Make("dim", 0f, 0f);
        dim.AddComponent<scr_fade_in>().img = dim.AddComponent<Image>();
        // The Image made inside the assignment above is dim's only one, so GetComponent returns
        // it; the Color constructor leaves alpha at 1, giving opaque black.
        dim.GetComponent<Image>().color = new Color(0f, 0f, 0f);
        // dim is marked as a prefab only after its parts are set, so the camera gets a finished
        // template; dim itself then leaves the frame loop and GameObject.Find skips it.
        Make("camera", 0f, 1f).AddComponent<scr_camera>().screen_dim = Engine.Prefab(dim).transform;

        // Door runs before Button, so each door exists when its button is wired: the button at x 5
        // gets the door at 6, and the plate at -3 gets the gate at -6.
        Button("button", 5f, false, Door("door", 6f));
        Button("plate", -3f, true, Door("gate", -6f));
        GameObject crate = Make("crate", -2f, 0f);
        crate.layer = 11;
        // Rigidbody2D.AddForce divides by mass, so an impulse of (120, 0) changes the crate's
        // velocity by (2, 0), not by (120, 0) as for the default mass of 1.
        crate.AddComponent<Rigidbody2D>().mass = 60f;
        crate.AddComponent<Collider2D>();
        crate.AddComponent<AudioSource>();
        crate.AddComponent<scr_pushable>().sound = new[] { Clip("crate1"), Clip("crate2"), Clip("crate3"), Clip("crate4") };
        GameObject cracked = Make("cracked_wall", 9f, 0f);
        cracked.AddComponent<AudioSource>().clip = Clip("crumble");
        scr_breakable_door sb = cracked.AddComponent<scr_breakable_door>();
        sb.part = cracked.AddComponent<ParticleSystem>();
        sb.spr = Sprite(cracked, "cracked_wall");
        sb.col = cracked.AddComponent<Collider2D>();

        GameObject sign = Make("sign", 3f, 0f);
        sign.AddComponent<Collider2D>();
        scr_message_trigger st = sign.AddComponent<scr_message_trigger>();
        st.pref_message = Message("sign_message", "Fire1 throws the spear.", false);
        st.pref_message2 = Message("sign_message2", "Press it again to call it back.", false);
        GameObject hint = Make("hint", 1f, 0f);
        hint.AddComponent<Collider2D>();
        scr_message_trigger ht = hint.AddComponent<scr_message_trigger>();
        ht.intro = true;
        ht.pref_message = Message("intro_message", "Run with the arrows.", true);

        GameObject spikes = Make("spikes", 11f, -1f);
        spikes.layer = 10;
        spikes.AddComponent<Collider2D>();
        GameObject exit = Make("exit", 16f, 0f);
        exit.AddComponent<Collider2D>();
        exit.AddComponent<scr_endlevel>();
        GameObject torch = Make("torch", 2f, 2f);
        torch.AddComponent<scr_flicker>().spr = Sprite(torch, "torch");
        Make("fan", 4f, 3f).AddComponent<scr_rotate>().rotate = new Vector3(0f, 0f, 90f);
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent ? parent.transform : null;
        // This is set after the parent, so x and y are offsets from it; assigning parent keeps the
        // world position, so the opposite order would read x and y as world coordinates.
        obj.transform.localPosition = new Vector3(x, y, 0f);
        return obj;
    }

    static SpriteRenderer Sprite(GameObject obj, string art)
    {
        SpriteRenderer spr = obj.AddComponent<SpriteRenderer>();
        spr.sprite = new Sprite { name = art };
        return spr;
    }

    static AudioClip Clip(string name, float length = 0.5f)
    {
        return new AudioClip { name = name, length = length };
    }

    static scr_door Door(string name, float x)
    {
        GameObject obj = Make(name, x, 0f);
        obj.AddComponent<Collider2D>();
        obj.AddComponent<AudioSource>();
        scr_door door = obj.AddComponent<scr_door>();
        door.anim = obj.AddComponent<Animator>();
        door.sounds = new[] { Clip("door_open"), Clip("door_close") };
        return door;
    }

    /// <summary>
    /// A plate is a trigger and noplayer button; the other kind stays pressed.
    /// </summary>
    static void Button(string name, float x, bool plate, scr_door door)
    {
        GameObject obj = Make(name, x, -1f);
        obj.AddComponent<Collider2D>();
        obj.AddComponent<AudioSource>();
        scr_button button = obj.AddComponent<scr_button>();
        button.sdoor = door;
        button.spr = Sprite(obj, name + "_up");
        // Index 0 is the very Sprite given to spr, not a copy, so switching back to it restores
        // the original; the names come out as button_up and button_down, or plate_up and
        // plate_down.
        button.sprites = new[] { button.spr.sprite, new Sprite { name = name + "_down" } };
        button.sounds = new[] { Clip("click"), Clip("unclick") };
        button.trigger = plate;
        button.noplayer = plate;
    }

    static Transform Spear()
    {
        GameObject spear = Make("spear", 0f, 0f);
        spear.layer = 9;
        spear.AddComponent<Rigidbody2D>();
        spear.AddComponent<AudioSource>();
        scr_spear ss = spear.AddComponent<scr_spear>();
        ss.spr = Sprite(spear, "spear");
        ss.col = spear.AddComponent<Collider2D>();
        // All children are made before Engine.Prefab, which marks only the children present when
        // it runs; hit sits 0.8 ahead of the spear's centre and trace 0.5 behind it.
        ss.hit = Make("hit", 0.8f, 0f, spear).AddComponent<ParticleSystem>();
        ss.ret = Make("ret", 0f, 0f, spear).AddComponent<ParticleSystem>();
        ss.trace = Make("trace", -0.5f, 0f, spear).transform;
        ss.returnsprite = new Sprite { name = "spear_return" };
        ss.hit_sound = Clip("spear_hit");
        ss.return_sound = Clip("spear_return");
        return Engine.Prefab(spear).transform;
    }

    static Transform Bash()
    {
        GameObject bash = Make("bash", 0f, 0f);
        bash.tag = "shieldBash";
        bash.AddComponent<Renderer>();
        bash.AddComponent<Rigidbody2D>();
        bash.AddComponent<Collider2D>();
        bash.AddComponent<scr_shieldbash>();
        return Engine.Prefab(bash).transform;
    }

    static Transform Message(string name, string text, bool intro)
    {
        GameObject msg = Make(name, 0f, 0f);
        msg.AddComponent<AudioSource>();
        scr_message sm = msg.AddComponent<scr_message>();
        sm.text = text;
        // The sound is named after the message, e.g. sign_message_sound, and lasts 1.5 s instead
        // of Clip's default 0.5 s.
        sm.sound = Clip(name + "_sound", 1.5f);
        sm.intro = intro;
        sm.ui_text = Make("message_text", 0f, 0f, msg).AddComponent<Text>();
        sm.ui_bg = Make("message_bg", 0f, 0f, msg).AddComponent<Image>();
        return Engine.Prefab(msg).transform;
    }
}
