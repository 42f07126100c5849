/*
 * Each frame sets the sprite's alpha to a random value between 0.7 and 1.
 */
using UnityEngine;

[System.Serializable]
public class scr_flicker : MonoBehaviour
{
    public SpriteRenderer spr;
    public virtual void Update()
    {
        Color col = spr.color;
        col.a = Random.Range(1f, 0.7f);
        spr.color = col;
    }
}
