/*
 * Lets the object be dragged with the mouse at a fixed distance from the main camera.
 */
using UnityEngine;

public class Key: MonoBehaviour
{
    Vector3 moffset;
    float mZcoord;
    private void OnMouseDown()
    {
        // Stores the object's screen-space depth so the drag stays at that distance.
        mZcoord = Camera.main.WorldToScreenPoint(gameObject.transform.position).z;
        // The offset keeps the grab point under the cursor, so the object does not jump to it.
        moffset = gameObject.transform.position - GetMouseWorldPos();
    }

    Vector3 GetMouseWorldPos()
    {
        Vector3 mpos = Input.mousePosition;
        // ScreenToWorldPoint uses z as the distance from the camera.
        mpos.z = mZcoord;
        return Camera.main.ScreenToWorldPoint(mpos);
    }

    private void OnMouseDrag()
    {
        transform.position = GetMouseWorldPos() + moffset;
    }
}
