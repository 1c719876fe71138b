/*
 * Moves this object every frame to the player's position plus a fixed offset.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    public Transform player;

    public Vector3 offset;

    void Update()
    {
        //position of camera
        transform.position = player.position + offset;
    }
}
