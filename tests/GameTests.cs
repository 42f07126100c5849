/*
 * xUnit tests that drive the game only through text commands passed to Game.Run, then check scene
 * state and count lines in the captured output. Each test gets its own writer, starts the game
 * with it in the constructor, and plays two opening commands before its own steps. Helpers look
 * objects up by name each time, so after a level reload they return the new objects while
 * references kept earlier become false. Parallel runs are turned off because Game and
 * GameObject.Find are static and shared.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays example/'s levels from level 1 on, with the commands a player types.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test's writer starts empty; it still holds the
    /// startup output, which is why a reload shows "loaded level 1" twice.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Game.Start(output);
        // Every test begins after these two commands, so timings and counts below are measured
        // from this point.
        Play("wait 0.5", "send intro Next");
    }

    void Play(params string[] lines)
    {
        foreach (string line in lines)
            Game.Run(line);
    }

    /// <summary>
    /// Counts non-overlapping matches of the literal text in all output so far; Regex.Escape keeps
    /// the parentheses in names like "spear(Clone)" from acting as a group.
    /// </summary>
    int Count(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

    static GameObject Find(string name) => GameObject.Find(name);

    static Vector2 Velocity(string name) => Find(name).GetComponent<Rigidbody2D>().velocity;

    static bool Param(string name, string parameter) => Find(name).GetComponent<Animator>().GetBool(parameter);

    static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

    [Fact]
    public void RunAndFace()
    {
        Play("axis Horizontal -1", "wait 0.5");
        Assert.Equal(-7f, Velocity("player").x);
        Assert.True(Param("gfx", "running"));
        Play("axis Horizontal 0", "wait 0.1");
        Assert.Equal(-1f, Find("player").transform.localScale.x);
        Assert.False(Param("gfx", "running"));
    }

    [Fact]
    public void InTheAirNoJumpAndForceOnlyBelowRunSpeed()
    {
        Play("exit checker ground", "down Jump", "axis Horizontal 1", "wait 0.05");
        Assert.Equal(0, Count("sound jump"));
        Assert.InRange(Velocity("player").x, 1f, 6f);
        Play("wait 1");
        Assert.Equal(0f, Velocity("player").y);
        Assert.InRange(Velocity("player").x, 7f, 8.2f);
    }

    [Fact]
    public void JumpAndLand()
    {
        Play("down Jump", "wait 0.017", "exit checker ground");
        Assert.Equal(11f, Velocity("player").y);
        Assert.Equal(1, Count("sound jump from player, volume 0.5"));
        Play("wait 0.5");
        // After half a second airborne the vertical speed must land between 26.84 (11 + 15.84) and
        // 28.6 (11 + 17.6).
        Assert.InRange(Velocity("player").y, 11f + 88f * 0.18f, 11f + 88f * 0.2f);
        Assert.True(Param("gfx", "airborn"));
        Play("stay checker ground");
        Assert.False(Param("gfx", "airborn"));
        Assert.Equal(1, Count("sound land from player"));
    }

    [Fact]
    public void NoLandingSoundAfterShortHopAndLandSpearOnTheSpear()
    {
        // The short hop lasts only 0.1 s, and no plain "land" sound may follow it; the second part
        // lands on the stuck spear, which plays land_spear instead.
        Play("exit checker ground", "wait 0.1", "stay checker ground");
        Play("down Fire1", "wait 0.1", "hit spear(Clone) wall", "exit checker ground", "wait 0.3", "stay checker spear(Clone)");
        Assert.Equal(0, Count("sound land from"));
        Assert.Equal(1, Count("sound land_spear from player"));
    }

    [Fact]
    public void ThrowAndRecallTheSpear()
    {
        Play("down Fire1", "wait 0.1", "up Fire1");
        GameObject spear = Find("spear(Clone)");
        Assert.Equal(20f, Velocity("spear(Clone)").x);
        Assert.False(Find("held_spear").GetComponent<SpriteRenderer>().enabled);
        Play("hit spear(Clone) wall");
        // Losing its Rigidbody2D and taking the wall as parent is how the stuck spear is checked.
        Assert.Null(spear.GetComponent<Rigidbody2D>());
        Assert.Same(Find("wall").transform, spear.transform.parent);
        Assert.Equal(1, Count("particles hit play"));
        Play("down Fire1", "wait 2");
        // Asserting on the GameObject itself uses its bool conversion, which is false once the
        // object is destroyed.
        Assert.False(spear);
        Assert.True(Find("held_spear").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("spear_trail").activeSelf);
    }

    [Fact]
    public void SpearThrownLeftReturnsOnlyOnceStuckOrBeyond20Units()
    {
        Play("axis Horizontal -1", "wait 0.1", "axis Horizontal 0", "down Fire1", "wait 0.1", "up Fire1");
        Assert.Equal(-20f, Velocity("spear(Clone)").x);
        // A spear thrown left has a y scale of -1 as well as a negative speed.
        Assert.Equal(-1f, Find("spear(Clone)").transform.localScale.y);
        Play("down Fire1", "wait 0.5", "up Fire1");
        // The second Fire1 press half a second later must not spawn another spear, and the return
        // particles only play after a further 0.6 s.
        Assert.Equal(1, Count("spawned spear(Clone)"));
        Assert.Equal(0, Count("particles ret play"));
        Play("wait 0.6");
        Assert.Equal(1, Count("particles ret play"));
    }

    [Fact]
    public void ShieldBashPushesAndBreaksTheWallOnce()
    {
        Play("axis Horizontal 1", "wait 0.1", "down Fire2", "wait 0.05");
        GameObject bash = Find("bash(Clone)");
        Assert.Equal("shieldBash", bash.tag);
        Assert.Equal(12f, Velocity("bash(Clone)").x);
        Play("enter bash(Clone) crate", "enter bash(Clone) cracked_wall");
        // The push on the crate works out as 300 / 60 = 5 units per second to the right.
        Assert.Equal(300f / 60f, Velocity("crate").x);
        Collider2D wall = Find("cracked_wall").GetComponent<Collider2D>();
        Assert.False(wall.enabled);
        // The collider is switched back on by hand, so the second enter proves the wall breaks
        // only once: the crumble sound still counts 1.
        wall.enabled = true;
        Play("enter bash(Clone) cracked_wall");
        Assert.Equal(1, Count("sound crumble from cracked_wall"));
        Play("wait 0.3");
        Assert.False(bash);
    }

    [Fact]
    public void ShieldBashCooldownAndFacingOfItsPush()
    {
        Play("axis Horizontal -1", "wait 0.1", "axis Horizontal 0", "down Fire2", "wait 0.05", "up Fire2");
        Play("enter bash(Clone) crate");
        Assert.Equal(-300f / 60f, Velocity("crate").x);
        // Two more presses within about 0.35 s of the first bash spawn nothing; after the last
        // release and 0.1 s more, one press spawns the second bash.
        Play("down Fire2", "wait 0.05", "up Fire2", "wait 0.3", "down Fire2", "wait 0.05");
        Assert.Equal(1, Count("spawned bash(Clone)"));
        Play("up Fire2", "wait 0.1", "down Fire2", "wait 0.05");
        Assert.Equal(2, Count("spawned bash(Clone)"));
    }

    [Fact]
    public void ButtonsOpenDoorsThePlateOnlyForOtherBodiesAndUntilTheyLeave()
    {
        // The player triggers the button and stays latched after leaving, but standing on the
        // plate does not open the gate; only the crate does, and only while it stays.
        Play("enter player button", "exit player button", "enter player plate");
        Assert.True(Param("door", "open"));
        Assert.Equal("button_down", Sprite("button"));
        Assert.Equal(1, Count("sound door_open from door"));
        Assert.False(Param("gate", "open"));
        Play("enter crate plate");
        Assert.True(Param("gate", "open"));
        Play("exit crate plate");
        Assert.False(Param("gate", "open"));
        Assert.Equal("plate_up", Sprite("plate"));
    }

    [Fact]
    public void CrateSounds()
    {
        Play("down Fire2", "wait 0.05", "enter bash(Clone) crate", "hit crate wall");
        Assert.Equal(1, Count("from crate, volume 0.75"));
    }

    [Fact]
    public void CrateSoundScalesWithSpeedAndSkipsStillRepeatedAndPlayerHits()
    {
        Rigidbody2D crate = Find("crate").GetComponent<Rigidbody2D>();
        // At a speed of 0.1 the wall hit plays at volume 0.5; the repeat 0.1 s later, the player
        // hit and the hit at 0.005 add no sound, so the total stays 1.
        crate.velocity = new Vector2(0.1f, 0f);
        Play("hit crate wall", "wait 0.1", "hit crate wall");
        Assert.Equal(1, Count("from crate, volume 0.5"));
        Play("wait 0.2", "hit crate player");
        crate.velocity = new Vector2(0.005f, 0f);
        Play("hit crate wall");
        Assert.Equal(1, Count("sound crate"));
    }

    [Fact]
    public void HazardsRestartTheLevel()
    {
        GameObject player = Find("player");
        Play("axis Horizontal 1", "wait 0.2", "axis Horizontal 0", "enter player spikes", "wait 0.05");
        Assert.Equal(2, Count("loaded level 1"));
        Assert.False(player);
        // The player found here is the reloaded one at x 0, while the old reference tests false.
        Assert.Equal(0f, Find("player").transform.position.x);
        Assert.False(@global.lost);
    }

    [Fact]
    public void LevelsFollowEachOtherOnlyForThePlayer()
    {
        Play("enter crate exit");
        // The crate at the exit leaves level 1 loaded; only the player advances, and at the last
        // level the output reports there is no level 3.
        Assert.Equal(1, Application.loadedLevel);
        Play("enter player exit");
        Assert.Equal(2, Application.loadedLevel);
        Play("enter player exit");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Count("there is no level 3"));
    }

    [Fact]
    public void Messages()
    {
        Play("enter player hint", "wait 0.05", "enter player sign", "wait 1.5");
        Assert.False(Find("intro_message(Clone)"));
        string text = Find("message_text").GetComponent<Text>().text;
        Assert.Equal(1, Count("sound sign_message_sound from sign_message(Clone)"));
        Assert.InRange(text.Length, 6, 9);
        // xUnit takes the expected prefix first, so this checks that the shown text is so far the
        // start of the full sentence, 6 to 9 characters long.
        Assert.StartsWith(text, "Fire1 throws the spear.");
        Assert.InRange(Find("message_bg").GetComponent<Image>().color.g, 0.7f, 1f);
        Play("exit player sign", "wait 0.05");
        Assert.False(Find("sign_message(Clone)"));
    }

    [Fact]
    public void AcceptSwapsForTheSecondMessageOnlyIfTheSignHasOne()
    {
        Play("enter player sign", "down Accept", "wait 0.05", "up Accept");
        Assert.True(Find("sign_message2(Clone)"));
        Assert.False(Find("sign_message(Clone)"));
        Play("exit player sign");
        // With the second prefab cleared, Accept keeps the first sign message in place.
        Find("sign").GetComponent<scr_message_trigger>().pref_message2 = null;
        Play("enter player sign", "down Accept", "wait 0.05");
        Assert.True(Find("sign_message(Clone)"));
    }

    [Fact]
    public void IntroMessageFiresOnceRemovesItselfAndGivesWayToTheNext()
    {
        // After 4.05 s the hint trigger has removed itself and the message shows its text; half a
        // second later the intro message is gone.
        Play("enter player hint", "wait 4.05");
        Assert.False(Find("hint"));
        Assert.Equal("Run with the arrows.", Find("message_text").GetComponent<Text>().text);
        Play("wait 0.5");
        Assert.False(Find("intro_message(Clone)"));
    }

    [Fact]
    public void CameraFollowsAndTheScreenDimFades()
    {
        GameObject dim = Find("dim(Clone)");
        Assert.Equal(Vector3.zero, dim.transform.position);
        Find("player").transform.position = new Vector3(6f, 2f, 0f);
        Play("wait 0.017");
        // After one frame of 0.017 s the camera has moved 4/60 of the way to the player: x is 6 ×
        // 4 / 60 = 0.4 and y is 1 + 2 × 4 / 60 ≈ 1.1333, checked to 4 decimals.
        Assert.Equal(6f * 4f / 60f, Find("camera").transform.position.x, 4);
        Assert.Equal(1f + 2f * 4f / 60f, Find("camera").transform.position.y, 4);
        Play("wait 0.23");
        Assert.InRange(dim.GetComponent<Image>().color.a, 0.45f, 0.55f);
        Play("wait 0.3");
        Assert.False(dim);
    }

    [Fact]
    public void AmbientEffects()
    {
        SpriteRenderer torch = Find("torch").GetComponent<SpriteRenderer>();
        float angle = Find("fan").transform.localEulerAngles.z;
        Play("axis Horizontal 1");
        // Sixty frames of 0.017 s each, about 1.02 s, while running right; the torch alpha is
        // checked after every frame.
        for (int frame = 0; frame < 60; frame++)
        {
            Play("wait 0.017");
            Assert.InRange(torch.color.a, 0.7f, 1f);
        }
        Assert.Equal(angle + 90f, Find("fan").transform.localEulerAngles.z, 2);
        Assert.InRange(Count("sound step"), 2, 4);
        // Each step line must name step1 to step4, come from gfx at volume 0.3 and end with a
        // pitch of 1 or 0.9 followed by digits.
        Assert.Equal(Count("sound step"), Regex.Matches(output.ToString(), @"sound step[1-4] from gfx, volume 0\.3, pitch (0\.9\d*|1)\n").Count);
    }
}
