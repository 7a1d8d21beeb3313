/*
 * Controls a loading-screen animator and scene changes. Start shows the shared static
 * ExtraLevelString and plays UnLoading. GoToLevelFunct plays Loading, waits until that state is
 * more than 90% through, then loads the scene asynchronously. AnimeStateChain lets MainMenu wait
 * for UnLoadingChain after GoToChain.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBeh : MonoBehaviour
{
    Animator anim;
    /// <summary>
    /// Being static, the value survives scene loads, so text set before loading shows on the next
    /// loading screen.
    /// </summary>
    public static string ExtraLevelString;

    public Text Extra_Text1;
    bool Loading;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        // Extra_Text1 must be assigned in the inspector.
        Extra_Text1.text = ExtraLevelString;

        Come();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LevelString_Set(string exf)
    {
        ExtraLevelString = exf;
        Extra_Text1.text = ExtraLevelString;
    }
    public void GoToChain()
    {
        anim.Play("LoadingChain");
    }
    public void Come()
    {
        anim.Play("UnLoading");
    }
    public void GoTo()
    {
        // Does not restart Loading once that state is already more than 90% through.
        if (!AnimeState())
        {
            anim.Play("Loading");
        }

    }

    public bool AnimeStateChain()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("UnLoadingChain"))
        {
            return true;
        }
        return false;
    }

    public bool AnimeState()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Loading"))
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
            {
                return true;
            }
        }
        return false;
    }

    public void GoToLevelFunct(string Level)
    {
        // Loading is set and never cleared, so each instance honours only its first request.
        if (!Loading)
        {
            StartCoroutine(GoToLevel(Level));
        }
    }


    IEnumerator GoToLevel(string level)
    {

        GoTo();
        // The coroutine runs synchronously up to its first yield, so Loading is already true when
        // GoToLevelFunct returns.
        Loading = true;

        // Polls once per frame; if another Play replaces the Loading state, this loop keeps
        // waiting.
        while (!AnimeState())
        {
            yield return null;
        }
        StartCoroutine(LoadAsyncScene(level));
    }

    IEnumerator LoadAsyncScene(string level)
    {

        // The scene name must be one that is included in the build.
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(level);

        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
    

}
