/*
 * Caches the main camera when one exists and replaces the hardware cursor with CursorOnMap, with
 * its hotspot at the texture's top-left corner.
 */
using UnityEngine;

public class CustomCursor : MonoBehaviour
{
    public Texture2D CursorOnMap;
    public Camera MainCam;
    public GameObject PlayerCanvas;
    void Start()
    {
        if (Camera.main != null)
        {
            MainCam = Camera.main;
        }

        Cursor.SetCursor(CursorOnMap, new Vector2(0, 0), CursorMode.Auto);
    }
}
