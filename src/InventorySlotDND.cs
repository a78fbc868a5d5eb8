/*
 * Accepts dropped item icons on an inventory slot. The slot index comes from the object's name. A
 * drop onto an empty slot moves the item's save data and icon here, while a drop onto a filled
 * slot sends the icon back to its original slot.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventorySlotDND : MonoBehaviour, IDropHandler
{
    public int slot; 
    public bool isSpecial;

    public string Special;

    public Inventory inventory;
    
    public InventoryDragNDrop inventoryDragNDrop;

    public GameObject duringDrag;
    void Start()
    {
        inventory = GetComponentInParent<Inventory>();
        if (gameObject.name.Contains("Special") != true)
        {
            // Takes the digits between the brackets, so a name like X (7) gives slot 7; names
            // containing Special keep slot 0.
            slot = int.Parse(gameObject.name.Split('(')[1].Split(')')[0]);
        }
        else
        { 
        }
    }
    
    public void OnDrop(PointerEventData eventData)
    {
        int DragSlot = eventData.pointerDrag.GetComponent<InventoryDragNDrop>().onSlot;

        inventoryDragNDrop = eventData.pointerDrag.GetComponent<InventoryDragNDrop>();
        
        // Example: dragging from slot 3 onto empty slot 7 copies the name and count to 7, clears
        // 3, and sets the icon's onSlot to 7, so its next drag starts from here.
        if (inventory.save.worlds[GameManager.worldNum].invSave[inventory.PlayerInv].ItemName[slot] == "")
        {
            inventory.save.worlds[GameManager.worldNum].invSave[inventory.PlayerInv].ItemName[slot] = inventory.save.worlds[GameManager.worldNum].invSave[inventory.PlayerInv].ItemName[DragSlot];
            inventory.save.worlds[GameManager.worldNum].invSave[inventory.PlayerInv].ItemCount[slot] = inventory.save.worlds[GameManager.worldNum].invSave[inventory.PlayerInv].ItemCount[DragSlot];
            inventory.reset(DragSlot);
            inventoryDragNDrop.onSlot = slot;
            Save.save = true;
            eventData.pointerDrag.transform.parent = gameObject.transform;
            eventData.pointerDrag.transform.position = gameObject.transform.position;
            eventData.pointerDrag.GetComponent<InventoryDragNDrop>().onslotGO = gameObject;
        }
        else
        {
            eventData.pointerDrag.transform.parent = eventData.pointerDrag.GetComponent<InventoryDragNDrop>().onslotGO.gameObject.transform;
            eventData.pointerDrag.transform.position = eventData.pointerDrag.GetComponent<InventoryDragNDrop>().onslotGO.gameObject.transform.position;
        }
    }
}
