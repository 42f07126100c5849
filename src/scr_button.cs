/*
 * A pressure button that swaps to its pressed sprite, opens the linked door and plays a click when
 * something enters. With trigger set, leaving reverts the sprite and closes the door.
 */
using UnityEngine;

[System.Serializable]
public class scr_button : MonoBehaviour
{
    public scr_door sdoor;
    public Sprite[] sprites;
    public SpriteRenderer spr;
    public bool trigger;
    public bool noplayer;
    public AudioClip[] sounds;
    private bool active;
    public scr_button()
    {
        this.sprites = new Sprite[2];
        this.sounds = new AudioClip[2];
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        // With noplayer set, only colliders other than the player press it. sprites[1] is the
        // pressed look and sounds[0] the press sound.
        if (!noplayer || noplayer && col.transform != @global.player)
        {
            spr.sprite = sprites[1];
            sdoor.Open();
            audio.PlayOneShot(sounds[0], 1f);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D col)
    {
        if (trigger)
        {
            spr.sprite = sprites[0];
            sdoor.Close();
            audio.PlayOneShot(sounds[1], 1f);
        }
    }
}
