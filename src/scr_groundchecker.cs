/*
 * Tracks whether the foot trigger touches anything. It mirrors that into scr_player.grounded and
 * the animator's airborn flag, and plays a landing sound on touchdown.
 */
using UnityEngine;

[System.Serializable]
public class scr_groundchecker : MonoBehaviour
{
    public scr_player scr;
    public Animator anim;
    public AudioClip land_sound;
    public AudioClip land_spear;
    public AudioSource paudio;
    private bool grounded;
    private float leave_time;
    public virtual void OnTriggerStay2D(Collider2D coll)
    {
        if (!grounded)
        {
            scr.grounded = true;
            grounded = true;
            anim.SetBool("airborn", false);
            // A landing sound plays only after more than 0.2 s off the ground, so brief contact
            // flicker stays silent. Landing on the thrown spear uses its own clip.
            if (!(leave_time >= Time.time - 0.2f))
                if (coll.transform == @global.spear)
                    paudio.PlayOneShot(land_spear, 1f); else
                    paudio.PlayOneShot(land_sound, 1f);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        scr.grounded = false;
        grounded = false;
        anim.SetBool("airborn", true);
        leave_time = Time.time;
    }
}
