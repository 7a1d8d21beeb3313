/*
 * A block that reacts once to the player. On contact while the Player's Interact is set, it plays
 * a hit sound and either breaks (particles, Brick_Break and collider removed) if Breakable, or
 * plays Brick_Hit otherwise. The hitt flag is shared by both contact paths and never reset, so
 * contact triggers it at most once. Clicking with the mouse always breaks it.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public bool Breakable;
    public AudioClip OnHit;
    bool hitt;

    public ParticleSystem ParticleS;

    void OnCollisionStay(Collision Col)
    {
        if (Col.gameObject.tag == "Player")
        {
            // The first path needs the player's Interact_Object to be this block.
            if (Col.gameObject.GetComponent<Player>().Interact && Col.gameObject.GetComponent<Player>().Interact_Object == gameObject)
            {
                if (!hitt)
                {

                    Camera.main.GetComponent<AudioSource>().PlayOneShot(OnHit);

                    if (Breakable)
                    {
                        ParticleS.Play();
                        GetComponent<Animator>().Play("Brick_Break");
                        // Once the collider is removed, no further collision or mouse events reach
                        // this block.
                        Destroy(GetComponent<BoxCollider>());
                    }
                    else
                    {
                        GetComponent<Animator>().Play("Brick_Hit");
                    }
                    hitt = true;
                }
            }

            //Hitting
            if (Col.gameObject.GetComponent<Player>().Interact && !Col.gameObject.GetComponent<Player>().moveplayer)
            {
                // The second path fires when Interact is set and the player's moveplayer is false,
                // whatever Interact_Object is, and it shares hitt with the first path.
                if (!hitt)
                {

                    Camera.main.GetComponent<AudioSource>().PlayOneShot(OnHit);

                    if (Breakable)
                    {

                        ParticleS.Play();
                        GetComponent<Animator>().Play("Brick_Break");
                        Destroy(GetComponent<BoxCollider>());
                    }
                    else
                    {
                        GetComponent<Animator>().Play("Brick_Hit");

                    }
                    hitt = true;

                }
            }

        }
    }

    /// <summary>
    /// Breaks the block without checking Breakable or hitt and without playing a sound. OnMouseDown
    /// needs a collider, so it cannot fire after a break.
    /// </summary>
    void OnMouseDown()
    {
            ParticleS.Play();
            GetComponent<Animator>().Play("Brick_Break");
            Destroy(GetComponent<BoxCollider>());

    }
}
