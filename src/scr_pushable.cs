/*
 * Plays a random impact sound when this body hits something other than the player, at most once
 * per 0.2 s and only while it is moving.
 */
using UnityEngine;

[System.Serializable]
public class scr_pushable : MonoBehaviour
{
    public AudioClip[] sound;
    private float sound_time;
    public scr_pushable()
    {
        this.sound = new AudioClip[4];
    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform != @global.player)
        {
            float speed = rigidbody2D.velocity.magnitude;
            if (!(speed <= 0.01f) && !(Time.time <= sound_time + 0.2f))
            {
                // Volume scales with speed and is capped at 0.75. For example, speed 0.1 gives
                // 0.5.
                audio.PlayOneShot(sound[Random.Range(0, sound.Length)], Mathf.Min(speed * 5, 0.75f));
                sound_time = Time.time;
            }
        }
    }
}
