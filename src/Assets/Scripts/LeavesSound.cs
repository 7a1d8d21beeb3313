/*
 * Plays the object's AudioSource when the player enters the trigger and stops it when the player
 * leaves.
 */
using UnityEngine;

public class LeavesSound : MonoBehaviour
{
            // Start is called before the first frame update.
            void Start()
            {

            }
            // Update is called once per frame.
            void Update()
            {
            }
            void OnTriggerEnter(Collider Col)
            {
                    if (Col.gameObject.tag == "Player")
                    {
                                    // Play starts the clip from the beginning on each entry.
                                    GetComponent<AudioSource>().Play();
                    }
            }
            void OnTriggerExit(Collider Col)
            {
                    if (Col.gameObject.tag == "Player")
                    {
                                    // Stop rewinds the clip, so the next entry does not resume
                                    // where it left off.
                                    GetComponent<AudioSource>().Stop();
                    }
            }
            
}
