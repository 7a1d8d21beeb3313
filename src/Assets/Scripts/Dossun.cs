/*
 * Drives a drop-trap animator from whether the player is present. While the player is in the
 * trigger it calls Play("Drop") every frame. After the player leaves, it waits for Drop to nearly
 * finish before switching to Rest.
 */
using UnityEngine;

public class Dossun : MonoBehaviour
{
    bool trigger;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
        if (trigger)
        {
            GetComponent<Animator>().Play("Drop");
        }else
        {
                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Drop"))
                {
                    // The 0.99 threshold lets a drop already under way finish before Rest is
                    // played.
                    if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > .99f)
                    {
                        GetComponent<Animator>().Play("Rest");
                    }
                }
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            trigger = true;
        }
    }

    void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            trigger = false;
        }
    }
}
