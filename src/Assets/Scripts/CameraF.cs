/*
 * Makes the camera follow a target object at a fixed offset, choosing orthographic or perspective
 * mode once at start from C_2D. Start sets the pitch and the vertical offset; after that, each
 * physics step moves the camera to the target and then changes its rotation from the right-stick
 * axes. In 2D mode the camera does not follow depth and skips stick rotation.
 */
using UnityEngine;

public class CameraF : MonoBehaviour
{
    public bool C_2D;
    public GameObject Rn_Col;
    public GameObject Target;
    public Vector3 Offset;
    public Quaternion Offset_Rot;
    public float ylimit;

    // Start is called before the first frame update
    void Start()
    {
        var Cam_Rot = transform.rotation;

        if (C_2D)
        {
            // Zeroes the raw quaternion x component, not an Euler angle.
            Cam_Rot.x = 0;
            // Start overwrites any Offset.y set in the inspector, with 3.6 in 2D and 5 in 3D.
            Offset.y = 3.6f;
            Camera.main.orthographic = true;
        }
        else
        {
            // Sets a fixed 30 degree downward pitch and keeps the current yaw and roll.
            Cam_Rot = Quaternion.Euler(30.0f, Cam_Rot.eulerAngles.y, Cam_Rot.eulerAngles.z);
            Offset.y = 5;
            Camera.main.orthographic = false;
        }

        transform.rotation = Cam_Rot;
    }

    private void FixedUpdate()
    {
        follow();
        Rotate();

    }

    void Rotate()
    {
        var Cam_Rot = transform.rotation;


        if (!C_2D)
        {
            // Writes quaternion components directly rather than Euler angles, using Offset_Rot
            // plus stick input scaled by 1/5, with roll scaled by 1/15.
            Cam_Rot.x = Offset_Rot.x + Input.GetAxis("Vertical_R") /5;
            Cam_Rot.y = Offset_Rot.y + Input.GetAxis("Horizontal_R") /5;
            Cam_Rot.z = Offset_Rot.z - Input.GetAxis("Horizontal_R") / 15;

            transform.rotation = Cam_Rot;
        }
    }

    void follow()
    {
        var camPos = transform.position;
        camPos.x = Target.transform.position.x + Offset.x;

        if (Mathf.Abs(Target.transform.position.y) > Mathf.Abs(transform.position.y))
        {
            camPos.y = Target.transform.position.y + Offset.y;
        }
        else
        {
            camPos.y = Target.transform.position.y + Offset.y;
        }

        // In 2D mode z keeps the camera's current value, so depth is never followed.
        if (!C_2D)
        {
            camPos.z = Target.transform.position.z + Offset.z;
        }
        transform.position = camPos;
    }
}
