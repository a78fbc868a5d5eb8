/*
 * Moves items between the player's saved inventory data and a two-slot table UI by clicking: the
 * first click lifts a slot's item into the shared hand, and a later click drops or swaps it. It
 * reads and writes the same save arrays and hand object as the Inventory on this GameObject, so
 * both scripts act on one item state. Only the visible icons and count texts belong to this
 * component. Each click raises the Save.save flag.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class CraftingSystem : MonoBehaviour
{
    public List<string> RecipesForItem;
    
    public string[] ItemOnSlot = new string[2]; 
    
    /// <summary>
    /// Its length sets how many UI slots Start clears, so it must not exceed the lengths of
    /// ItemImages and ItemText.
    /// </summary>
    public int[] SlotCount = new int[2];
    
    public Image[] ItemImages = new Image[2];
    
    public Text[] ItemText = new Text[2];

    public bool invOrTable;

    public Inventory inv;

    public InventoryHoldImage inventoryHoldImage;
    void Start()
    {
        // Requires an Inventory on the same GameObject, since every GrabItem call goes through it.
        inv = GetComponent<Inventory>();
        for (int i = 0; i < SlotCount.Length; i++)
        {
            ItemImages[i].enabled = false;
            ItemText[i].text = "";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// The slot index addresses both the inventory save arrays and this component's two UI arrays,
    /// so it must be valid for both.
    /// </summary>
    public void GrabItem(int slot)
    {
        if (inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot] == "")
        {
            inv.ImageDrag.enabled = false;
        }
        // An empty hand name means nothing is held; lifting copies name and count into the hand,
        // then clears the slot to an empty name and a zero count.
        if (inv.invHold.name == "")
        { 
            if (inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot] != "")
            {
                inv.invHold.name = inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot];
                inv.invHold.Count = inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot];
                ItemImages[slot].enabled = false;
                inv.TExtDrag.text = ItemText[slot].text;
                ItemText[slot].text = "";
                inv.ImageDrag.sprite = Resources.Load<Sprite>("Items/Sprites/" +  inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot]);
                inv.ImageDrag.enabled = true;
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot] = ""; 
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot] = 0;

            }
        }
        else
        {
            // A zero count marks the slot as empty, so the held item is placed and the hand reset;
            // otherwise hand and slot swap through the temporaries.
            if (inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot] == 0)
            {
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot] = inv.invHold.name;
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot]=  inv.invHold.Count;
                inv.ImageDrag.enabled = false;
                inv.ImageDrag.sprite = null;
                inv.TExtDrag.text = "";
                ItemImages[slot].sprite = Resources.Load<Sprite>("Items/Sprites/" + inv.invHold.name);
                ItemImages[slot].enabled = true;
                ItemText[slot].text = inv.invHold.Count.ToString();
                inv.invHold.name = "";
                inv.invHold.Count = 0;
            }
            else
            {
                var tempItemName = inv.invHold.name;
                var tempItemCount = inv.invHold.Count;
                inv.invHold.name = inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot];
                inv.invHold.Count = inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot];
                inv.TExtDrag.text = inv.invHold.Count.ToString();
                inv.ImageDrag.sprite = Resources.Load<Sprite>("Items/Sprites/" + inv.invHold.name);
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemName[slot] = tempItemName;
                inv.save.worlds[GameManager.worldNum].invSave[inv.PlayerInv].ItemCount[slot] = tempItemCount;
                ItemImages[slot].sprite = Resources.Load<Sprite>("Items/Sprites/" + tempItemName);
                ItemText[slot].text = tempItemCount.ToString();

            }
        }
        Save.save = true;
    }
}
