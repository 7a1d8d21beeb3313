using System.Globalization;
using UnityEngine;
using UnityEngine.PSVita;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The player is moved straight onto the coin, yet 20 frames (0.4 s) of overlap must add
    /// exactly one coin. The coin's clip must be heard through the manager's AudioSource, its scale
    /// must fall under half and its collider must be gone.
    /// </summary>
    [Fact]
    public void Job05_CoinCountsOnce()
    {
        var level = new Level();
        level.Onko.transform.position = level.Coin.transform.position;
        Engine.Frames(20);
        Assert.Equal(1, level.Manager.Coins);
        Assert.Contains(level.Coin.OnHit, level.Manager.GetComponent<AudioSource>().played);
        Assert.True(level.Coin.transform.localScale.x < 0.5f);
        Assert.Null(level.Coin.GetComponent<BoxCollider>());
    }

    [Fact]
    public void Job07_CheckpointThenDeadZone()
    {
        var level = new Level();
        // The flag's Animator sits on child 0 of the checkpoint, not on the checkpoint itself.
        var flag = level.Checkpoint.transform.GetChild(0).GetComponent<Animator>();
        level.Onko.transform.position = level.Checkpoint.transform.position;
        Engine.Frames(30);
        Assert.Same(level.Checkpoint.transform, level.Manager.SpawnPoint);
        Assert.True(flag.GetCurrentAnimatorStateInfo(0).IsName("Flag_Down"));
        Assert.Same(level.Checkpoint.CheckpointTextures[1], level.Checkpoint.FlagMesh.material.mainTexture);

        level.Onko.transform.position = level.DeadZone.transform.position;
        Engine.Frames(2);
        // Two frames after the player enters the dead zone, it must be at x 15 to two decimal
        // places.
        Assert.Equal(15, level.Onko.transform.position.x, 2);
        Engine.Frames(2);
        // Assert.Single over the recorded clips: the checkpoint played one clip in all, across the
        // first touch and the respawn.
        Assert.Single(level.Checkpoint.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void Job08_TimedModeAndHud()
    {
        // Invariant culture formats 12.5 with a dot, so the text comparison below does not depend
        // on the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var level = new Level();
        var manager = level.Manager;
        manager.Weight = 12.5f;
        // After one second the 60-second timer reads 59, and its fill is 59/60, about 0.983,
        // checked to three decimals.
        Engine.Frames(50);
        Assert.Equal("Time: 59", manager.Timer_Time_UI.text);
        Assert.Equal(59 / 60f, manager.TimerFill_UI.fillAmount, 3);
        Assert.Equal("12.5", manager.Collectible_Text_UI.text);
        Assert.Equal("10", manager.Collectible_Goal_UI.text);
        // A goal of zero is then expected to read None rather than 0.
        manager.Weight_Goal = 0;

        // Writing the timer directly skips the wait. 10 frames take 0.2 s off, leaving about 19.9,
        // when the faster music and the looping TimeEnding clip on the manager are expected.
        manager.timer = 20.1f;
        Engine.Frames(10);
        Assert.Equal("None", manager.Collectible_Goal_UI.text);
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().pitch > 1);
        var source = manager.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop);
        Assert.Same(manager.TimeEnding, source.clip);

        // 0.01 is less than one 0.02-second frame. After 40 frames the active scene name is still
        // null, and by frame 60 it is MainMenu, so the switch comes between 0.8 and 1.2 s after
        // time runs out.
        manager.timer = 0.01f;
        Engine.Frames(40);
        Assert.Null(SceneManager.GetActiveScene().name);
        Engine.Frames(20);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job09_PauseToggleAndDebugPanel()
    {
        var level = new Level();
        var manager = level.Manager;
        Engine.Frame();
        Input.SetButton("Pause", true);
        Engine.Frame();
        Input.SetButton("Pause", false);
        // The timer is read after the frame of the press, so the 10 paused frames that follow must
        // leave it exactly equal.
        float paused = manager.timer;
        Engine.Frames(10);
        Assert.True(manager.PauseCanvas.activeSelf);
        Assert.False(manager.Canvas_Gameplay.activeSelf);
        Assert.Equal(paused, manager.timer);

        // Pause is held again for five frames: the panel closes, the gameplay canvas returns and
        // the timer runs on.
        Input.SetButton("Pause", true);
        Engine.Frames(5);
        Assert.False(manager.PauseCanvas.activeSelf);
        Assert.True(manager.Canvas_Gameplay.activeSelf);
        Assert.True(manager.timer < paused);

        // Pause is still held here. Joystick button 6 together with Submit must open the debug
        // panel within one frame.
        Input.SetKey(KeyCode.Joystick1Button6, true);
        Input.SetButton("Submit", true);
        Engine.Frame();
        Assert.True(manager.Debuger.activeSelf);
    }

    /// <summary>
    /// At weight 9 the gate stays at height 1 for a second. At weight 10, six seconds of frames
    /// must bring it to height 4, compared to one decimal place.
    /// </summary>
    [Fact]
    public void Job10_GateRisesAtItsWeightGoal()
    {
        var level = new Level();
        var gate = level.Gate.transform;
        level.Manager.Weight = 9;
        Engine.Frames(50);
        Assert.Equal(1, gate.position.y, 3);
        level.Manager.Weight = 10;
        Engine.Frames(300);
        Assert.Equal(4, gate.position.y, 1);
    }

    /// <summary>
    /// The camera is first pulled back to z -20, so its asserted position shows that it was moved.
    /// With the right stick up for two frames, the perspective camera must sit at (0, 5.8, -10),
    /// tilted 20 to 30 degrees about x.
    /// </summary>
    [Fact]
    public void Job11_CameraFollowsIn3DAndKeepsItsZIn2D()
    {
        var level = new Level();
        var camera = level.Manager.transform;
        camera.position = new Vector3(0, 0, -20);
        Input.SetAxis("Vertical_R", 1);
        Engine.Frames(2);
        Assert.False(Camera.main.orthographic);
        Assert.Equal(0, camera.position.x, 2);
        Assert.Equal(5.8f, camera.position.y, 2);
        Assert.Equal(-10, camera.position.z, 2);
        Assert.True(camera.rotation.x > 0.1f);
        Assert.InRange(camera.rotation.eulerAngles.x, 20, 30);

        // On a fresh Level in 2D mode the camera turns orthographic and goes to height 4.4,
        // keeping the z of -20 it was given.
        level = new Level();
        camera = level.Manager.transform;
        camera.position = new Vector3(0, 0, -20);
        level.Manager.GetComponent<CameraF>().C_2D = true;
        Engine.Frames(2);
        Assert.True(Camera.main.orthographic);
        Assert.Equal(4.4f, camera.position.y, 2);
        Assert.Equal(-20, camera.position.z, 2);
    }

    /// <summary>
    /// The Dossun is a trigger box 4 tall, centred at y 2 over x 0. It must play Drop after 10
    /// frames, still play it 10 frames after the player is moved to x -5, and be in Rest 50 frames
    /// after that.
    /// </summary>
    [Fact]
    public void Job14_DossunDropsThenRests()
    {
        var level = new Level();
        var dossun = Make.Box("Dossun", new Vector3(0, 2, 0), new Vector3(1, 4, 1), true);
        var animator = dossun.AddComponent<Animator>();
        dossun.AddComponent<Dossun>();
        Engine.Frames(10);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Drop"));
        level.Onko.transform.position = new Vector3(-5, 0.8f, 0);
        Engine.Frames(10);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Drop"));
        Engine.Frames(50);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Rest"));
    }

    [Fact]
    public void Job16_MovingPlatformCarriesThePlayer()
    {
        var level = new Level();
        var platform = Make.Box("Platform", new Vector3(5, 0.8f, 0), new Vector3(2, 2, 2), true);
        platform.AddComponent<MovingPlatform>();
        Engine.Frame();
        level.Onko.transform.position = platform.transform.position;
        Engine.Frame();
        // Inside the trigger the player becomes a child of the platform.
        Assert.Same(platform.transform, level.Onko.transform.parent);
        // No frame runs here. The player's world position is worked out from its parent's, so
        // moving the platform one unit forward puts the player at z 1 at once.
        platform.transform.position += Vector3.forward;
        Assert.Equal(1, level.Onko.transform.position.z, 2);
        // Back at the origin, outside the trigger, one frame unparents the player.
        level.Onko.transform.position = Vector3.zero;
        Engine.Frame();
        Assert.Null(level.Onko.transform.parent);
    }

    /// <summary>
    /// No Level is built: a lone HoverCollect object stands at the origin.
    /// </summary>
    [Fact]
    public void Job17_HoverItemLiftsAndSettles()
    {
        Engine.Clear();
        var item = new GameObject("Hover").AddComponent<HoverCollect>().transform;
        Engine.Frame();
        // Holding C for five frames lifts the item above 0.5. After release, 100 frames (2 s)
        // bring it back to 0.
        Input.SetKey(KeyCode.C, true);
        Engine.Frames(5);
        Assert.True(item.position.y > 0.5f);
        Input.SetKey(KeyCode.C, false);
        Engine.Frames(100);
        Assert.Equal(0, item.position.y, 2);

        // A secondary PS Vita touch in phase Began lifts the item the same way.
        PSVitaInput.touchesSecondary = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frames(5);
        Assert.True(item.position.y > 0.5f);
    }

    [Fact]
    public void Job18_KeyFollowsTheMouse()
    {
        Engine.Clear();
        // The MainCamera tag lets Camera.main find this camera at z -10.
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var key = Make.Box("Key", Vector3.zero, Vector3.one, false);
        key.AddComponent<Key>();
        // The key is pressed with the left button at (400, 300) and dragged to (500, 250). One
        // frame later its screen projection must land on the new mouse point, to one decimal.
        Input.mousePosition = new Vector3(400, 300, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame();
        Input.mousePosition = new Vector3(500, 250, 0);
        Engine.Frame();
        var onScreen = Camera.main.WorldToScreenPoint(key.transform.position);
        Assert.Equal(500, onScreen.x, 1);
        Assert.Equal(250, onScreen.y, 1);
    }

    [Fact]
    public void Job19_AmbienceWhileThePlayerIsInside()
    {
        var level = new Level();
        // The bush is a 2-unit trigger tagged Tree_Sound, spanning x 4 to 6, with an inactive
        // child, Shown. The billboard sign stands 5 units along z from it.
        var bush = Make.Box("Bush", new Vector3(5, 0.8f, 0), new Vector3(2, 2, 2), true);
        bush.tag = "Tree_Sound";
        var leaves = bush.AddComponent<AudioSource>();
        bush.AddComponent<LeavesSound>();
        bush.AddComponent<CollectableArea>();
        var shown = new GameObject("Shown");
        shown.transform.parent = bush.transform;
        shown.SetActive(false);
        var sign = new GameObject("Sign").AddComponent<Billboard>().transform;
        sign.position = new Vector3(5, 0.8f, 5);
        var effects = level.Rat.Effects_Aud;

        level.Onko.transform.position = bush.transform.position;
        Engine.Frames(2);
        // Two frames inside must start the bush's own sound, show the child and play the grass
        // clip on the player's effects source. The sign's forward must point almost straight along
        // +z.
        Assert.True(leaves.isPlaying && shown.activeSelf && effects.isPlaying);
        Assert.Same(level.Rat.Grass_Aud, effects.clip);
        Assert.True(sign.forward.z > 0.99f);

        // At x 0 the player is outside the bush, and two frames must stop all three again.
        level.Onko.transform.position = new Vector3(0, 0.8f, 0);
        Engine.Frames(2);
        Assert.False(leaves.isPlaying || shown.activeSelf || effects.isPlaying);
    }
}
