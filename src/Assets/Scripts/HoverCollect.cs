/*
 * Lifts the object toward two units above its start height while the rear touch pad (PS Vita
 * secondary touches) or the C key is held, and otherwise eases it back to the start height. Rising
 * stops by itself once the object is more than one unit above the start. Both inputs write the
 * same levitate flag, so the last event handled in a frame decides it.
 */
using UnityEngine;
using UnityEngine.PSVita;

public class HoverCollect : MonoBehaviour
{
    bool levitate;
    Vector3 itempos;
    // Start is called before the first frame update
    void Start()
    {
        // The position at start is the resting height that all lifting is measured from.
        itempos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        // Began sets levitate and Ended clears it, for each rear-pad touch.
        foreach (Touch t in PSVitaInput.touchesSecondary)
        {
            if (t.phase == TouchPhase.Began)
            {
                levitate = true;
            }
            if (t.phase == TouchPhase.Ended)
            {
                levitate = false;
            }
        }

        //Keyboard
        if (Input.GetKeyDown(KeyCode.C))
        {
            levitate = true;
        }
        if (Input.GetKeyUp(KeyCode.C))
        {
            levitate = false;
        }

        if (levitate)
        {
            var itempos_Y = transform.position;


            // Example: with start y 0 the target is y 2; once y passes 1, levitate clears and the
            // object sinks back. A held C key does not lift it again because GetKeyDown fires only
            // once per press.
            if(itempos_Y.y > itempos.y +1)
            {
                levitate = false;
            }
            else
            {
                itempos_Y.y = itempos.y + 2;
            }
            // Each frame covers a deltaTime*5 share of the remaining distance, which eases the
            // movement.
            transform.position = Vector3.Lerp(transform.position, itempos_Y, Time.deltaTime * 5);
        }
        else
        {

            var itempos_Y = transform.position;
            itempos_Y.y = itempos.y;

            transform.position = Vector3.Lerp(transform.position, itempos_Y, Time.deltaTime * 5);
        }
    }
}
