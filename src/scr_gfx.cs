/*
 * Player graphics hooks. ThrowSpear hides the held spear and its trail, then spawns a thrown spear
 * where the held one was. ShieldBash spawns the bash effect at the shield. Step plays a footstep
 * sound.
 */
using UnityEngine;

[System.Serializable]
public class scr_gfx : MonoBehaviour
{
    public SpriteRenderer player_spear;
    public Transform spear_trail;
    public Transform pref_spear;
    public Transform player_shield;
    public Transform pref_shieldbash;
    public AudioClip[] step_sound;
    public AudioSource paudio;
    public scr_gfx()
    {
        this.step_sound = new AudioClip[4];
    }

    public virtual void ThrowSpear()
    {
        player_spear.enabled = false;
        spear_trail.gameObject.SetActive(false);
        UnityEngine.Object.Instantiate(pref_spear, player_spear.transform.position, pref_spear.rotation);
    }

    public virtual void ShieldBash()
    {
        UnityEngine.Object.Instantiate(pref_shieldbash, player_shield.transform.position, pref_shieldbash.rotation);
    }

    public virtual void Step()
    {
        // Pitch varies between 0.9 and 1, and the clip is picked at random from all of step_sound,
        // so repeated steps differ.
        audio.pitch = Random.Range(0.9f, 1f);
        audio.PlayOneShot(step_sound[Random.Range(0, step_sound.Length)], 0.3f);
    }
}
