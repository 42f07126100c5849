/*
 * Shows a typed-out message. On start it replaces any message already shown and plays its sound.
 * It then reveals one character at a time while the background flickers in gray. Intro messages
 * destroy themselves two seconds after the text and the sound have both finished.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class scr_message : MonoBehaviour
{
    public string text;
    public AudioClip sound;
    public Text ui_text;
    public Image ui_bg;
    public bool intro;
    private bool destroying;
    private int string_show;
    private string show_text;
    private float string_time;
    private Color base_text_col;
    public scr_message()
    {
        this.show_text = string.Empty;
        this.string_time = 1f;
    }

    public virtual void Start()
    {
        if (@global.message)
            UnityEngine.Object.Destroy(@global.message.gameObject);
        @global.message = transform;
        audio.clip = sound;
        audio.Play();
        string_time = Time.time + 1f;
        base_text_col = ui_text.color;
    }

    public virtual void Update()
    {
        // Copying one random value into r, g and b keeps the background gray while its brightness
        // flickers between 0.7 and 1.
        float brightness = Random.Range(0.7f, 1f);
        Color bg = ui_bg.color;
        bg.g = brightness;
        ui_bg.color = bg;
        bg = ui_bg.color;
        bg.b = ui_bg.color.g;
        ui_bg.color = bg;
        bg = ui_bg.color;
        bg.r = ui_bg.color.g;
        ui_bg.color = bg;
        // A character is added once more than 0.055 s has passed since the last one, about 18 per
        // second. Because Start adds one second, the first character waits about 1.055 s.
        if (!(string_time >= Time.time - 0.055f) && string_show < text.Length)
        {
            show_text = show_text + text[string_show];
            string_show++;
            string_time = Time.time;
            ui_text.text = show_text;
            // Text brightness jitters by up to 10% with each new character.
            ui_text.color = base_text_col * Random.Range(0.9f, 1f);
        }
        if (string_show == text.Length && !audio.isPlaying && !destroying && intro)
        {
            UnityEngine.Object.Destroy(gameObject, 2f);
            destroying = true;
        }
    }
}
