/*
 * Thrown spear. It flies at 20 units per second in the player's facing and registers itself as
 * @global.spear. When it hits something, it sticks by parenting to it and removing its rigidbody.
 * Pressing Fire1 while stuck, or drifting more than 20 units horizontally from the player, starts
 * the return. On the way back it speeds up toward the player, and once close enough it hands the
 * spear back through @global.player_hasspear and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class scr_spear : MonoBehaviour
{
    public ParticleSystem hit;
    public ParticleSystem ret;
    public Sprite returnsprite;
    public SpriteRenderer spr;
    public Collider2D col;
    public Transform trace;
    public AudioClip hit_sound;
    public AudioClip return_sound;
    private float direction;
    private bool returning;
    private bool stopped;
    private float spd;
    public virtual void Start()
    {
        @global.spear = transform;
        if (@global.player_left)
        {
            Vector2 velocity = rigidbody2D.velocity;
            velocity.x = -20;
            rigidbody2D.velocity = velocity;
            Vector3 scale = transform.localScale;
            // A negative y scale mirrors the sprite for a left throw. Update checks this scale to
            // pick the return angle.
            scale.y = -1;
            transform.localScale = scale;
            direction = -1;
        } else
        {
            Vector2 velocity = rigidbody2D.velocity;
            velocity.x = 20;
            rigidbody2D.velocity = velocity;
            direction = 1;
        }
    }

    public virtual void Update()
    {
        // stopped is set only on impact, so Fire1 recalls only a stuck spear. The 20-unit distance
        // limit applies in flight too.
        if (!returning && Input.GetButtonDown("Fire1") && stopped || !returning && !(Mathf.Abs(transform.position.x - @global.player.position.x) <= 20))
        {
            ret.Play();
            audio.PlayOneShot(return_sound, 1f);
            returning = true;
            spr.sprite = returnsprite;
            // Disabling the collider and unparenting lets the spear pass through geometry on its
            // way back.
            col.enabled = false;
            transform.parent = null;
        }
        if (returning)
        {
            Vector2 dir = new Vector2(@global.player.position.x - transform.position.x, @global.player.position.y - transform.position.y).normalized;
            // spd grows by deltaTime/5 each frame, and each frame moves that far toward the
            // player. After one second of returning, steps are 0.2 units.
            spd += Time.deltaTime / 5;
            Vector3 pos = transform.position;
            pos.x = transform.position.x + dir.x * spd;
            transform.position = pos;
            pos = transform.position;
            pos.y = transform.position.y + dir.y * spd;
            transform.position = pos;
            // Turns toward 0 or 180 degrees, depending on the throw direction, so the spear comes
            // back level.
            if (transform.localScale.y == 1)
            {
                Vector3 angles = transform.localEulerAngles;
                angles.z = Mathf.LerpAngle(transform.localEulerAngles.z, 0f, Time.deltaTime * 10);
                transform.localEulerAngles = angles;
            } else
            {
                Vector3 angles = transform.localEulerAngles;
                angles.z = Mathf.LerpAngle(transform.localEulerAngles.z, 180f, Time.deltaTime * 10);
                transform.localEulerAngles = angles;
            }
            // The spear is caught once both axis gaps are smaller than the current step.
            // spr.enabled keeps the spear from being handed back twice during the one-second
            // delayed destroy.
            if (!(Mathf.Abs(transform.position.x - @global.player.position.x) >= spd))
                if (!(Mathf.Abs(transform.position.y - @global.player.position.y) >= spd) && spr.enabled)
                {
                    UnityEngine.Object.Destroy(gameObject, 1f);
                    @global.player_hasspear = true;
                    spr.enabled = false;
                    UnityEngine.Object.Destroy(trace.gameObject);
                }
        }
    }

    public virtual void OnCollisionEnter2D(Collision2D coll)
    {
        // Checking the rigidbody makes the sticking logic run only once.
        if (rigidbody2D)
        {
            audio.PlayOneShot(hit_sound, 1f);
            transform.parent = coll.transform;
            UnityEngine.Object.Destroy(rigidbody2D);
            Vector3 pos = transform.position;
            // Moves the spear a sixth of a unit further along the throw direction.
            pos.x = transform.position.x + direction / 6;
            transform.position = pos;
            gameObject.layer = 0;
            // Stopping first lets the hit particles restart from the beginning.
            hit.Stop();
            hit.Play();
            stopped = true;
        }
    }
}
