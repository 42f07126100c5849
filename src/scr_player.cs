/*
 * Player controller. Update reads input for jumping, the running animation, spear throws and
 * shield attacks, while FixedUpdate applies movement physics. It registers itself in @global and
 * shares spear ownership through @global.player_hasspear, which the spear sets back to true when
 * it returns. The ground checker writes grounded. Touching a layer-10 trigger sets @global.lost,
 * and the next Update reloads the scene.
 */
using UnityEngine;

[System.Serializable]
public class scr_player : MonoBehaviour
{
    public Animator anim;
    public bool grounded;
    public SpriteRenderer pspear;
    public Transform speartrail;
    public AudioClip spearreturn_sound;
    public AudioClip jump_sound;
    private float jump_time;
    private bool run;
    private bool hasspear;
    private float last_shield;
    public scr_player()
    {
        this.grounded = true;
        this.hasspear = true;
    }

    public virtual void Start()
    {
        @global.player = transform;
        @global.player_hasspear = true;
        @global.player_left = false;
    }

    public virtual void Update()
    {
        if (grounded && Input.GetButtonDown("Jump"))
        {
            Vector2 velocity = rigidbody2D.velocity;
            // Initial jump speed is half of player_jump, 11 with the default 22. Holding Jump adds
            // more lift in FixedUpdate.
            velocity.y = @global.player_jump / 2;
            rigidbody2D.velocity = velocity;
            audio.PlayOneShot(jump_sound, 0.5f);
            jump_time = Time.time;
        }
        if (!run && Input.GetAxis("Horizontal") != 0)
        {
            anim.SetBool("running", true);
            run = true;
        }
        if (run && Input.GetAxis("Horizontal") == 0)
        {
            anim.SetBool("running", false);
            run = false;
        }
        // Only the global flag gates a throw. The local hasspear lets the block below notice when
        // the spear comes back.
        if (Input.GetButtonDown("Fire1") && @global.player_hasspear)
        {
            anim.SetTrigger("throw");
            @global.player_hasspear = false;
            hasspear = false;
        }
        // The returning spear sets the global flag. This restores the held-spear sprite and trail
        // that ThrowSpear hid.
        if (@global.player_hasspear && !hasspear)
        {
            hasspear = true;
            pspear.enabled = true;
            speartrail.gameObject.SetActive(true);
        }
        // Shield attacks are limited to one per 0.5 s.
        if (Input.GetButtonDown("Fire2") && !(last_shield >= Time.time - 0.5f))
        {
            anim.SetTrigger("shield_attack");
            last_shield = Time.time;
        }
        if (@global.lost)
        {
            Application.LoadLevel(Application.loadedLevel);
            @global.lost = false;
        }
    }

    public virtual void FixedUpdate()
    {
        // On the ground, horizontal speed follows the input directly. In the air, a force of ten
        // times player_speed pushes toward the input until speed reaches player_speed, 7 by
        // default.
        if (grounded)
        {
            Vector2 velocity = rigidbody2D.velocity;
            velocity.x = Input.GetAxis("Horizontal") * @global.player_speed;
            rigidbody2D.velocity = velocity;
        } else
        {
            if (!(rigidbody2D.velocity.x >= @global.player_speed) && !(Input.GetAxis("Horizontal") <= 0))
                rigidbody2D.AddForce(new Vector2(@global.player_speed * 10, 0f));
            if (!(rigidbody2D.velocity.x <= -@global.player_speed) && !(Input.GetAxis("Horizontal") >= 0))
                rigidbody2D.AddForce(new Vector2(-@global.player_speed * 10, 0f));
        }
        // For 0.2 s after a jump, holding Jump adds upward force of four times player_jump, so
        // longer presses jump higher.
        if (!(Time.time >= jump_time + 0.2f) && Input.GetButton("Jump"))
            rigidbody2D.AddForce(new Vector2(0f, @global.player_jump * 4));
        // Facing is flipped by mirroring the x scale. Zero input keeps the current facing.
        if (@global.player_left && !(Input.GetAxis("Horizontal") <= 0))
        {
            @global.player_left = false;
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }
        if (!@global.player_left && !(Input.GetAxis("Horizontal") >= 0))
        {
            @global.player_left = true;
            Vector3 scale = transform.localScale;
            scale.x = -1;
            transform.localScale = scale;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // Layer-10 triggers mark the player lost, and Update then reloads the scene.
        if (coll.gameObject.layer == 10)
            @global.lost = true;
    }
}
