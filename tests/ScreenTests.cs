/*
 * Checks the menu and screen scripts. These are the main menu's switch between two menu objects
 * and back on Cancel, the loading screen's text and its single scene load, the event system
 * regaining a selected button, and the logo animation on Submit. Each test builds only what its
 * script reads, a Level or objects on a cleared engine, then steps frames and checks active flags,
 * selection, animator states and the scene name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void Job12_MainMenuSwitchesOnceTheChainTurnsAndCancelGoesBack()
    {
        var level = new Level();
        var menus = new[] { new GameObject("Title"), new GameObject("Options") };
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.LoadingCanvas = level.Loading.gameObject;
        menu.Menus = menus;
        Engine.Frame();
        // Both menus must stay active for 40 frames after the switch, and only Options by frame
        // 60. 60 frames of Cancel must bring back Title alone.
        menu.SelectMenu_UI(1);
        Engine.Frames(40);
        Assert.True(menus[0].activeSelf && menus[1].activeSelf);
        Engine.Frames(20);
        Assert.False(menus[0].activeSelf);
        Assert.True(menus[1].activeSelf);

        Input.SetButton("Cancel", true);
        Engine.Frames(60);
        Assert.True(menus[0].activeSelf);
        Assert.False(menus[1].activeSelf);
    }

    [Fact]
    public void Job13_LoadingScreenLoadsItsLevelOnlyOnce()
    {
        // The static text is set before the Level is built, so the loading screen shows it from
        // its first frame.
        LoadingBeh.ExtraLevelString = "World 1";
        var level = new Level();
        var loading = level.Loading;
        Engine.Frame();
        Assert.True(loading.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("UnLoading"));
        Assert.Equal("World 1", loading.Extra_Text1.text);
        loading.LevelString_Set("World 2");
        Assert.Equal("World 2", loading.Extra_Text1.text);

        // The first load must land between frames 40 and 50. A second call after it must leave the
        // scene at Level2 for 60 frames.
        loading.GoToLevelFunct("Level2");
        Engine.Frames(40);
        Assert.Null(SceneManager.GetActiveScene().name);
        Engine.Frames(10);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        loading.GoToLevelFunct("Level3");
        Engine.Frames(60);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job20_ControllerFocusComesBack()
    {
        Engine.Clear();
        // Constructing the EventSystem makes it current. After one frame the Play button must be
        // selected, and one frame after the selection is cleared it must be selected again.
        var events = new GameObject("EventSystem").AddComponent<EventSystem>();
        var button = new GameObject("Play");
        button.AddComponent<Button>();
        button.AddComponent<FocusUI>();
        events.gameObject.AddComponent<ControllerRefocus>();
        Engine.Frame();
        Assert.Same(button, events.currentSelectedGameObject);
        events.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Same(button, events.currentSelectedGameObject);
    }

    [Fact]
    public void Job21_LogoPlaysOnSubmit()
    {
        Engine.Clear();
        var logo = new GameObject("Logo");
        var animator = logo.AddComponent<Animator>();
        logo.AddComponent<LogoSmall>();
        // The logo must not be in Canvas_Logo_Small after an idle frame, only after a frame with
        // Submit held.
        Engine.Frame();
        Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("Canvas_Logo_Small"));
        Input.SetButton("Submit", true);
        Engine.Frame();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Canvas_Logo_Small"));
    }
}
