/*
 * An animated door driven by the animator's open flag. Open plays sounds[0] and Close plays
 * sounds[1].
 */
using UnityEngine;

[System.Serializable]
public class scr_door : MonoBehaviour
{
    public Animator anim;
    public AudioClip[] sounds;
    public scr_door()
    {
        this.sounds = new AudioClip[2];
    }

    public virtual void Start()
    {
    }

    public virtual void Open()
    {
        anim.SetBool("open", true);
        audio.PlayOneShot(sounds[0], 1f);
    }

    public virtual void Close()
    {
        anim.SetBool("open", false);
        audio.PlayOneShot(sounds[1], 1f);
    }
}
