/*
 * Spins the object by the rotate vector, in degrees per second on each axis.
 */
using UnityEngine;

[System.Serializable]
public class scr_rotate : MonoBehaviour
{
    public Vector3 rotate;
    public virtual void Update()
    {
        transform.Rotate(rotate * Time.deltaTime);
    }
}
