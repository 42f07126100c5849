/*
 * Breaks once when a shieldBash-tagged trigger touches it: hides the sprite, disables the
 * collider, and plays particles and sound. Later hits are ignored.
 */
using UnityEngine;

[System.Serializable]
public class scr_breakable_door : MonoBehaviour
{
    private bool broken;
    public ParticleSystem part;
    public SpriteRenderer spr;
    public Collider2D col;
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "shieldBash" && !broken)
        {
            col.enabled = false;
            spr.enabled = false;
            part.Play();
            broken = true;
            audio.Play();
        }
    }
}
