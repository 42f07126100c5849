/*
 * An empty component that adds nothing beyond being attached.
 */
using UnityEngine;

[System.Serializable]
public class scr_level_terrain : MonoBehaviour
{
}
