/*
 * Turns this object each frame so its forward axis points directly away from the object tagged
 * Player.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Update()
    {
        // Looks at the player's position mirrored through this object, for example with the object
        // at 0 and the player at 3, the target is -3.
        transform.LookAt(2 * transform.position - GameObject.FindWithTag("Player").transform.position);
    }
}
