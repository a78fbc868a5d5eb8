/*
 * One save slot: its name, chests, inventories, and whether it is empty.
 */
using System.Collections.Generic;
using System;


[Serializable]

public class Worlds
{
    public string worldName;

    public Chest[] chests;
    public List<InventorySave> invSave;

    public bool empty = true;

    /// <summary>
    /// The placeholder name is not null, which releases the start menu's wait; only the first
    /// inventory's slot names are cleared.
    /// </summary>
    public void SetDefault() {
        worldName = "Create  new  World";
        empty = true;
        InventorySave invsav = new InventorySave();
        invSave.Add(invsav);
        for (int i = 0; i < invSave[0].ItemSlotCount2; i++) {
            invSave[0].ItemName[i] = "";
        }
    }
}
