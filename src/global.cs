/*
 * Static values shared across scripts: scene references that scripts fill in from their own Start,
 * plus the player's movement and shield tuning.
 */
using UnityEngine;

[System.Serializable]
public class @global : MonoBehaviour
{
    public static Transform cam;
    public static Transform player;
    public static Transform spear;
    public static Transform message;
    public static bool lost;
    public static bool player_left;
    public static float player_speed = 7f;
    public static float player_jump = 22f;
    public static float shield_power = 10f;
    public static bool player_hasspear = true;
}
