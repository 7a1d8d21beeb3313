using UnityEngine;
using UnityEngine.UI;
public class FocusUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Gives this button first focus, so keyboard or controller navigation has a start.
        GetComponent<Button>().Select();
    }
}
