/*
 * Holds the in-hand item and follows the mouse while the inventory is dragging.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class InventoryHoldImage : MonoBehaviour
{

    public Inventory inv;
    /// <summary>
    /// Hides the inherited Object.name, so invHold.name means the held item, not the GameObject
    /// name.
    /// </summary>
    public string name;
    public int Count;
    void Update()
    {
        if (inv.isDragging)
        {
            gameObject.transform.position = Input.mousePosition;
        }
    }
}
