/*
 * Spawns a message when the player enters and removes it when the player leaves. While it is
 * shown, pressing Accept replaces it with the second prefab, if one is set. Intro triggers fire
 * once: they destroy themselves on entry and never remove their message.
 */
using UnityEngine;

[System.Serializable]
public class scr_message_trigger : MonoBehaviour
{
    public Transform pref_message;
    public Transform pref_message2;
    public bool intro;
    private bool showing_message;
    private Transform msg;
    public virtual void Update()
    {
        if (Input.GetButtonDown("Accept") && showing_message && !intro && pref_message2)
        {
            if (msg)
                UnityEngine.Object.Destroy(msg.gameObject);
            // The second prefab is placed with pref_message's rotation.
            msg = (Transform)UnityEngine.Object.Instantiate(pref_message2, transform.position, pref_message.rotation);
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform == @global.player)
        {
            // msg holds the latest spawned instance so that exit or Accept can destroy it.
            msg = (Transform)UnityEngine.Object.Instantiate(pref_message, transform.position, pref_message.rotation);
            showing_message = true;
            if (intro)
                UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.transform == @global.player && !intro)
        {
            if (msg)
                UnityEngine.Object.Destroy(msg.gameObject);
            showing_message = false;
        }
    }
}
