/*
 * In each late frame, sets this object to its target's position plus the offset.
 */
using UnityEngine;

public class FollowIceBlock : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}
