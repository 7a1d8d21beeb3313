/*
 * Holds the central level state on the main camera: coins, collected weight, countdown timer,
 * spawn point and pause, which other scripts reach through Camera.main. Update only records a
 * pause press. FixedUpdate handles that press, toggles the debug object, runs the timer in Mode 2
 * while the gameplay canvas is active, and refreshes the timer, fill and weight UI every step.
 * When the timer runs out it starts a single return to the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Manager : MonoBehaviour
{
    public int Mode;
    public bool Begin;

    public int Coins;
    public float Weight;
    public float Weight_Goal;

    public float Time_Goal;

    public Image TimerFill_UI;
    public Text Timer_Time_UI;
    public float timer;

    public Text Collectible_Text_UI;
    public Text Collectible_Goal_UI;

    public Text ItemName_UI;

    public GameObject Canvas_Gameplay;

    public AudioClip TimeEnding;

    public GameObject Debuger;

    public Transform SpawnPoint;
    bool Pause, outroload, PausePressed;

    public GameObject Player;
    public GameObject PauseCanvas;

    public string PauseButton;
    public string SubmitButton;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 30;

        // The countdown starts full, at Time_Goal seconds.
        timer = Time_Goal;
    }

    private void Update()
    {
        if (Input.GetButtonDown(PauseButton))
        {
            // The press is recorded here because GetButtonDown is reliable per rendered frame,
            // while FixedUpdate may run zero or several times in a frame.
            PausePressed = true;
        }
    }

    private void FixedUpdate()
    {
        // Both inputs are checked as held, so while they stay held the debug object flips on every
        // physics step.
        if (Input.GetKey(KeyCode.Joystick1Button6) && Input.GetButton(SubmitButton))
        {
            if (!Debuger.activeSelf)
            {
                Debuger.SetActive(true);
            }
            else
            {
                Debuger.SetActive(false);
            }
        }

        if (PausePressed)
        {
            PausePressed = false;
            // Each press switches between the pause canvas and the gameplay canvas.
            Pause = !Pause;

            MainMenu();
        }
        
        if (Mode == 2)
        {
            // Begin follows the gameplay canvas, so pausing, which hides that canvas, freezes the
            // timer.
            if (Canvas_Gameplay.activeSelf)
            {
                Begin = true;
            }
            else
            {
                Begin = false;
            }


            if (timer > 0)
            {
                if (Begin)
                {
                    timer -= Time.deltaTime;


                    // In the last 20 seconds the Music object's pitch eases toward 1.2 and this
                    // AudioSource loops the TimeEnding clip; an object named Music must exist.
                    if (timer <= 20)
                    {
                        GameObject.Find("Music").GetComponent<AudioSource>().pitch = Mathf.Lerp(GameObject.Find("Music").GetComponent<AudioSource>().pitch, 1.2f, Time.deltaTime * 1);
                        GetComponent<AudioSource>().clip = TimeEnding;
                        GetComponent<AudioSource>().loop = true;
                        if (!GetComponent<AudioSource>().isPlaying)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
            else
            {
              
                // outroload makes sure the level exit starts only once.
                if (!outroload)
                {
                    outroload = true;
                    OutroScene();
                }

            }
        }

        Timer_Time_UI.text = "Time: " + Mathf.RoundToInt(timer).ToString();
        // Example: with Time_Goal 120 and timer 59.6, which rounds to 60, the fill is
        // (100/120*60)/100 = 0.5.
        TimerFill_UI.fillAmount = (100.0f / Time_Goal * Mathf.RoundToInt(timer)) / 100;

        Collectible_Text_UI.text = Weight.ToString("F1");

        // A goal of zero is shown as "None".
        if(Weight_Goal == 0)
        {
            Collectible_Goal_UI.text = "None";
        }
        else
        {
            Collectible_Goal_UI.text = Weight_Goal.ToString();
        }

    }

    void MainMenu()
    {
        PauseCanvas.SetActive(Pause);
        Canvas_Gameplay.SetActive(!Pause);
    }

    void OutroScene()
    {
       
        // Clears the extra text so the next loading screen shows none.
        LoadingBeh.ExtraLevelString = string.Empty;
        // Needs a scene object named Loading that has a LoadingBeh.
        GameObject.Find("Loading").GetComponent<LoadingBeh>().GoToLevelFunct("MainMenu");
    }

    /// <summary>
    /// Moves the player to SpawnPoint, which checkpoints replace as they are reached.
    /// </summary>
    public void ResetPlayer()
    {
        Player.transform.rotation = SpawnPoint.rotation;
        Player.transform.position = SpawnPoint.position;
    }
}
