/*
 * Each physics step this script moves a player character, reading a weight value from the Manager
 * on the main camera and resizing a backpack to match. Once the weight passes 100 it switches from
 * normal controls to a rolling mode. Update samples three held buttons into fields, and
 * FixedUpdate then runs backpack sizing, particle effects, animation choice and movement in that
 * order. Animation and movement share state through fields such as WallSlide, ClimbingAnimation,
 * playspinanim, Sprinting and MovSpeed, and through the Animator float "JumpOrDrop", which marks a
 * stomp drop when above about 0.4. Powers applies the powerup index to skins, pitch and movement
 * tuning, and raycast helpers probe the ground, ceiling and wall ahead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

    /// <summary>
    /// Written by IsGrounded: 1 when both probes on the +x world side miss the ground, 2 when both
    /// -x probes miss, with the +x pair tested first.
    /// </summary>
    public int IsOnEdge;
    /// <summary>
    /// Index into Skins and Backpack_Skins, so both arrays need more entries than its value; Powers
    /// treats 0, 2, 3 and 4 specially and gives every other value the default tuning.
    /// </summary>
    public int powerup;

    /// <summary>
    /// Spin counter kept by CheckSpin: it gains 1 per change in the horizontal axis, decays toward
    /// 0 each call, and reads as a spin above 15.
    /// </summary>
    public float Direction360;
    /// <summary>
    /// Only element 0 is read or written, so the array needs at least one element.
    /// </summary>
    public bool[] directionKey;
    /// <summary>
    /// The horizontal axis value from the previous CheckSpin call, compared to detect a change.
    /// </summary>
    public float LastDirection;

    public bool P2;

    /// <summary>
    /// Set each newControl call to whether IsTop or IsBottom found something above or below.
    /// </summary>
    public bool Interact;
    /// <summary>
    /// Set while grounded once the stomp-drop Jump animation passes 60 percent; Effects plays
    /// StompSmoke while it is true.
    /// </summary>
    private bool Stomp;

    private bool WallSlide;
    /// <summary>
    /// Switched on by powerups 3 and 4; when set, facing a wall while not falling drives the player
    /// upward at 10.
    /// </summary>
    public bool Climbing;
    private bool ClimbingAnimation;

    /// <summary>
    /// The collider object hit by IsTop's upward rays, kept from the last successful call.
    /// </summary>
    public GameObject Interact_Object;

    /// <summary>
    /// When true, forward/back input is ignored and facing snaps to a yaw of +90 or -90 degrees.
    /// </summary>
    public bool Controlls_2D;
    /// <summary>
    /// Divides horizontal air speed while wall sliding, so the default of 6 cuts sideways drift to
    /// a sixth.
    /// </summary>
    public float wallslide_Sideways = 6f;
    /// <summary>
    /// Divides downward velocity during a wall slide: falling at -8 with the default 2 gives a
    /// target of -4.
    /// </summary>
    public float WallSlide_Y = 2f;

    public GameObject Mario_Face;
    public Material Face;

    public GameObject ExtraCol;
    /// <summary>
    /// Wall-jump strength: a jump from a wall slide sets velocity to this value backward from the
    /// facing direction and the same value upward.
    /// </summary>
    public float slidingJumpForce;

    /// <summary>
    /// Vertical velocity target during an ordinary Jump animation after 3 percent of it has played;
    /// Powers overwrites this and the values below.
    /// </summary>
    public float Gravity = -10f;
    /// <summary>
    /// Upward velocity on jump, multiplied by the transform's y scale.
    /// </summary>
    public float JumpAmount = 100f;
    public float ExtraJumpAmount = 40f;
    public float MoveSpeedValue = 5f;
    /// <summary>
    /// Speed multiplier: 1.5 while the run button is held, otherwise 1.
    /// </summary>
    float RunSpeedValue = 1f;
    /// <summary>
    /// Length of IsTop's upward rays, with 0.1 added.
    /// </summary>
    public float PlayerHeight = 1.618f;
    /// <summary>
    /// Current velocity magnitude divided by 6 while the stick is moved and movement is allowed,
    /// otherwise 0; a speed of 6 gives 1. It drives animation speed, step pitch and running smoke.
    /// </summary>
    private float MovSpeed;
    /// <summary>
    /// Copied from Manager.Weight at the start of every FixedUpdate.
    /// </summary>
    private float weight;

    public Animator PlayerAnimator;
    public GameObject PlayerRoot;

    private Rigidbody PlayerPhysics;
    Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Downward ray length used by the ground checks, before their added margin.
    /// </summary>
    public float distToGround;

    /// <summary>
    /// Cleared when a stomp drop starts and set again when that Jump animation finishes; while
    /// false, steering and horizontal air control are suppressed.
    /// </summary>
    public bool moveplayer = true;
    /// <summary>
    /// Traction factor. Above a speed of 1 it eases toward 4 - speed/2, so a speed of 4 targets 2
    /// and a speed of 10 targets -1. It scales ground acceleration and turn rate, so faster
    /// movement turns and accelerates more loosely.
    /// </summary>
    public float Drift = 0;

    //AUDIO------------------DECLARATION

    [Header("Audio")]
    private AudioSource Audef;
    public AudioSource Audef_Steps;
    public AudioSource Effects_Aud;

    /// <summary>
    /// SprintOrLerp eases toward 0.9 while sprinting on the ground and is fed to the "SprintOr"
    /// animator parameter.
    /// </summary>
    private bool Sprinting; private float SprintOrLerp;

    public AudioClip[] Jump_Aud;
    public AudioClip[] StepGrass_Aud;
    public AudioClip[] StepWood_Aud;
    public AudioClip[] Sprint_Aud;
    /// <summary>
    /// AudioEffects reads entries 0 and 1, so at least two clips are needed.
    /// </summary>
    public AudioClip[] Hit_Aud;
    public AudioClip Picking_Aud;
    public AudioClip Grass_Aud;

    [Header("Controlls")]
    public string Button_Jump;
    public string Button_Run;
    public string Button_Stomp;

    public string Analog_X;
    public string Analog_Y;

    public string Analog_2_X;
    public string Analog_2_Y;


    [Header("Effects")]
    private bool playspinanim;

    public ParticleSystem RunningSmoke;
    public ParticleSystem StompSmoke;

    public GameObject[] PlayerTall;
    public GameObject[] PlayerShort;

    /// <summary>
    /// Prefab copied into ShootingObject by powerup 2 and spawned while the run button is held.
    /// </summary>
    public GameObject FireBall;
    bool ShootingAbility;
    GameObject ShootingObject;

    CharacterController controller;

    void Start () {
        // Components are cached first because Powers, called last, sets the pitch of Audef.
        controller = GetComponent<CharacterController>();
        PlayerAnimator = GetComponent<Animator>();
        PlayerPhysics = GetComponent<Rigidbody>();
        Audef = GetComponent<AudioSource>();
        Powers();
    }

    public Material Player_Material;
    public Material Backpack_Material;

    /// <summary>
    /// Indexed by powerup; the Extras entries are shown as 0 for powerup 3 and 1 for powerup 4 and
    /// hidden otherwise.
    /// </summary>
    public Texture[] Skins;
    public Texture[] Backpack_Skins;
    public GameObject[] Extras;

    /// <summary>
    /// Applies the current powerup value to skins, voice pitch, shooting, extras and movement
    /// tuning. It is called from Start and on entering a "Powerup" trigger, and it reads only the
    /// powerup field.
    /// </summary>
    public void Powers()
    {
        Backpack_Material.mainTexture = Backpack_Skins[powerup];
        Player_Material.mainTexture =   Skins[powerup];
        if(powerup == 0)
        {
            // Powerup 0 raises the voice source pitch to 1.3; the other powerups use 1.
            Audef.pitch = 1.3f;
        }
        else
        {
            Audef.pitch = 1f;
        }
        if(powerup == 2)
        {
            ShootingAbility = true;
            ShootingObject = FireBall;
            Extras[0].SetActive(false);
            Extras[1].SetActive(false);
            // Every branch writes Gravity, MoveSpeedValue, JumpAmount and slidingJumpForce, so a
            // change of powerup replaces the previous values.
            Gravity = -11;
            MoveSpeedValue = 5;
            JumpAmount = 93;
            slidingJumpForce = 150;
        }
        else if(powerup == 3)
        {
            ShootingAbility = false;
            Extras[0].SetActive(true);
            Extras[1].SetActive(false);
            Gravity = -11;
            MoveSpeedValue = 5;
            JumpAmount = 93;
            slidingJumpForce = 150;
            Climbing = true;
        }
        else if(powerup == 4)
        {
            ShootingAbility = false;
            Extras[0].SetActive(false);
            Extras[1].SetActive(true);
            // Powerup 4 pairs a weak gravity of -1 with a slower move speed of 3, giving a floaty
            // descent during the jump animation.
            Gravity = -1f;
            MoveSpeedValue = 3f;
            JumpAmount = 93;
            slidingJumpForce = 150;
            Climbing = true;
        }
        else
        {
            ShootingAbility = false;
            Extras[0].SetActive(false);
            Extras[1].SetActive(false);
            Climbing = false;
            Gravity = -11;
            MoveSpeedValue = 5;
            JumpAmount = 93;
            slidingJumpForce = 150;
        }
    }

    /// <summary>
    /// Three backpack models, shown one at a time by weight band in backpack().
    /// </summary>
    public GameObject[] Backpack_objects;
    /// <summary>
    /// Set true by backpack() once weight exceeds 100; FixedUpdate then runs AnimationR and Rolling
    /// instead of AnimationF and newControl.
    /// </summary>
    private bool roll;

    public void ExtraSkin(int id)
    {

    }

    /// <summary>
    /// Held-button states are captured in Update and consumed in FixedUpdate, so physics steps see
    /// the latest frame's input.
    /// </summary>
    bool InputButton_RunDown;
    bool InputButton_JumpDown;
    bool InputButton_StompDown;

    /// <summary>
    /// Detects a spin gesture from rapid changes of the horizontal axis. Direction360 decays by
    /// lerp toward 0 with factor deltaTime*5 every call, which is about 10 percent per 0.02 step,
    /// and gains 1 whenever the axis value differs from the last one. The gesture counts once the
    /// total tops 15.
    /// </summary>
    public bool CheckSpin()
    {
        if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0 || Mathf.Abs(Input.GetAxis("Vertical")) > 0)
        {
            directionKey[0] = true;
        }
        else
        {
            directionKey[0] = false;
        }
        if (directionKey[0] == true)
        {
            Direction360 = Mathf.Lerp(Direction360, 0, Time.deltaTime * 5);
            // Any difference in the value counts, not just a sign flip, so an axis that is still
            // ramping also adds to the counter.
            if (LastDirection != Input.GetAxis("Horizontal"))
            {
                LastDirection = Input.GetAxis("Horizontal");
                Direction360++;
            }
        }
        else
        {
            Direction360 = Mathf.Lerp(Direction360, 0, Time.deltaTime * 5);
        }
        // The caller in newControl resets Direction360 to 0 after a true result, so each spin must
        // be built up again.
        if (Direction360 > 15)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Casts four downward rays from corners offset ±0.38 in world x and z from the position. The
    /// offsets do not turn with the player. The player counts as grounded if any ray hits within
    /// distToGround + 0.1, and IsOnEdge is updated as a side effect on every call.
    /// </summary>
    public bool IsGrounded()
    {
        Vector3 Fl;
        Fl.x = 0.38f;
        Fl.z = 0.38f;
        Fl.y = 0;

        Vector3 Fr;
        Fr.x = 0.38f;
        Fr.z = -0.38f;
        Fr.y = 0;

        Vector3 Bl;
        Bl.x = -0.38f;
        Bl.z = 0.38f;
        Bl.y = 0;

        Vector3 Br;
        Br.x = -0.38f;
        Br.z = -0.38f;
        Br.y = 0;

        // The +x pair is checked first.
        if (!Physics.Raycast(transform.position + Fl, -Vector3.up, distToGround + 0.1f) && !Physics.Raycast(transform.position + Fr, -Vector3.up, distToGround + 0.1f))
        { //FRONT
            IsOnEdge = 1;
        }
        else if (!Physics.Raycast(transform.position + Bl, -Vector3.up, distToGround + 0.1f) && !Physics.Raycast(transform.position + Br, -Vector3.up, distToGround + 0.1f))//BACK
        { 
            IsOnEdge = 2;
        }
        else if (!Physics.Raycast(transform.position + Fl, -Vector3.up, distToGround + 0.1f) && !Physics.Raycast(transform.position + Fr, -Vector3.up, distToGround + 0.1f) && !Physics.Raycast(transform.position + Bl, -Vector3.up, distToGround + 0.1f) && !Physics.Raycast(transform.position + Br, -Vector3.up, distToGround + 0.1f))
        {
            IsOnEdge = 0;
        }
        // One hit among the four corners is enough to count as grounded.
        if (Physics.Raycast(transform.position + Fl, -Vector3.up, distToGround + 0.1f) || Physics.Raycast(transform.position + Fr, -Vector3.up, distToGround + 0.1f) || Physics.Raycast(transform.position + Bl, -Vector3.up, distToGround + 0.1f) || Physics.Raycast(transform.position + Br, -Vector3.up, distToGround + 0.1f))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Casts four upward rays from corners at ±0.3 with length PlayerHeight + 0.1. Because || stops
    /// at the first success, hit and Interact_Object come from the first corner ray that struck
    /// something.
    /// </summary>
    public bool IsTop()
    {
        Vector3 Fl;
        Fl.x = 0.3f;
        Fl.z = 0.3f;
        Fl.y = 0;

        Vector3 Fr;
        Fr.x = 0.3f;
        Fr.z = -0.3f;
        Fr.y = 0;

        Vector3 Bl;
        Bl.x = -0.3f;
        Bl.z = 0.3f;
        Bl.y = 0;

        Vector3 Br;
        Br.x = -0.3f;
        Br.z = -0.3f;
        Br.y = 0;

        RaycastHit hit;

        if (Physics.Raycast(transform.position + Fl, Vector3.up, out hit, PlayerHeight + 0.1f) || Physics.Raycast(transform.position + Fr, Vector3.up, out hit, PlayerHeight + 0.1f) || Physics.Raycast(transform.position + Bl, Vector3.up, out hit, PlayerHeight + 0.1f) || Physics.Raycast(transform.position + Br, Vector3.up, out hit, PlayerHeight + 0.1f))
        {
            Interact_Object = hit.collider.gameObject;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Offsets a point by half the backpack sphere's radius in +x and +z, then casts six
    /// axis-aligned rays from that single point, each as long as the radius, and returns true on
    /// any hit. BackPackCol must carry a SphereCollider.
    /// </summary>
    public bool IsFrontRoll()
    {
        Vector3 Fl;
        Fl.x = BackPackCol.GetComponent<SphereCollider>().radius/2;
        Fl.z = BackPackCol.GetComponent<SphereCollider>().radius/2;
        Fl.y = 0;

        Vector3 Fr;
        Fr.x = BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Fr.z = -BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Fr.y = 0;

        Vector3 Bl;
        Bl.x = -BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Bl.z = BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Bl.y = 0;

        Vector3 Br;
        Br.x = -BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Br.z = -BackPackCol.GetComponent<SphereCollider>().radius / 2;
        Br.y = 0;

        RaycastHit hit;

        if (Physics.Raycast(transform.position + Fl, Vector3.up, out hit, BackPackCol.GetComponent<SphereCollider>().radius) ||
            Physics.Raycast(transform.position + Fl, -Vector3.up, out hit, BackPackCol.GetComponent<SphereCollider>().radius) ||
            Physics.Raycast(transform.position + Fl, Vector3.left, out hit, BackPackCol.GetComponent<SphereCollider>().radius) ||
            Physics.Raycast(transform.position + Fl, Vector3.right, out hit, BackPackCol.GetComponent<SphereCollider>().radius) ||
            Physics.Raycast(transform.position + Fl, Vector3.forward, out hit, BackPackCol.GetComponent<SphereCollider>().radius) ||
            Physics.Raycast(transform.position + Fl, Vector3.back, out hit, BackPackCol.GetComponent<SphereCollider>().radius)
            )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A single ray along the facing direction, reaching half the BoxCollider's x size plus 0.1; it
    /// gates wall sliding and climbing.
    /// </summary>
    public bool IsFront()
    {
        return Physics.Raycast(transform.position, transform.forward, GetComponent<BoxCollider>().size.x/2 + 0.1F);
    }
    /// <summary>
    /// The return value comes only from the final downward ray of length distToGround + 0.1.
    /// </summary>
    public bool IsBottom()
    {
        RaycastHit hit;
        Ray groundRay = new Ray(transform.position, -Vector3.up);

        if (Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.3f))
        {
            Physics.Raycast(groundRay, out hit);
        }

        return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
    }
    /// <summary>
    /// Casts downward with no length limit and returns the tag of whatever is hit, or "Nothing";
    /// AudioEffects compares the result with "Grass" and "Wood".
    /// </summary>
    public string GetGround()
    {
        RaycastHit hit;
        Ray groundRay = new Ray(transform.position, -Vector3.up);

        if (Physics.Raycast(groundRay, out hit))
        {
            return hit.collider.gameObject.tag;
        }
        return "Nothing";
    }
    
    /// <summary>
    /// Maps weight to a backpack model and scale, and above 100 turns the player into a ball. Scale
    /// example for weight under 100: weight 10 gives (1.5, 1.5, 2) and weight 50 gives (3.5, 3.5,
    /// 6).
    /// </summary>
    void backpack()
    {
        // A local divisor of 20, distinct from the same-named variable in newControl.
        float MovementSpeedRestriction = 20f; //have to edit this in the animation to work correctly

        float TargetWeight = weight;
        if (weight > 100)
        {
            // Rolling mode swaps colliders: the capsule and box are disabled, PickCol and the
            // backpack sphere are enabled, and the backpack is parented to the player at its
            // origin.
            roll = true;
            ExtraCol.GetComponent<CapsuleCollider>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<PickCol>().enabled = true;
            BackPackCol.GetComponent<SphereCollider>().enabled = true;
            // Weight 200 gives 1 + (200/20)/160 = 1.0625 here, and 1 + 0.0625*1.2 = 1.075 for the
            // second sphere, so BackPackCol needs two SphereColliders.
            BackPackCol.GetComponent<SphereCollider>().radius = 1 + ((TargetWeight / MovementSpeedRestriction)/160);
            BackPackCol.GetComponents<SphereCollider>()[1].radius = 1 + (TargetWeight / MovementSpeedRestriction) / 160 * 1.2f;
            Backpack.transform.parent = transform;
            Backpack.transform.localPosition = new Vector3(0,0,0);
            // The visual root is shifted by weight/100 on x and y, so weight 200 moves it by 2 on
            // each.
            PlayerRoot.transform.localPosition = new Vector3(weight/100, weight/100, PlayerRoot.transform.localPosition.z);
        }

        // Bands are under 20, 20 up to 100, and 100 or more. At exactly 100 the third model shows
        // but rolling has not started, because rolling needs more than 100.
        if (weight < 20)
        {
            Backpack_objects[0].SetActive(true);
            Backpack_objects[1].SetActive(false);
            Backpack_objects[2].SetActive(false);

            Backpack.transform.localScale = new Vector3(1 + (TargetWeight / MovementSpeedRestriction), 1 + (TargetWeight / MovementSpeedRestriction), 1 + (TargetWeight / (MovementSpeedRestriction / 2)));
        }
        else if (weight >= 20 && weight < 100)
        {
            Backpack_objects[0].SetActive(false);
            Backpack_objects[1].SetActive(true);
            Backpack_objects[2].SetActive(false);

            Backpack.transform.localScale = new Vector3(1 + (TargetWeight / MovementSpeedRestriction), 1 + (TargetWeight / MovementSpeedRestriction), 1 + (TargetWeight / (MovementSpeedRestriction / 2)));
        }
        else if(weight >= 100)
        {
            Backpack_objects[0].SetActive(false);
            Backpack_objects[1].SetActive(false);
            Backpack_objects[2].SetActive(true);

            // For the heaviest band the scale grows slowly from 5.9: weight 100 gives 5.9 + 5/50 =
            // 6.0.
            Backpack.transform.localScale = new Vector3(5.9f + (TargetWeight / MovementSpeedRestriction) / 50, 5.9f + (TargetWeight / MovementSpeedRestriction) / 50, 5.9f + (TargetWeight / MovementSpeedRestriction) / 50);
        }
    }

    public GameObject Backpack;
    public GameObject BackPackCol;
    // Update is called once per frame
    void Update () {
        InputButton_RunDown = Input.GetButton(Button_Run);
        InputButton_JumpDown = Input.GetButton(Button_Jump);
        InputButton_StompDown = Input.GetButton(Button_Stomp);
    }

    void FixedUpdate()
    {
        // The main camera must carry a Manager component; it is looked up on every step.
        weight = Camera.main.GetComponent<Manager>().Weight;

        // Runs before movement so that the roll flag chosen below reflects this step's weight.
        backpack();

        if (moveplayer)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude > 1)
            {
                // The lerp factor is deltaTime, so Drift drifts gradually rather than jumping to
                // its target.
                Drift = Mathf.Lerp(Drift, 4 - (GetComponent<Rigidbody>().velocity.magnitude / 2), Time.deltaTime);
            }
            else
            {
                Drift = 3;
            }
        }
        else
        {
            Drift = 3;
        }

        // The face material is reassigned on every step.
        Mario_Face.GetComponent<Renderer>().material = Face;

        Effects();
        if (!roll)
        {
            AnimationF();
            newControl();
        }
        else
        {
            AnimationR();
            Rolling();
        }

    }
    /// <summary>
    /// Running smoke shows only when not rolling and grounded. Sprinting with speed above 0.1 gives
    /// long-lived, dense smoke (lifetime 1.5, 90 per second), moving gives sparse short puffs, and
    /// standing still turns it off. The module structs write straight through to the particle
    /// system.
    /// </summary>
    void Effects()
    {
        
        ParticleSystem.EmissionModule EMission = RunningSmoke.emission;
        ParticleSystem.MainModule MainSettings = RunningSmoke.main;

        if (!roll)
        {
            if (IsGrounded() == true)
            {

                EMission.enabled = true;
                if (Sprinting == true && MovSpeed > (0.1f))
                {
                    MainSettings.startLifetime = 1.5f;
                    EMission.rateOverDistance = 2f;
                    EMission.rateOverTime = 90;
                }
                else if (MovSpeed > (0.1f))
                {
                    MainSettings.startLifetime = 0.2f;
                    EMission.rateOverTime = 1f;
                    EMission.rateOverDistance = 2f;
                }
                else
                {
                    EMission.enabled = false;
                }
                if (Stomp == true)
                {
                    // Checking time == 0 keeps the stomp smoke from restarting every step while
                    // Stomp stays true; resetting time in the else branch rearms it for the next
                    // stomp.
                    if (StompSmoke.time == 0)
                    {
                        StompSmoke.Play();
                    }
                }
                else
                {
                    StompSmoke.time = 0;
                    StompSmoke.Stop();
                }
            }
            else
            {
                EMission.enabled = false;
            }
        }
        else
        {
            EMission.enabled = false;
        }
    }

    void AnimationR()
    {
        // Holds "Rolling_Idle" at a time set by weight on every step, so weight 150 shows the pose
        // 3 seconds into the clip.
        PlayerAnimator.PlayInFixedTime("Rolling_Idle",0,weight/50);
    }
    void AnimationF()
    {
        //player wieght animation

        if (weight > 30)
        {
            // Weight over 30 blends the "Weight_Animation" parameter toward 1 at a rate of
            // deltaTime*5, otherwise toward 0.
            float Wieght_Anim = PlayerAnimator.GetFloat("Weight_Animation");
            // 0 - 1

            Wieght_Anim = Mathf.Lerp(Wieght_Anim, 1, Time.deltaTime * 5);
            PlayerAnimator.SetFloat("Weight_Animation", Wieght_Anim);
        }
        else
        {
            float Wieght_Anim = PlayerAnimator.GetFloat("Weight_Animation");
            // 0 - 1

            Wieght_Anim = Mathf.Lerp(Wieght_Anim, 0, Time.deltaTime * 5);
            PlayerAnimator.SetFloat("Weight_Animation", Wieght_Anim);
        }

        // Ground and wall-slide animation are handled together here; the airborne case is in the
        // else branch.
        if (IsGrounded() == true || WallSlide == true)
        {

            if (WallSlide == false)
            {
                if (Sprinting == true)
                {
                    SprintOrLerp = Mathf.Lerp(SprintOrLerp, 0.9f, Time.deltaTime * 2);
                }
                else
                {
                    SprintOrLerp = 0;
                }
            }


            //Throw powerup

            if (InputButton_RunDown && ShootingAbility && moveplayer)
            {
                // The same held button also spawns the projectile in newControl.
                PlayerAnimator.Play("Throw", 0, 0);
            }

            // While Throw plays, none of the states below override it.
            if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Throw"))//Check the animations if they are NOT being played
            {
                // JumpOrDrop above 0.4 means the Jump state is a stomp drop, started in the
                // airborne branch with the value 1.
                if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Jump") && PlayerAnimator.GetFloat("JumpOrDrop") > 0.4f)
                {
                    // When the drop clip ends, the parameter is cleared, movement is restored and
                    // Idle resumes; both time checks can pass in the same call.
                    if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
                    {
                        PlayerAnimator.SetFloat("JumpOrDrop", 0);
                        moveplayer = true;
                        PlayerAnimator.Play("Idle");
                    }
                    if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.6f)
                    {
                        AudioEffects("DropFall_1");
                        Stomp = true;
                    }
                }
                else if (playspinanim == true)
                {
                    if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Spinning"))
                    {
                        // Restarting only when another state is active lets Spinning run through
                        // to the 0.9 point that clears playspinanim.
                        PlayerAnimator.Play("Spinning", 0, 0);
                    }
                    else
                    {
                        if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                        {
                            playspinanim = false;

                        }
                    }

                }
                else
                {
                    Stomp = false;
                    if (WallSlide == false)
                    {
                        // Movement above 0.1 plays Running, with animator speed set to
                        // MovSpeed*2.2, so MovSpeed 1 plays at 2.2.
                        if (MovSpeed > (0.1f) || MovSpeed > (0.1f))
                        {
                            PlayerAnimator.Play("Running");
                            PlayerAnimator.SetFloat("PlayerSpeed", MovSpeed * 2.2f);
                            PlayerAnimator.SetFloat("SprintOr", SprintOrLerp);
                        }
                        else
                        {
                            PlayerAnimator.Play("Idle");
                        }

                        if (InputButton_JumpDown)
                        {
                            // JumpOrDrop is reset to 0 so the Jump state plays as an ordinary jump
                            // rather than a drop, and layer 1 shows the excited face.
                            PlayerAnimator.SetFloat("JumpOrDrop", 0);
                            PlayerAnimator.Play("Jump", 0, 0);
                            PlayerAnimator.Play("Face_Excited", 1, 0);
                        }
                    }
                    else
                    {

                        // The slide pose is kept unless jump is held, in which case JumpSlide
                        // plays instead.
                        if (!InputButton_JumpDown)
                        {
                            if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("WallSliding"))
                            {
                                PlayerAnimator.Play("WallSliding", 0, 0);
                            }
                        }

                        if (InputButton_JumpDown)
                        {
                            PlayerAnimator.SetFloat("JumpOrDrop", 0);
                            PlayerAnimator.Play("JumpSlide", 0, 0);
                            PlayerAnimator.Play("Face_Excited", 1, 0);
                        }

                    }
                }
            }
        }
        else
        {
            // Movement is restored here too, in case the drop clip finishes while still airborne.
            if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Jump") && PlayerAnimator.GetFloat("JumpOrDrop") > 0.4f)
            {
                if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f)
                {
                    moveplayer = true;
                }
            }

            // A stomp can only start when no drop is already underway (below 0.5). It freezes
            // movement, marks the drop with 1, restarts Jump and plays the hit sound.
            if (InputButton_StompDown && PlayerAnimator.GetFloat("JumpOrDrop") < 0.5f)
            {
                moveplayer = false;
                PlayerAnimator.SetFloat("JumpOrDrop", 1);
                PlayerAnimator.Play("Jump", 0, 0);
                PlayerAnimator.Play("Face_Hit", 1, 0);
                AudioEffects("DropFall");
            }

            if (WallSlide)
            {
                if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("WallSliding"))
                {
                    PlayerAnimator.Play("WallSliding", 0, 0);
                }
            }
            else if (ClimbingAnimation && moveplayer == true)
            {
                if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Climbing"))
                {
                    PlayerAnimator.Play("Climbing", 0, 0);
                }
            }
            else
            {
                //Throw powerup

                if (InputButton_RunDown && ShootingAbility && moveplayer)
                {
                    // Throw can also start in the air under the same conditions as on the ground.
                    PlayerAnimator.Play("Throw", 0, 0);
                }

                if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Throw"))
                {
                    if (playspinanim == true)
                    {
                        if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Spinning"))
                        {
                            PlayerAnimator.Play("Spinning", 0, 0);
                            if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                            {
                                playspinanim = false;

                            }
                        }

                    }
                    else
                    {
                        // Without a throw or spin, the airborne pose falls back to Jump.
                        if (!PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
                        {
                            PlayerAnimator.Play("Jump", 0, 0);
                        }
                    }
                }
            }
        }
    }

    void Rolling()
    {
        // The current velocity is the starting point, so the vertical velocity carries over while
        // rolling.
        Vector3 MoveVector = PlayerPhysics.velocity;

        //Rolling Code
        Vector2 move = new Vector2(Input.GetAxis(Analog_X), -Input.GetAxis(Analog_Y));
        // Speed scales with weight: at weight 130 a full stick gives 5, and at 260 it gives 10.
        MoveVector.x = move.x * 5 * weight / 130;
        MoveVector.z = -move.y * 5 * weight / 130;
        if (Mathf.Abs(move.x) > 0 || Mathf.Abs(move.y) >0)
        {
            // Only x and z rotation are frozen while steering, and the transform is tilted by 5
            // degrees per step per axis; with no input all constraints are released so physics can
            // roll the body freely.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

            PlayerPhysics.velocity = Vector3.Lerp(PlayerPhysics.velocity, MoveVector, Time.deltaTime * 5);
            transform.Rotate(new Vector3(-move.y * 5, 0, -move.x * 5));
        }
        else
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
    }

    void newControl()
    {
        // Heavier loads slow walking: weight 50 gives 1.5, so the base speed of 5 becomes about
        // 3.33.
        float MovementSpeedRestriction = 1 + weight / 100f; //have to edit this in the animation to work correctly

        // The target velocity starts from the current velocity, so components left untouched below
        // keep their present values.
        Vector3 MoveVector = PlayerPhysics.velocity;
        Quaternion MoveRotation = transform.rotation;
        // Starts at 0 on every call and becomes nonzero only when a jump is pressed in this call.
        float Extra_Jump = 0;

        

        //Changing rotation
        if (Mathf.Abs(Input.GetAxis(Analog_Y)) > 0 || Mathf.Abs(Input.GetAxis(Analog_X)) > 0)
        {
            if (Controlls_2D == false)
            {
                if (Extra_Jump != 0)
                {
                    MoveRotation = Quaternion.Euler(-transform.forward);
                }
                else
                {
                    // Atan2(x, y) measures yaw from +z toward +x: stick forward (0,1) gives 0
                    // degrees and stick right (1,0) gives 90.
                    MoveRotation.eulerAngles = new Vector3(MoveRotation.eulerAngles.x, Mathf.Atan2(Input.GetAxis(Analog_X), Input.GetAxis(Analog_Y)) * Mathf.Rad2Deg, MoveRotation.eulerAngles.z);
                }
            }
            else
            {
                float X_Rotation;
                // Any input that is not positive x, including pure y input, faces -90.
                if (Input.GetAxis(Analog_X) > 0)
                {
                    X_Rotation = 90f;
                }
                else
                {
                    X_Rotation = -90f;
                }
                MoveRotation.eulerAngles = new Vector3(MoveRotation.eulerAngles.x, X_Rotation, MoveRotation.eulerAngles.z);
            }
            if (moveplayer == true)
            {
                // Measured from actual velocity, not stick deflection.
                MovSpeed = MoveVector.magnitude / 6;
            }
            else
            {
                MovSpeed = 0;
            }


        }
        else
        {
            

            if (Extra_Jump != 0)
            {
                MoveRotation = Quaternion.Euler(-transform.forward);
            }
            MovSpeed = 0;
        }

        //Changing rotation YEAA!!!

        if ((InputButton_JumpDown && IsGrounded() == true) || (InputButton_JumpDown && WallSlide == true))
        {

            // Jumping works from the ground or a wall slide. JumpAmount 93 at y scale 1 targets
            // 93, or 133 after a spin with ExtraJumpAmount 40, and the final lerp applies only a
            // share of this per step.
            Extra_Jump = slidingJumpForce;

            if(playspinanim) { MoveVector.y = JumpAmount * transform.localScale.y + ExtraJumpAmount; } else { MoveVector.y = JumpAmount * transform.localScale.y; }

            AudioEffects("Jump" );
        }
        //Running

        if (InputButton_RunDown && moveplayer == true)
        {
            // The sprint sound plays only when starting to sprint on the ground while moving.
            if (MovSpeed > 0 && Sprinting == false && IsGrounded())
            {
                AudioEffects("Sprint_0");
            }
            if (ShootingAbility)
            {
                // A projectile is spawned on each call while the button is held, 0.5 above the
                // player and one unit along its facing.
                Instantiate(ShootingObject, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z) + transform.forward, transform.rotation);
            }
        }


        //Manage running

        if (InputButton_RunDown)
        {
            // Sprinting follows the held state directly and is read by RunSpeedValue, the
            // animation and the smoke.
            Sprinting = true;
        }
        else
        {
            Sprinting = false;
        }

        //JUMP
        if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Jump") && PlayerAnimator.GetFloat("JumpOrDrop") > 0.4f)
        {
            // Stomp drop: the first 30 percent of the clip holds vertical velocity at 0 as a hang,
            // then it slams down at -60.
            if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
            {
                MoveVector.y = -60;
            }
            else
            {
                MoveVector.y = 0;
            }
            
        }
        // During an ordinary Jump past 3 percent the vertical target becomes Gravity. Because this
        // comes after the jump assignment, it overrides the jump velocity once that point is
        // reached.
        if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.03f) { 
            if (PlayerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Jump") && PlayerAnimator.GetFloat("JumpOrDrop") < 0.5f)
            {
                MoveVector.y = Gravity;
            }
        }
        
        
        //DROP IN PROGRESS
        if (IsGrounded() == false && InputButton_StompDown)
        {
            Debug.Log("Drop");
        }

        if (Sprinting)
        {
            // Sprinting multiplies walking and air speed by 1.5.
            RunSpeedValue = 1.5f;
        }
        else
        {
            RunSpeedValue = 1;
        }

        if (IsGrounded() == true)
        {

            // Spins are only recognized on the ground, and the counter is cleared once one fires.
            if (CheckSpin())
            {
                Debug.Log("SPINNING");
                playspinanim = true;
                Direction360 = 0;
            }

            // Touching ground ends any wall slide or climb.
            WallSlide = false;
            ClimbingAnimation = false;
            
            //Step sounds
            if (MovSpeed > 0.5)
            {
                // Step sounds need MovSpeed above 0.5, a velocity of about 3.
                AudioEffects("Step");
            }
            
            if (!InputButton_JumpDown && MovSpeed == 0)
            {
                // With no input and jump not held, velocity is damped toward zero at 15*deltaTime,
                // on top of the final lerp.
                PlayerPhysics.velocity = Vector3.Lerp(PlayerPhysics.velocity, Vector3.zero, Time.deltaTime * 15);
            }
            if (Controlls_2D == false)
            {
                
                // Mathf.Lerp clamps its factor to 1. With Drift 3 and a 0.02 step the factor is
                // 5*0.02*18 = 1.8, so speed snaps straight to the target. A lower Drift at high
                // speed gives a real ease.
                MoveVector.z = Mathf.Lerp(MoveVector.z, Input.GetAxis(Analog_Y) * (MoveSpeedValue / MovementSpeedRestriction) * RunSpeedValue, Time.deltaTime * 5 * (Drift * 6));
                
            }

            MoveVector.x = Mathf.Lerp(MoveVector.x, Input.GetAxis(Analog_X) * (MoveSpeedValue / MovementSpeedRestriction) * RunSpeedValue, Time.deltaTime * 5 * (Drift * 6));
        }
        else
        {
            //WallSlidingCode

            float WallSlide_Y_Axis = 1;

            // Wall slide needs a wall ahead, a fall faster than 0.1 and some movement. Horizontal
            // control is then divided by wallslide_Sideways, and the fall is divided by
            // WallSlide_Y relative to the current velocity on each step.
            if (IsFront())
            {
                if (MoveVector.y < -0.1f)
                {
                    if (MovSpeed > 0)
                    {
                        WallSlide = true;
                        if (WallSlide)
                        {
                            WallSlide_Y_Axis = wallslide_Sideways;
                            MoveVector.y = MoveVector.y / WallSlide_Y;
                        }
                    }
                    else
                    {
                        if (WallSlide) { }
                        else {
                            WallSlide = false;
                        }
                        
                    }

                    ClimbingAnimation = false;
                }
                else
                {
                    // Facing a wall while not falling climbs at 10 when Climbing is enabled.
                    if (Climbing == true)
                    {
                        ClimbingAnimation = true;
                        MoveVector.y = 10;
                    }

                    WallSlide = false;
                    
                }


            }
            else
            {
                ClimbingAnimation = false;
            }

            if (moveplayer == true)
            {
                // A nonzero Extra_Jump while airborne can only come from a jump out of a wall
                // slide, which gives a kick backward and upward and turns the player around.
                if (Extra_Jump != 0)
                {
                    MoveVector = -transform.forward * Extra_Jump;
                    MoveVector.y = Extra_Jump;
                    MoveRotation.eulerAngles = new Vector3(MoveRotation.eulerAngles.x - 180, MoveRotation.eulerAngles.y - 180, MoveRotation.eulerAngles.z);
                }
                else
                {
                    if (Controlls_2D == false)
                    {
                        // Air control is set directly rather than eased, at two thirds of ground
                        // speed and further divided during a wall slide.
                        MoveVector.z = Input.GetAxis(Analog_Y) * (MoveSpeedValue / MovementSpeedRestriction / 1.5f) * RunSpeedValue / WallSlide_Y_Axis;
                    }
                    MoveVector.x = Input.GetAxis(Analog_X) * (MoveSpeedValue / MovementSpeedRestriction / 1.5f) * RunSpeedValue / WallSlide_Y_Axis;

                }
            }
            else
            {
                // While a drop holds movement off, horizontal velocity is zeroed.
                MoveVector.x = 0;
                MoveVector.z = 0;
            }
            
        }

        if (IsFront() == false)
        {
            // Wall states are cleared whenever no wall is ahead, whether grounded or airborne.
            WallSlide = false;
            ClimbingAnimation = false;
        }


        if (IsTop() || IsBottom())
        {
            Interact = true;
        }
        else
        {
            Interact = false;
        }


        // A single eased write applies all changes; at a 0.02 step the velocity moves 10 percent
        // toward the target.
        PlayerPhysics.velocity = Vector3.Lerp(PlayerPhysics.velocity, MoveVector, Time.deltaTime * 5);

        // Zeroing the quaternion's x and z parts leaves only a rotation about y, and
        // Quaternion.Lerp normalizes the result.
        MoveRotation.x = 0;
        MoveRotation.z = 0;
        if (moveplayer == true)
        {
            if (IsGrounded())
            {
                // Ground turning scales with traction: Drift 3 gives a rate of 15*deltaTime, while
                // turning in the air uses 5.
                transform.rotation = Quaternion.Lerp(transform.rotation, MoveRotation, Time.deltaTime * (9 + Drift * 2));
            }
            else
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, MoveRotation, Time.deltaTime * 5);
            }
        }

    }

    void AudioEffects(string Clip)
    {
        // Step pitch follows MovSpeed on every call, so MovSpeed 1 plays steps at normal pitch.
        Audef_Steps.pitch = MovSpeed;

        if (Clip == "DropFall")
        {
            // The drop-start hit plays even if the voice source is busy; the clips below wait
            // until it is silent so they do not overlap.
            Audef.PlayOneShot(Hit_Aud[0]);
        }
        if (!Audef.isPlaying)
        {
            if (Clip == "Jump")
            {
                // No jump voice plays while JumpOrDrop marks a drop.
                if (PlayerAnimator.GetFloat("JumpOrDrop") < 0.5f)
                {
                    Audef.PlayOneShot(Jump_Aud[Random.Range(0, Jump_Aud.Length)]);
                }
            }
            if (Clip == "DropFall_1")
            {
                Audef.PlayOneShot(Hit_Aud[1]);
            }
            if (Clip == "Sprint_0")
            {
                Audef.PlayOneShot(Sprint_Aud[0]);
            }
        }
        // Steps play only when the step source is silent, chosen by the ground tag under the
        // player; other tags play nothing.
        if (!Audef_Steps.isPlaying)
        {
            if (Clip == "Step")
            {
                if (GetGround() == "Grass")
                {
                    Audef_Steps.PlayOneShot(StepGrass_Aud[Random.Range(0, StepGrass_Aud.Length)]);
                }
                else if (GetGround() == "Wood")
                {
                    Audef_Steps.PlayOneShot(StepWood_Aud[Random.Range(0, StepWood_Aud.Length)]);
                }

            }
        }


    }

    void OnTriggerEnter(Collider Col)
    {
        // Entering a "Tree_Sound" trigger plays Grass_Aud on the effects source, and leaving it
        // stops playback.
        if (Col.gameObject.tag == "Tree_Sound")
        {
            Effects_Aud.GetComponent<AudioSource>().clip = Grass_Aud;
            Effects_Aud.GetComponent<AudioSource>().Play();
        }

        // Touching a "Powerup" trigger reapplies Powers with whatever value powerup holds at that
        // moment.
        if (Col.gameObject.tag == "Powerup")
        {
            Powers();
        }

    }
    void OnTriggerExit(Collider Col)
    {
        if (Col.gameObject.tag == "Tree_Sound")
        {
            Effects_Aud.GetComponent<AudioSource>().Stop();
        }
    }
    void OnCollisionStay(Collision collision)
    {
    }
}
