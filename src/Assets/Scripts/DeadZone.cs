/*
 * Trigger volume that puts the player back at the Manager's current spawn point on entry.
 */
using UnityEngine;

public class DeadZone: MonoBehaviour
{
    void OnTriggerEnter(Collider Cf)
    {
        if (Cf.gameObject.tag == "Player")
        {
            Camera.main.GetComponent<Manager>().ResetPlayer();
            Debug.Log("D");
        }
    }
}
