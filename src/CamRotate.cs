/*
 * Each frame orbits this object around target's position about the world up axis, at speedRot
 * degrees per second.
 */
using UnityEngine;

public class CamRotate : MonoBehaviour
{
    public Transform target;
    public float speedRot;

    void Update()
    {
        transform.RotateAround(target.position, Vector3.up, speedRot * Time.deltaTime);
    }
}
