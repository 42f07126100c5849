/*
 * Registers itself as the shared camera, spawns the screen dimmer at the origin, and eases toward
 * the player after all movement each frame.
 */
using UnityEngine;

[System.Serializable]
public class scr_camera : MonoBehaviour
{
    public Transform screen_dim;
    public virtual void Start()
    {
        @global.cam = transform;
        UnityEngine.Object.Instantiate(screen_dim, Vector3.zero, Quaternion.identity);
    }

    public virtual void LateUpdate()
    {
        Vector3 pos = transform.position;
        // Each frame closes 4*deltaTime of the gap. For example, a 2-unit gap at 60 fps shrinks by
        // about 0.13.
        pos.x = Mathf.Lerp(transform.position.x, @global.player.position.x, 4f * Time.deltaTime);
        transform.position = pos;
        pos = transform.position;
        pos.y = Mathf.Lerp(transform.position.y, @global.player.position.y + 1f, 4f * Time.deltaTime);
        transform.position = pos;
    }
}
