using UnityEngine;

public class LogoSmall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each Submit press plays the small logo animation on this object's Animator.
        if (Input.GetButtonDown("Submit"))
        {
            GetComponent<Animator>().Play("Canvas_Logo_Small");
        }
    }
}
