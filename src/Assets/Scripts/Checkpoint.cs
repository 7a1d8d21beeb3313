/*
 * Marks a checkpoint. Whenever the player enters its trigger it becomes the Manager's spawn point.
 * The first time, the child's Flag_Down animation plays once with a pickup sound. Update switches
 * the flag texture to the second entry once that animation is past its halfway point, so
 * CheckpointTextures needs at least two entries.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{

    public SkinnedMeshRenderer FlagMesh;
    public Texture[] CheckpointTextures;
    public AudioClip FlagPick;
    bool Checked;
    void Awake()
    {
        // The flag starts with the first texture.
        FlagMesh.material.mainTexture = CheckpointTextures[0];
    }

    private void OnTriggerEnter(Collider Obj)
    {
      
        if (Obj.gameObject.tag == "Player")
        {

            // This runs on every entry, even after Checked, so going back into an older checkpoint
            // moves the respawn point back to it.
            Camera.main.GetComponent<Manager>().SpawnPoint = gameObject.transform;

            // Checked stops the animation and sound from playing again on later entries.
            if (!gameObject.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Flag_Down") && !Checked)
            {
                gameObject.transform.GetChild(0).GetComponent<Animator>().Play("Flag_Down");
                GetComponent<AudioSource>().PlayOneShot(FlagPick);
                Checked = true;
            }
        }

       
    }

    // Update is called once per frame
    void Update()
    {
        // normalizedTime above 0.5 means more than half of the current state has played.
        if(gameObject.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
        if (gameObject.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Flag_Down"))
        {
                FlagMesh.material.mainTexture = CheckpointTextures[1];
        }



    }
}
