/*
 * Lowers an image's alpha by two per second, so a fully opaque image clears in half a second, then
 * destroys its object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class scr_fade_in : MonoBehaviour
{
    public Image img;
    public virtual void Update()
    {
        Color col = img.color;
        col.a = img.color.a - Time.deltaTime * 2;
        img.color = col;
        if (!(img.color.a >= 0))
            UnityEngine.Object.Destroy(gameObject);
    }
}
