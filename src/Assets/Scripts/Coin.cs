/*
 * A collectable coin. When the player touches it, it plays a sound on the main camera, increments
 * Manager.Coins and removes its box collider, and from then on it shrinks toward zero scale each
 * frame.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public bool Rotate;
    bool small;

    public AudioClip OnHit;

    // Update is called once per frame
    void Update()
    {
        if (Rotate)
        {
            // Spins around the world down axis only when Rotate is set.
            transform.RotateAround(Vector3.down, Time.deltaTime * 3);
        }

        if (small)
        {
            // Each frame covers a deltaTime*10 share of the remaining distance, so the scale gets
            // close to zero without reaching it, and the object is not destroyed.
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.zero, Time.deltaTime * 10);
        }
    }

    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Player")
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(OnHit);
            small = true;
            Camera.main.GetComponent<Manager>().Coins ++;
            // Removing the collider stops further triggers, so the coin is counted only once.
            Destroy(GetComponent<BoxCollider>());
        }


    }
}
