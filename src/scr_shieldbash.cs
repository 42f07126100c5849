/*
 * Shield-bash effect. It moves 5 units per second faster than the player's current horizontal
 * speed in the facing direction, fades its tint, and shoves layer-11 bodies it touches.
 */
using UnityEngine;

[System.Serializable]
public class scr_shieldbash : MonoBehaviour
{
    private float fade;
    public scr_shieldbash()
    {
        this.fade = 1f;
    }

    public virtual void Start()
    {
        // Facing left mirrors the effect by turning it 180 degrees about y.
        if (@global.player_left)
        {
            Vector2 velocity = rigidbody2D.velocity;
            velocity.x = -5 + @global.player.rigidbody2D.velocity.x;
            rigidbody2D.velocity = velocity;
            Vector3 angles = transform.localEulerAngles;
            angles.y = 180;
            transform.localEulerAngles = angles;
        } else
        {
            Vector2 velocity = rigidbody2D.velocity;
            velocity.x = 5 + @global.player.rigidbody2D.velocity.x;
            rigidbody2D.velocity = velocity;
        }
    }

    public virtual void Update()
    {
        // fade drops by 10 per second from 1. It reaches zero at 0.1 s, and the object is
        // destroyed once fade goes below -2, after about 0.3 s.
        fade -= Time.deltaTime * 10;
        renderer.material.SetColor("_TintColor", new Color(fade, fade, fade));
        if (!(fade >= -2))
            UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        // The impulse is 30 times shield_power, 300 by default. It is applied at the effect's
        // position along the player's current facing.
        if (coll.gameObject.layer == 11)
            if (!@global.player_left)
                coll.rigidbody2D.AddForceAtPosition(new Vector2(@global.shield_power, 0f) * 30f, transform.position, ForceMode2D.Impulse); else
                coll.rigidbody2D.AddForceAtPosition(new Vector2(-@global.shield_power, 0f) * 30f, transform.position, ForceMode2D.Impulse);
    }
}
