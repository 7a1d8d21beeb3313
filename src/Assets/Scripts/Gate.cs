using UnityEngine;

public class Gate : MonoBehaviour
{
    public float goal;
    Vector3 temppos;
    public float value;
    // Start is called before the first frame update
    void Start()
    {
        temppos = transform.position;
        // The target is the start position raised by value; a negative value lowers it.
        temppos.y = transform.position.y+value;
    }

    // Update is called once per frame
    void Update()
    {
        if(Camera.main.GetComponent<Manager>().Weight >= goal)
        {
            // Moves only while weight meets the goal, easing and slowing near the target.
            transform.position = Vector3.Lerp(transform.position, temppos, Time.deltaTime);
        }
    }
}
