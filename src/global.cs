using UnityEngine;

/// <summary>
/// Static state shared across scripts; statics survive level loads, so each owner resets its own
/// fields in Start.
/// </summary>
[System.Serializable]
public class @global : MonoBehaviour
{
    [System.NonSerialized]
    public static Transform cam;
    [System.NonSerialized]
    public static Transform player;
    [System.NonSerialized]
    public static Transform spear;
    [System.NonSerialized]
    public static Transform message;
    [System.NonSerialized]
    public static bool lost;
    [System.NonSerialized]
    public static bool player_left;
    [System.NonSerialized]
    public static float player_speed = 7f;
    [System.NonSerialized]
    public static float player_jump = 22f;
    [System.NonSerialized]
    public static float shield_power = 10f;
    [System.NonSerialized]
    public static bool player_hasspear = true;
}
