/*
 * Carries the player by parenting it to the platform while it is inside the trigger and
 * unparenting it on exit. The player is looked up by object name each frame until it is found.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public GameObject Player;

    void Update()
    {
        if(Player == null)
        {
            Player = GameObject.Find("Onko");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player)
        {
            other.transform.parent = transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Player)
        {
            other.transform.parent = null;
        }
    }
}
