/*
 * Calls CompleteLevel on the assigned game manager whenever any collider enters this trigger.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{

    public GameManager gameManager;

    void OnTriggerEnter()
    {
        gameManager.CompleteLevel();
    }
}
