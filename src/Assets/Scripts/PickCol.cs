/*
 * Collects objects tagged Collectible that enter its trigger if Manager.Weight is at least the
 * item's weight minus 10. It then adds the item's weight, shows its name, plays a sound and
 * removes its collider. Each frame it pulls the held item toward itself and shrinks it. Only one
 * item is held at a time.
 */
using UnityEngine;

public class PickCol : MonoBehaviour
{
    public AudioClip Picking_Aud;
    GameObject ColItem;
    public string ItemName;

    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Collectible")
        {

            // The held item is destroyed whenever any collectible enters, even one that then fails
            // the weight check.
            if(ColItem != null)
            {
                Destroy(ColItem);
            }

            // Example: with Weight 5, an item of weight 12 passes (5 ≥ 2) but one of 20 fails (5 ≥
            // 10 is false). The BoxCollider check skips items that were already collected.
            if (Camera.main.GetComponent<Manager>().Weight >=  Col.gameObject.GetComponent<Collectible>().Item_Weight-10 && Col.gameObject.GetComponent<BoxCollider>() != null)
            {

                // Keeps the name up to and including its last space, so "Red Apple 2" becomes "Red
                // Apple "; a name without a space gives an empty string.
                Camera.main.GetComponent<Manager>().ItemName_UI.text = Col.gameObject.name.Substring(0,Col.gameObject.name.LastIndexOf(" ")+1);
                
                Camera.main.GetComponent<AudioSource>().PlayOneShot(Picking_Aud);
                Camera.main.GetComponent<Manager>().Weight += Col.gameObject.GetComponent<Collectible>().Item_Weight;
                Destroy(Col.GetComponent<BoxCollider>());

                if(ColItem != null)
                {
                    Destroy(ColItem);
                }

                ColItem = Col.gameObject;
            }


        }
    }

    private void Update()
    {

        if(ColItem != null)
        {
            // Each frame covers a deltaTime*10 share of the remaining distance, moving the item
            // toward this object as it shrinks.
            ColItem.transform.position = Vector3.Lerp(ColItem.transform.position, transform.position, Time.deltaTime * 10);
            ColItem.transform.localScale = Vector3.Lerp(ColItem.transform.localScale, Vector3.zero, Time.deltaTime * 10);
        }


    }
}
