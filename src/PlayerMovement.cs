using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed;

    // While enabled, the player drives forward along z.
    void Update()
    {
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);
    }
}
