/*
 * Next loads the scene after the current one by build index.
 */
using UnityEngine;

[System.Serializable]
public class scr_intro : MonoBehaviour
{
    public virtual void Next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
