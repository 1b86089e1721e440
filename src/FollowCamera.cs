/*
 * Keeps this object on its target's position after each frame's updates, while a target is set.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position;
        }
    }
}
