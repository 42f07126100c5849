/*
 * Loads the scene after the current one, by build index, when the player enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class scr_endlevel : MonoBehaviour
{
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform == @global.player)
            Application.LoadLevel(Application.loadedLevel + 1);
    }
}
