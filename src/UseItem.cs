/*
 * Links an item icon to the local player's inventory and, when the item is used, picks a block to
 * build and toggles the build grid.
 */
using Photon.Pun;
using UnityEngine;

public class UseItem : MonoBehaviourPunCallbacks
{
    public Inventory inventory;

    public InventoryDragNDrop inventoryDragnDrop;
    void Start()
    {
        inventoryDragnDrop = gameObject.GetComponent<InventoryDragNDrop>();
        
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Player").Length; i++)
        {
            // The local player is the tagged object whose PhotonView is owned by this client.
            if (GameObject.FindGameObjectsWithTag("Player")[i].GetPhotonView().IsMine)
                inventory = GameObject.FindGameObjectsWithTag("Player")[i].GetComponent<Inventory>();
        }
    }

    public void useItem()
    {
        print("use");
        int DragSlot = inventoryDragnDrop.onSlot;
        // itemName is fixed, so only the block case runs, and it selects Chest.
        string itemName = "block";
        switch (itemName)
        {
            case "food":
                break;
            case "block":
                const string block = "Chest";
                BuildMode.buildMode.block = block;
                BuildMode.buildMode.ToggleGrid();
                
                break;
            case "potion":
                break;
            case "":
                break;
        }
    }
}
