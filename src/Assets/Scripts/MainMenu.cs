/*
 * Switches between menu panels behind a loading-chain transition. SelectMenu_UI records the
 * previous index and starts a coroutine. The coroutine plays the chain animation, waits for
 * LoadingBeh's UnLoadingChain state, then activates only the chosen panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject LoadingCanvas;

    int Menus_int;
    int LastMenu_int;

    public GameObject[] Menus;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Submit"))
        {
        }

        if(Input.GetButtonDown("Cancel"))
        {
            // Example: on panel 0, choosing 2 sets the last panel to 0; Cancel goes to 0 and sets
            // the last panel to 2, so repeated Cancel toggles between the two.
            SelectMenu_UI(LastMenu_int);
        }

    }

    public void SelectMenu_UI(int id)
    {
        LastMenu_int = Menus_int;
        Menus_int = id;

        StartCoroutine(SelectMenu(id));
    }

     IEnumerator SelectMenu(int id)
    {

        LoadingCanvas.GetComponent<LoadingBeh>().GoToChain();

        while (!LoadingCanvas.GetComponent<LoadingBeh>().AnimeStateChain())
        {
            yield return null;
        }

        foreach (GameObject Menu in Menus)
        {
            Menu.SetActive(false);
        }

        // id must be a valid index into Menus.
        Menus[id].SetActive(true);

        StopCoroutine(SelectMenu(id));

    }
}
