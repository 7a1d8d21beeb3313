/*
 * Builds the example scene in code and keeps its main pieces in readonly fields for the caller.
 * The constructor resets the engine with Engine.Clear, then creates each object through Make and
 * adds parts with Child, Box, Clip and Item, which all go through Make or AddComponent. The game's
 * components get their inputs, child objects and blank assets as plain field writes. Since
 * Engine.Clear also clears Input, axes must be set after a Level is built, as Program does.
 */
using UnityEngine;
using UnityEngine.UI;

// The example's level, built in code as a Unity scene would hold it: the host's part, which Unity does for the game.
// Art and sound are blank placeholders.
public class Level
{
    public readonly Manager Manager;
    public readonly Player Rat;
    public readonly GameObject Onko;
    public readonly Coin Coin;
    public readonly Collectible Cheese, HeavyCheese;
    public readonly Checkpoint Checkpoint;
    public readonly DeadZone DeadZone;
    public readonly Gate Gate;
    public readonly LoadingBeh Loading;

    public Level()
    {
        // Clear empties the engine's objects, coroutines, pending destroys, physics pairs and
        // input, so a second Level starts without the first one's objects.
        Engine.Clear();
        var spawn = Make("SpawnPoint", new Vector3(0, 0.8f, 0));
        // This 40 by 1 box spans x -10 to 30 with its top at y 0; solid and without a Rigidbody,
        // it is a wall that physics pushes bodies out of.
        Box(Make("Floor", new Vector3(10, -0.5f, 0)), new Vector3(40, 1, 10), false).gameObject.tag = "Grass";

        Onko = Make("Onko", spawn.transform.position);
        Onko.tag = "Player";
        Onko.AddComponent<Rigidbody>();
        // Centred on y 0.8, this 1.6 high box reaches from 0 to 1.6, so Onko starts resting on the
        // floor.
        Box(Onko, new Vector3(0.8f, 1.6f, 0.8f), false);
        Onko.AddComponent<Animator>();
        Onko.AddComponent<AudioSource>();
        Onko.AddComponent<PickCol>().Picking_Aud = Clip();
        Rat = Onko.AddComponent<Player>();
        Rat.Analog_X = "Horizontal";
        Rat.Analog_Y = "Vertical";
        Rat.Button_Jump = "Jump";
        Rat.Button_Run = "Run";
        Rat.Button_Stomp = "Stomp";
        // 0.8 is half the box height, the distance from Onko's position to the bottom of its box.
        Rat.distToGround = 0.8f;
        Rat.directionKey = new bool[1];
        // This capsule has no Rigidbody, but attachedRigidbody finds Onko's, so physics treats it
        // as one of Onko's solid colliders.
        var extra = Child<CapsuleCollider>("ExtraCol", Onko);
        extra.radius = 0.2f;
        extra.height = 1.2f;
        Rat.ExtraCol = extra.gameObject;
        var backPack = Child<SphereCollider>("BackPackCol", Onko);
        // Both BackPackCol spheres start disabled, and physics skips disabled colliders.
        backPack.enabled = false;
        backPack.gameObject.AddComponent<SphereCollider>().enabled = false;
        Rat.BackPackCol = backPack.gameObject;
        Rat.PlayerRoot = Make("PlayerRoot", Onko.transform.position, Onko);
        Rat.Backpack = Make("Backpack", Onko.transform.position, Rat.PlayerRoot);
        Rat.Backpack_objects = new[] { Make("Backpack_S", Vector3.zero, Rat.Backpack), Make("Backpack_M", Vector3.zero, Rat.Backpack), Make("Backpack_L", Vector3.zero, Rat.Backpack) };
        Rat.Extras = new[] { Make("Claws", Vector3.zero, Onko), Make("Wings", Vector3.zero, Onko) };
        Rat.Mario_Face = Child<Renderer>("Face", Onko).gameObject;
        Rat.Face = new Material();
        Rat.RunningSmoke = Child<ParticleSystem>("RunningSmoke", Onko);
        Rat.StompSmoke = Child<ParticleSystem>("StompSmoke", Onko);
        Rat.Audef_Steps = Child<AudioSource>("Steps", Onko);
        Rat.Effects_Aud = Child<AudioSource>("Effects", Onko);
        Rat.Player_Material = new Material();
        Rat.Backpack_Material = new Material();
        Rat.Skins = new[] { new Texture(), new Texture(), new Texture(), new Texture(), new Texture() };
        Rat.Backpack_Skins = new[] { new Texture(), new Texture(), new Texture(), new Texture(), new Texture() };
        Rat.Jump_Aud = new[] { Clip() };
        Rat.StepGrass_Aud = new[] { Clip() };
        Rat.StepWood_Aud = new[] { Clip() };
        Rat.Sprint_Aud = new[] { Clip() };
        Rat.Hit_Aud = new[] { Clip(), Clip() };
        Rat.Picking_Aud = Clip();
        Rat.Grass_Aud = Clip();
        Rat.FireBall = GameObject.Prefab("FireBall");
        Rat.FireBall.AddComponent<FireBall>().LifeSpan = 1;
        Rat.FireBall.AddComponent<Rigidbody>();
        Rat.FireBall.AddComponent<SphereCollider>().radius = 0.25f;

        var mainCamera = Make("Main Camera", new Vector3(0, 5, -10));
        // The MainCamera tag lets Camera.main find this camera, which mouse raycasts need.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        var canvas = Make("Canvas_Gameplay", Vector3.zero);
        Manager = mainCamera.AddComponent<Manager>();
        Manager.Mode = 2;
        Manager.Time_Goal = 60;
        Manager.Weight_Goal = 10;
        Manager.Canvas_Gameplay = canvas;
        Manager.TimerFill_UI = Child<Image>("TimerFill", canvas);
        Manager.Timer_Time_UI = Child<Text>("Timer", canvas);
        Manager.Collectible_Text_UI = Child<Text>("Weight", canvas);
        Manager.Collectible_Goal_UI = Child<Text>("Goal", canvas);
        Manager.ItemName_UI = Child<Text>("ItemName", canvas);
        Manager.TimeEnding = Clip();
        Manager.PauseCanvas = Make("PauseCanvas", Vector3.zero);
        Manager.PauseCanvas.SetActive(false);
        Manager.Debuger = Make("Debuger", Vector3.zero);
        Manager.Debuger.SetActive(false);
        Manager.SpawnPoint = spawn.transform;
        Manager.Player = Onko;
        Manager.PauseButton = "Pause";
        Manager.SubmitButton = "Submit";
        var follow = mainCamera.AddComponent<CameraF>();
        follow.Target = Onko;
        follow.Offset = new Vector3(0, 0, -10);

        Make("Music", Vector3.zero).AddComponent<AudioSource>();
        var loading = Make("Loading", Vector3.zero);
        // Once a state's time reaches 1, about 50 frames at 0.02 per frame after LoadingChain is
        // played, the Animator switches to UnLoadingChain.
        loading.AddComponent<Animator>().Chain("LoadingChain", "UnLoadingChain");
        Loading = loading.AddComponent<LoadingBeh>();
        Loading.Extra_Text1 = Child<Text>("Extra_Text1", loading);

        Coin = Make("Coin", new Vector3(3, 0.8f, 0)).AddComponent<Coin>();
        Coin.Rotate = true;
        Coin.OnHit = Clip();
        // The coin's unit trigger box is at Onko's height and depth, so passing x 3 overlaps it
        // and sends OnTriggerEnter to both.
        Box(Coin.gameObject, Vector3.one, true);
        Cheese = Item("Cheese 1", 6, 10);
        HeavyCheese = Item("Cheese 2", 9, 50);
        Gate = Make("Gate", new Vector3(12, 1, 3)).AddComponent<Gate>();
        Gate.goal = 10;
        Gate.value = 3;

        var flag = Make("Checkpoint", new Vector3(15, 1, 0));
        // This trigger box spans y 0 to 2, so Onko's box overlaps it when passing x 15.
        Box(flag, new Vector3(1, 2, 1), true);
        flag.AddComponent<AudioSource>();
        Child<Animator>("Flag", flag);
        Checkpoint = flag.AddComponent<Checkpoint>();
        Checkpoint.FlagMesh = Child<SkinnedMeshRenderer>("FlagMesh", flag);
        Checkpoint.CheckpointTextures = new[] { new Texture(), new Texture() };
        Checkpoint.FlagPick = Clip();
        DeadZone = Make("DeadZone", new Vector3(20, 1, 0)).AddComponent<DeadZone>();
        // This trigger spans x 19.5 to 20.5 and the floor's full depth, across any path along the
        // floor.
        Box(DeadZone.gameObject, new Vector3(1, 4, 10), true);
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = position;
        return made;
    }

    /// <summary>
    /// The part is built at its parent's position and parented to it.
    /// </summary>
    static T Child<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent.transform.position, parent).AddComponent<T>();

    static BoxCollider Box(GameObject on, Vector3 size, bool trigger)
    {
        var box = on.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static AudioClip Clip() => new AudioClip();

    /// <summary>
    /// Each item is a 0.6 trigger cube at Onko's height on z 0; only the name, x and weight vary.
    /// </summary>
    static Collectible Item(string name, float x, float weight)
    {
        var item = Make(name, new Vector3(x, 0.8f, 0));
        item.tag = "Collectible";
        Box(item, new Vector3(0.6f, 0.6f, 0.6f), true);
        var collectible = item.AddComponent<Collectible>();
        collectible.Item_Weight = weight;
        return collectible;
    }
}
