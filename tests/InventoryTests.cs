/*
 * Checks the inventory through host commands: picking items up, stack limits, grabbing and
 * swapping slots through the held image, crafting slots, dragging, the sword's build grid and
 * chests. Tests set up and read slots through Slots, the live save object. Some also read the file
 * back with SaveSystem.LoadData to see that a change reached disk. The asserts expect a fresh
 * world's woodlog to count 3 and its sappling 2.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// The first inventory save of the first world in the GameManager's Save, which the tests both
    /// write to and read.
    /// </summary>
    static InventorySave Slots => Get<Save>("GameManager").worlds[0].invSave[0];

    [Fact]
    public void UsePicksUpATouchingItemIntoASlotAndTheWorldLosesIt()
    {
        NewWorld();
        Run("touch Use woodlog", "button Use", "wait 0.1");
        Assert.Equal("3", Get<Text>("Text").text);
        Assert.Equal("woodlog", Get<Image>("Image").sprite.name);
        // Host.Find is expected to throw when no object has the name, so this checks that the log
        // left the world.
        Assert.Throws<System.ArgumentException>(() => Host.Find("woodlog"));
        Assert.Equal(3, SaveSystem.LoadData().worlds[0].invSave[0].ItemCount[0]);
    }

    [Fact]
    public void AStackFillsUpToItsMaxCountAndTheRestGoesToEmptySlotsOrStaysInTheWorld()
    {
        NewWorld();
        Slots.ItemName[0] = "woodlog";
        Slots.ItemCount[0] = 18;
        for (int i = 1; i < Inventory.ItemSlotCount; i++) (Slots.ItemName[i], Slots.ItemCount[i]) = ("sappling", 1);
        Get<Item>("woodlog").count = 25;
        Run("touch Use woodlog", "button Use");
        // Worked case: slot 0 holds 18, every other slot holds a sappling, and the stack limit
        // this test expects is 20. So 2 logs move into slot 0 and 25 - 2 = 23 stay in the world.
        Assert.Equal((20, 23), (Slots.ItemCount[0], Get<Item>("woodlog").count));

        Get<Inventory>("Player").reset(1);
        Get<Inventory>("Player").reset(2);
        // The log is still touching, so its 23 fill the emptied slot 1 up to 20 and put the last 3
        // in slot 2.
        Run("button Use");
        Assert.Equal(new[] { 20, 20, 3 }, Slots.ItemCount[..3]);
        Assert.Equal(new[] { "woodlog", "woodlog", "woodlog" }, Slots.ItemName[..3]);
    }

    [Fact]
    public void AnItemThatStopsTouchingIsForgottenWithItsOwnCount()
    {
        NewWorld();
        Get<Item>("sappling").count = 5;
        var stone = Object.Instantiate(Host.Find("sappling"));
        stone.name = "stone";
        stone.GetComponent<Item>().count = 3;
        // Two of the three touched items leave, so only the woodlog is picked up, with its 3, and
        // slot 1 stays empty.
        Run("touch Use woodlog", "touch Use sappling", "touch Use stone", "leave Use stone", "leave Use sappling", "button Use");
        Assert.Equal("woodlog", Slots.ItemName[0]);
        Assert.Equal(3, Slots.ItemCount[0]);
        Assert.Equal("", Slots.ItemName[1]);
    }

    [Fact]
    public void ClickingSlotsGrabsPutsDownAndSwaps()
    {
        NewWorld();
        Run("touch Use woodlog", "button Use", "touch Use sappling", "button Use", "wait 0.1");
        Run("button InventoryOpen");
        Assert.True(Host.Find("Inventory").activeSelf);
        var hold = Get<InventoryHoldImage>("HoldImage");

        // Grabbing slot 0 moves its stack to the held image, which then follows the mouse command.
        Run("click \"InvenotrySlot (0)\"", "mouse 100 200");
        Assert.Equal(("woodlog", 3, ""), (hold.name, hold.Count, Slots.ItemName[0]));
        Assert.Equal(new Vector3(100, 200, 0), hold.transform.position);
        Run("click \"InvenotrySlot (5)\"");
        Assert.Equal(("", "woodlog", 3, "3"), (hold.name, Slots.ItemName[5], Slots.ItemCount[5], Get<Text>("Text", 5).text));
        // Clicking a full slot while holding swaps: the woodlog returns to the hand and slot 5
        // takes the sappling of 2.
        Run("click \"InvenotrySlot (1)\"", "click \"InvenotrySlot (5)\"");
        Assert.Equal(("woodlog", "sappling", 2), (hold.name, Slots.ItemName[5], Slots.ItemCount[5]));
        Assert.Equal("sappling", SaveSystem.LoadData().worlds[0].invSave[0].ItemName[5]);

        Run("button InventoryOpen");
        Assert.False(Host.Find("Inventory").activeSelf);
    }

    [Fact]
    public void CraftingSlotsGrabAndPutDownAsTheInventoryDoes()
    {
        NewWorld();
        // Crafting slot 0 grabs from save slot 0, so both views share the same slot data.
        Run("touch Use woodlog", "button Use", "click \"CraftingSlot (0)\"");
        var hold = Get<InventoryHoldImage>("HoldImage");
        Assert.Equal(("woodlog", 3, ""), (hold.name, hold.Count, Slots.ItemName[0]));
        Assert.True(Get<Image>("ImageDrag").enabled);
        Run("click \"CraftingSlot (1)\"");
        Assert.Equal(("", "woodlog", 3), (hold.name, Slots.ItemName[1], Slots.ItemCount[1]));
        var crafting = Get<CraftingSystem>("Player");
        Assert.Equal((true, "woodlog", "3"), (crafting.ItemImages[1].enabled, crafting.ItemImages[1].sprite.name, crafting.ItemText[1].text));
        // The sappling goes to the emptied slot 0. Grabbing it and clicking crafting slot 1 swaps
        // it with the woodlog there.
        Run("touch Use sappling", "button Use", "click \"CraftingSlot (0)\"", "click \"CraftingSlot (1)\"");
        Assert.Equal(("woodlog", "sappling", "2"), (hold.name, crafting.ItemImages[1].sprite.name, crafting.ItemText[1].text));
    }

    [Fact]
    public void ADraggedItemStaysOnAnEmptySlotAndGoesBackFromAFullOne()
    {
        NewWorld();
        (Slots.ItemName[31], Slots.ItemCount[31]) = ("sword", 1);
        Run("touch Use woodlog", "button Use", "button InventoryOpen", "wait 0.02");
        var sword = Host.Find("sword");
        Run("drag sword \"InvenotrySlot (5)\"");
        Assert.Equal(Host.Find("InvenotrySlot (5)").transform, sword.transform.parent);
        Assert.Equal(Host.Find("InvenotrySlot (5)").transform.position, sword.transform.position);
        Assert.Equal(("sword", 1, ""), (Slots.ItemName[5], Slots.ItemCount[5], Slots.ItemName[31]));
        // Slot 0 holds the woodlog, so the sword goes back to slot 5. Dropping it on the panel
        // itself does the same.
        Run("drag sword \"InvenotrySlot (0)\"");
        Assert.Equal(Host.Find("InvenotrySlot (5)").transform, sword.transform.parent);
        Run("drag sword Inventory");
        Assert.Equal(Host.Find("InvenotrySlot (5)").transform, sword.transform.parent);
        Assert.Equal(Host.Find("InvenotrySlot (5)").transform.position, sword.transform.position);
    }

    [Fact]
    public void UsingTheSwordShowsTheGridAndAFreeCellTakesOneChest()
    {
        NewWorld();
        Run("button InventoryOpen", "wait 0.02", "click sword", "wait 0.06");
        Assert.True(Host.Find("GridSystem").activeSelf);
        Assert.Equal("Chest", BuildMode.buildMode.block);
        var cell = Get<CellScript>("Cell(Clone)", 5);
        Assert.Equal((2, 1), (cell.row, cell.column));
        Assert.Equal(new Vector3(-1, -4, 0), cell.transform.position);

        // After two clicks on the same free cell, the highlight sits on it and exactly one chest
        // is its child.
        Run("click \"Cell(Clone)\" 5", "click \"Cell(Clone)\" 5");
        Assert.Equal(cell.transform.position, Host.Find("GridHighlight").transform.position);
        Assert.Equal(cell.transform, Host.Find("Chest(Clone)").transform.parent);
        Assert.Single(Object.FindObjectsOfType<ChestScript>());
    }

    [Fact]
    public void APlacedChestOpensWithUseNearbyAndWithTheUseCollider()
    {
        NewWorld();
        // The chest is expected to read its slot count, 6, from the save when it is made.
        Get<Save>("GameManager").worlds[0].chests[0].slots = 6;
        var chest = PhotonNetwork.Instantiate("Chest", new Vector3(2, 0, 0), Quaternion.identity).GetComponent<ChestScript>();
        // One Use in range sets opened, shows the panel and sets the animator's open flag. A
        // second Use clears all three.
        Run("touch ChestRange Player", "button Use");
        Assert.Equal(6, chest.objectsOnSlot.Count);
        Assert.True(chest.opened && chest.inventoryChest.activeSelf && chest.animator.GetBool("open"));
        Run("button Use");
        Assert.False(chest.opened || chest.inventoryChest.activeSelf || chest.animator.GetBool("open"));

        // Out of range, touching the Use collider opens the chest and leaving it closes it.
        Run("leave ChestRange Player", "touch Use \"Chest(Clone)\"");
        Assert.True(chest.opened);
        Run("leave Use \"Chest(Clone)\"");
        Assert.False(chest.opened);
    }
}
