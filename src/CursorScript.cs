/*
 * Hides and confines the system cursor, moving this object to the mouse's world position at z -1
 * every frame.
 */
using UnityEngine;

public class CursorScript : MonoBehaviour
{
    Camera cam;

    void Start()
    {
        cam = Camera.main;
    }

    void Update()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;
        Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pos.x, pos.y, -1);
    }
}
