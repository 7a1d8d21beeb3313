using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A box as a scene would hold it; the stand-in's scene is static, so the tests run one at a time.
static class Make
{
    /// <summary>
    /// The position is set before the collider is added, and the size is the collider's. Callers
    /// tag the returned object or add components to it.
    /// </summary>
    public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        var collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }
}

public class PlayerTests
{
    /// <summary>
    /// Holding right for 40 frames (0.8 s) must reach a speed above 4 while the player stays at y
    /// 0.8 on the ground. The Running state and the running-smoke emission must both be on.
    /// </summary>
    [Fact]
    public void Job01_WalkRunAndJump()
    {
        var level = new Level();
        var body = level.Onko.GetComponent<Rigidbody>();
        Input.SetAxis("Horizontal", 1);
        Engine.Frames(40);
        float walking = body.velocity.x;
        Assert.True(walking > 4);
        Assert.Equal(0.8f, level.Onko.transform.position.y, 2);
        Assert.True(level.Rat.PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Running"));
        Assert.True(level.Rat.RunningSmoke.emission.enabled);

        // Run is added while right stays held, and 40 more frames must raise the speed by over 20
        // percent.
        Input.SetButton("Run", true);
        Engine.Frames(40);
        Assert.True(body.velocity.x > walking * 1.2f);

        // With Run and right still held, five frames of jump must lift the player above 1.1 and
        // play the first jump clip. 30 frames after release it must be back at 0.8.
        Input.SetButton("Jump", true);
        Engine.Frames(5);
        Input.SetButton("Jump", false);
        Assert.True(level.Onko.transform.position.y > 1.1f);
        Assert.Contains(level.Rat.Jump_Aud[0], level.Onko.GetComponent<AudioSource>().played);
        Engine.Frames(30);
        Assert.Equal(0.8f, level.Onko.transform.position.y, 2);
    }

    /// <summary>
    /// After one idle frame, jump is held for four frames and then stomp. Within two frames player
    /// control must be off and the first hit clip must play.
    /// </summary>
    [Fact]
    public void Job01_StompFallsFastAndSmokesOnLanding()
    {
        var level = new Level();
        Engine.Frame();
        Input.SetButton("Jump", true);
        Engine.Frames(4);
        Input.SetButton("Jump", false);
        Input.SetButton("Stomp", true);
        Engine.Frames(2);
        Assert.False(level.Rat.moveplayer);
        Assert.Contains(level.Rat.Hit_Aud[0], level.Onko.GetComponent<AudioSource>().played);
        // Stomp stays held through the 40-frame fall, and the landing must play the stomp smoke.
        // Control must return 20 frames after release.
        Engine.Frames(40);
        Assert.Equal(0.8f, level.Onko.transform.position.y, 2);
        Assert.True(level.Rat.StompSmoke.isPlaying);
        Input.SetButton("Stomp", false);
        Engine.Frames(20);
        Assert.True(level.Rat.moveplayer);
    }

    [Fact]
    public void Job01_SpinAfterManyTurns()
    {
        var level = new Level();
        Engine.Frame();
        // Direction360 is set straight to 16. Two frames of pushing right must then show the
        // Spinning state.
        level.Rat.Direction360 = 16;
        Input.SetAxis("Horizontal", 1);
        Engine.Frames(2);
        Assert.True(level.Rat.PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Spinning"));
    }

    [Fact]
    public void Job01_WallSlideAndClimbing()
    {
        var level = new Level();
        // The solid wall is 0.4 thick, centred at x 0.65, so its near face is at x 0.45, and it
        // spans y 0 to 10. The player runs into it for 20 frames and then jumps.
        Make.Box("Wall", new Vector3(0.65f, 5, 0), new Vector3(0.4f, 10, 4), false);
        Input.SetAxis("Horizontal", 1);
        Engine.Frames(20);
        Input.SetButton("Jump", true);
        Engine.Frames(2);
        Input.SetButton("Jump", false);
        bool slid = false;
        // The slide may last only some frames, so each of the next 80 frames is checked, and any
        // hit counts.
        for (int i = 0; i < 80; i++)
        {
            Engine.Frame();
            slid |= level.Rat.PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("WallSliding");
        }
        Assert.True(slid);

        // Power 3 is applied by calling Powers directly, without waiting a frame. A second jump
        // must then take the player above y 3 in the Climbing state.
        level.Rat.powerup = 3;
        level.Rat.Powers();
        Input.SetButton("Jump", true);
        Engine.Frames(2);
        Input.SetButton("Jump", false);
        Engine.Frames(20);
        Assert.True(level.Onko.transform.position.y > 3);
        Assert.True(level.Rat.PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Climbing"));
    }

    [Fact]
    public void Job02_PowerUps()
    {
        var level = new Level();
        // Power-up 2 must show skin 2 after one frame. Holding Run must then spawn a fireball,
        // found by its clone name among active objects.
        level.Rat.powerup = 2;
        Engine.Frame();
        Assert.Same(level.Rat.Skins[2], level.Rat.Player_Material.mainTexture);
        Input.SetButton("Run", true);
        Engine.Frames(2);
        Assert.NotNull(GameObject.Find("FireBall(Clone)"));

        Input.SetButton("Run", false);
        // Run is released, power-up 4 is set and a Powerup-tagged trigger is placed on the player.
        // Gravity must become -1, climbing must be on, the second extra must be shown and backpack
        // skin 4 must be used.
        level.Rat.powerup = 4;
        Make.Box("Mushroom", level.Onko.transform.position, Vector3.one, true).tag = "Powerup";
        Engine.Frames(2);
        Assert.Equal(-1f, level.Rat.Gravity);
        Assert.True(level.Rat.Climbing);
        Assert.True(level.Rat.Extras[1].activeSelf);
        Assert.Same(level.Rat.Backpack_Skins[4], level.Rat.Backpack_Material.mainTexture);
    }

    [Fact]
    public void Job03_BackpackGrowsThenRolls()
    {
        var level = new Level();
        var rat = level.Rat;
        // Weight 50 must show backpack model 1 at scale 3.5, with the body's box collider on.
        level.Manager.Weight = 50;
        Engine.Frames(2);
        Assert.True(rat.Backpack_objects[1].activeSelf);
        Assert.Equal(3.5f, rat.Backpack.transform.localScale.x, 3);
        Assert.True(level.Onko.GetComponent<BoxCollider>().enabled);

        // Weight 120, with right held, must switch to model 2 and move collision to the backpack's
        // sphere collider. The player must be in Rolling_Idle and still get past x 1.
        level.Manager.Weight = 120;
        Input.SetAxis("Horizontal", 1);
        Engine.Frames(50);
        Assert.True(rat.Backpack_objects[2].activeSelf);
        Assert.True(rat.BackPackCol.GetComponent<SphereCollider>().enabled);
        Assert.False(level.Onko.GetComponent<BoxCollider>().enabled);
        Assert.True(rat.PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Rolling_Idle"));
        Assert.True(level.Onko.transform.position.x > 1);
    }

    [Fact]
    public void Job04_CollectiblesByWeight()
    {
        var level = new Level();
        Input.SetAxis("Horizontal", 1);
        // 130 frames (2.6 s) of walking right must carry the player past x 9.5 and bring the
        // weight to exactly 10. The item name keeps a trailing space.
        Engine.Frames(130);
        Assert.True(level.Onko.transform.position.x > 9.5f);
        Assert.Equal(10, level.Manager.Weight);
        Assert.Equal("Cheese ", level.Manager.ItemName_UI.text);
        Assert.NotNull(level.HeavyCheese.GetComponent<BoxCollider>());
        Assert.True(level.Cheese == null);
    }

    /// <summary>
    /// Builds a solid unit brick with an Animator and an Item. It gets a fresh hit clip, and a
    /// particle system on an object of its own, so both can be checked.
    /// </summary>
    static Item Brick(Vector3 position, bool breakable)
    {
        var brick = Make.Box("Brick", position, Vector3.one, false);
        brick.AddComponent<Animator>();
        var item = brick.AddComponent<Item>();
        item.Breakable = breakable;
        item.OnHit = new AudioClip();
        item.ParticleS = new GameObject("Bits").AddComponent<ParticleSystem>();
        return item;
    }

    /// <summary>
    /// Reads the state of animator layer 0 on the component's object.
    /// </summary>
    static bool Playing(Component on, string state) => on.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);

    [Fact]
    public void Job06_BrickBreaksWhenHitFromBelow()
    {
        var level = new Level();
        // The breakable brick's bottom is at y 2.1, above the player at x 0. Jumping into it must
        // break it, start its particles, remove its collider and play its clip on the manager's
        // source.
        var brick = Brick(new Vector3(0, 2.6f, 0), true);
        var other = Brick(new Vector3(5, 2.6f, 0), false);
        Engine.Frame();
        Input.SetButton("Jump", true);
        Engine.Frames(10);
        Assert.True(Playing(brick, "Brick_Break"));
        Assert.True(brick.ParticleS.isPlaying);
        Assert.Null(brick.GetComponent<BoxCollider>());
        Assert.Contains(brick.OnHit, level.Manager.GetComponent<AudioSource>().played);

        // Jump is never released, and the player is moved under the unbreakable brick at x 5.
        // After 30 frames that brick must play Brick_Hit and keep its collider.
        level.Onko.transform.position = new Vector3(5, 0.8f, 0);
        Engine.Frames(30);
        Assert.True(Playing(other, "Brick_Hit"));
        Assert.NotNull(other.GetComponent<BoxCollider>());
    }

    [Fact]
    public void Job06_BrickBreaksWhenStompedOrClicked()
    {
        var level = new Level();
        var stomped = Brick(new Vector3(0, -0.5f, 0), true);
        // The player starts at y 3 over a breakable brick whose top is at y 0, and stomps after
        // three frames.
        level.Onko.transform.position = new Vector3(0, 3, 0);
        Engine.Frames(3);
        Input.SetButton("Stomp", true);
        Engine.Frames(40);
        Assert.True(Playing(stomped, "Brick_Break"));

        // For the brick at (3, 5, 0), the mouse is put on its screen point through Camera.main.
        // One frame with the left button held must break it.
        var clicked = Brick(new Vector3(3, 5, 0), true);
        Engine.Frame();
        Input.mousePosition = Camera.main.WorldToScreenPoint(clicked.transform.position);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame();
        Assert.True(Playing(clicked, "Brick_Break"));
    }

    [Fact]
    public void Job15_FireBallFliesThenExpires()
    {
        var level = new Level();
        // A clone of the player's fireball prefab starts at (0, 3, -3). After five frames it must
        // have moved along +z and be falling, and 50 frames later it must be destroyed.
        var ball = Object.Instantiate(level.Rat.FireBall, new Vector3(0, 3, -3), Quaternion.identity);
        Engine.Frames(5);
        Assert.True(ball.transform.position.z > -3);
        Assert.True(ball.GetComponent<Rigidbody>().velocity.y < 0);
        Engine.Frames(50);
        Assert.True(ball == null);
    }

    [Fact]
    public void Job15_FireBallGoesOnHittingThePlayer()
    {
        var level = new Level();
        // Here the ball starts at the player's height, 2 units behind on z, with LifeSpan set to
        // 10 before any frame. It must still be gone after 45 frames.
        var ball = Object.Instantiate(level.Rat.FireBall, new Vector3(0, 0.8f, -2), Quaternion.identity);
        ball.GetComponent<FireBall>().LifeSpan = 10;
        Engine.Frames(45);
        Assert.True(ball == null);
    }
}
