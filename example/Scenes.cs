// The game's scenes and prefabs, built in code as the engine would load them from its scene and prefab
// files, and registered with the engine stand-in. The host and the tests both start the game from here.
using System;
using System.Linq;
using elnotec.Utilities.Networking;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds every prefab once in Register and stores one builder per scene, which the engine runs
/// when that scene is loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Templates kept for Island: it instantiates the lying items from item, and the offline player
    /// from player.
    /// </summary>
    static GameObject player, item;

    public static void Register()
    {
        // Player() registers the Player prefab itself before returning the template.
        player = Player();
        item = Make("Item", tag: "Item");
        item.AddComponent<Item>(); item.AddComponent<SpriteRenderer>(); item.AddComponent<PhotonView>(); item.AddComponent<Collider2D>();
        // Engine.Prefab takes the template's whole hierarchy out of the engine's live objects, so
        // the template gets no Awake or Update, and stores it under the given path.
        Engine.Prefab("Items/Item", item);

        var chest = Make("Chest", tag: "Chest");
        var chestScript = chest.AddComponent<ChestScript>();
        chest.AddComponent<Animator>(); chest.AddComponent<PhotonView>(); chest.AddComponent<Collider2D>();
        // The chest's panel is created inactive under the chest.
        chestScript.inventoryChest = Make("ChestPanel", chest, active: false);
        var range = Make("ChestRange", chest);
        // The ChestRange child carries its own collider and points back at the chest's script.
        range.AddComponent<ChestCollider>().chestScript = chestScript;
        range.AddComponent<Collider2D>();
        Engine.Prefab("Chest", chest);

        var sheep = Make("sheep");
        sheep.AddComponent<AnimalScript>(); sheep.AddComponent<PhotonView>(); sheep.AddComponent<SpriteRenderer>();
        Engine.Prefab("sheep", sheep);
        var arrow = Make("Arrow");
        arrow.AddComponent<Arrow>(); arrow.AddComponent<PhotonView>(); arrow.AddComponent<Collider2D>();
        Engine.Prefab("Arrow", arrow);
        var cell = Make("Cell");
        cell.AddComponent<CellScript>(); cell.AddComponent<Collider2D>();
        Engine.Prefab("Cell", cell);
        var entry = Make("RoomEntry");
        var roomListUI = entry.AddComponent<RoomListUI>();
        // RoomListUI's text field is not public, so it is set by reflection; if that field were
        // renamed, GetField would return null and this line would throw.
        typeof(RoomListUI).GetField("text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(roomListUI, Make("Text", entry).AddComponent<Text>());
        Button(entry, roomListUI.ButtonCLick);
        Engine.Prefab("RoomEntry", entry);

        // Every scene builder starts with Manager(), so each loaded scene has its own GameManager
        // with fresh Save and GetItemInfo components.
        Engine.Scene("StartMenu", () =>
        {
            Manager();
            var menu = Make("StartMenuUIManager").AddComponent<StartMenuUIManager>();
            menu.SingleplayerUI = Make("SingleplayerUI", active: false);
            // Three entries, World 1 to World 3, are stacked 60 units apart under the hidden
            // SingleplayerUI. Each button's listener is bound with its index i, and the Text
            // components become menu.worlds.
            menu.worlds = Enumerable.Range(0, 3).Select(i =>
            {
                var world = Make("World " + (i + 1), menu.SingleplayerUI, 0, -60 * i);
                world.AddComponent<Button>().onClick.AddListener(menu.WorldOnClick, i);
                return world.AddComponent<Text>();
            }).ToArray();
            Button(Make("Singleplayer"), menu.Singleplayer);
            Button(Make("Multiplayer"), menu.Multiplayer);
            menu.CreateWorldMenu = Make("CreateWorldMenu", active: false);
            menu.WorldName = Make("WorldName", menu.CreateWorldMenu).AddComponent<InputField>();
            Button(Make("Create", menu.CreateWorldMenu), menu.CreateNewWorld);
        });
        Engine.Scene("JoinRoom", () =>
        {
            Manager();
            var pun = Make("PhotonPUN").AddComponent<PhotonPUN>();
            pun.PlayerPrefab = player;
            var manager = Make("UIManager").AddComponent<UIManager>();
            manager.AllRooms = Make("AllRooms");
            // This is the RoomEntry template's script from Register, not a live copy.
            manager.roomListUI = roomListUI;
            Button(Make("Refresh"), pun.RefreshRooms);
        });
        // Both island scenes share one builder, and only the online flag differs.
        Engine.Scene("Island_Offline", () => Island(false));
        Engine.Scene("Island_Online", () => Island(true));
    }

    static void Island(bool online)
    {
        Manager();
        Make("PhotonPUN").AddComponent<PhotonPUN>().PlayerPrefab = player;
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CustomCursor>().CursorOnMap = new Texture2D();
        // A Respawn-tagged marker at (0, -3) with no components.
        Make("Respawn", null, 0, -3, "Respawn");
        var pause = Make("PauseMenu").AddComponent<PauseMenu>();
        pause.PauseMenuObj = Make("PausePanel");
        Button(Make("GoOnline", pause.PauseMenuObj), pause.GoOnline);
        var chat = Make("ChatManager").AddComponent<ChatManager>();
        // The chat panel starts inactive, with the Chat text and the input field under it.
        chat.DONTDESTROYONLOADCHATUI = Make("ChatPanel", active: false);
        chat.Chat = Make("Chat", chat.DONTDESTROYONLOADCHATUI).AddComponent<Text>();
        chat.ChatField = Make("ChatField", chat.DONTDESTROYONLOADCHATUI).AddComponent<InputField>();

        var build = Make("BuildMode").AddComponent<BuildMode>();
        // The grid starts inactive: 4 by 3 cells offset by (2, 6). Its cells come from the Cell
        // prefab, which Register has stored before any scene is built.
        build.gridSystem = Make("GridSystem", active: false);
        var grid = build.gridSystem.AddComponent<GridSystem>();
        grid.gridWith = 4; grid.gridHeight = 3; grid.offsetx = 2; grid.offsety = 6;
        grid.cellPrefab = Resources.Load<GameObject>("Cell");
        grid.cellParent = build.gridSystem;
        Make("GridHighlight");

        var tree = Make("Tree", null, 5, 3);
        var treeScript = tree.AddComponent<TreeScript>();
        treeScript.maxlife = 10;
        tree.AddComponent<PhotonView>();
        var hit = Make("TreeHit", tree);
        hit.AddComponent<TreeHitCkeck>(); hit.AddComponent<Collider2D>();
        Make("TreeSprite", tree).AddComponent<SpriteRenderer>();
        var behind = Make("TreeBehind", tree);
        behind.AddComponent<BehindCheckTree>(); behind.AddComponent<Collider2D>();
        // Growth stages in order: Sapling, YoungTree, GrownTree.
        treeScript.stageObjects = new[] { Make("Sapling", tree), Make("YoungTree", tree), Make("GrownTree", tree) };

        var horse = Make("Horse", null, -4, 0);
        // The horse's script gets the horse's own Rigidbody2D.
        horse.AddComponent<Horse>().rb = horse.AddComponent<Rigidbody2D>();
        horse.AddComponent<PhotonView>(); horse.AddComponent<Collider2D>();
        Make("SpawnAnimals").AddComponent<SpawnAnimals>().maxSpawningTime = 3;
        var tick = Make("TickMover", null, 8, 0);
        tick.AddComponent<TickMover>();
        Make("TickText", tick).AddComponent<TextMesh>();
        var rock = Make("Rock", null, 3, -2);
        rock.AddComponent<SpriteRenderer>(); rock.AddComponent<BehindCheck>(); rock.AddComponent<Layer>(); rock.AddComponent<Collider2D>();
        Make("NetLib").AddComponent<AutoDestroyWrongNetLib>().netLib = AutoDestroyWrongNetLib.NetLib.PUN2;
        // Two stacks lie at y = 1: woodlog with count 3 at x = 2, and sappling with count 2 at x =
        // -2.
        foreach (var (name, count, x) in new[] { ("woodlog", 3, 2), ("sappling", 2, -2) })
        {
            var lying = Object.Instantiate(item);
            lying.transform.position = new Vector3(x, 1, 0);
            lying.GetComponent<Item>().UpdateName(name);
            lying.GetComponent<Item>().UpdateCount(count);
        }
        // Only the offline island puts a copy of the player into the scene here.
        if (!online) Object.Instantiate(player);
    }

    static void Manager()
    {
        var manager = Make("GameManager");
        // Each of the three worlds starts with a single chest of 4 slots.
        manager.AddComponent<Save>().worlds = Enumerable.Range(0, 3).Select(i => new Worlds { chests = new[] { new Chest { slots = 4 } } }).ToArray();
        manager.AddComponent<GetItemInfo>().text = Resources.Load<TextAsset>("Items");
    }

    /// <summary>
    /// Builds the player template: one hierarchy whose scripts are wired to their children here, so
    /// clones keep those links.
    /// </summary>
    static GameObject Player()
    {
        var p = Make("Player", tag: "Player");
        var view = p.AddComponent<PhotonView>();
        var photonPlayer = p.AddComponent<PhotonPlayer>();
        var health = p.AddComponent<Health>();
        var inventory = p.AddComponent<Inventory>();
        var crafting = p.AddComponent<CraftingSystem>();
        var attack = p.AddComponent<Attack>();
        var movement = p.AddComponent<MovementScript>();
        var disable = p.AddComponent<DisableCompont>();
        movement.rb = p.AddComponent<Rigidbody2D>();
        movement.animator = p.AddComponent<Animator>();
        p.AddComponent<Collider2D>();
        // PhotonPlayer and Health share the player's one PhotonView.
        photonPlayer.pView = health.PV = view;
        photonPlayer.view = p.AddComponent<PhotonTransformView>();
        health.health = 50;
        Make("PlayerCollider", p, tag: "PlayerCollider").AddComponent<Collider2D>();
        var use = Make("Use", p);
        use.AddComponent<Collider2D>();
        Make("Rotation", p).AddComponent<SyncRotation>();
        photonPlayer.equipItem = Make("axe", p);
        attack.HandsColliderTurningPoint = Make("HandsTurningPoint", p);
        // The spawn point sits one unit below the turning point and is its child.
        attack.ColliderSpawnpoint = Make("ColliderSpawnpoint", attack.HandsColliderTurningPoint, 0, -1);
        attack.HandsCollider = Make("HandsCollider", p);
        attack.HandsCollider.AddComponent<AttackCollisionCheck>(); attack.HandsCollider.AddComponent<Collider2D>();

        var canvas = Make("Canvas", p);
        canvas.AddComponent<Canvas>();
        photonPlayer.nameText = Make("Name", canvas).AddComponent<Text>();
        var hearts = Make("Hearts", canvas).AddComponent<LokaleUI>();
        // Six heart sprites, heart0 to heart5, and ten heart images under Hearts.
        hearts.HealthSprites = Enumerable.Range(0, 6).Select(i => new Sprite { name = "heart" + i }).ToList();
        hearts.HealthBarImages = Enumerable.Range(0, 10).Select(i => Make("Heart (" + i + ")", hearts.gameObject).AddComponent<Image>()).ToList();
        inventory.inventoryGO = Make("Inventory", canvas);
        var duringDrag = Make("DuringDrag", canvas);
        for (int i = 0; i < Inventory.ItemSlotCount; i++)
        {
            // Eight slots per row, 60 units apart: slot i sits at (i % 8 * 60, -60 * (i / 8)), so
            // slot 9 is at (60, -60). Each button passes its index to GrabItem.
            var slot = Make("InvenotrySlot (" + i + ")", inventory.inventoryGO, i % 8 * 60, -60 * (i / 8));
            slot.AddComponent<InventorySlotDND>().duringDrag = duringDrag;
            Make("Image", slot).AddComponent<Image>();
            Make("Text", slot).AddComponent<Text>();
            slot.AddComponent<Button>().onClick.AddListener(inventory.GrabItem, i);
        }
        for (int i = 0; i < 2; i++)
        {
            var slot = Make("CraftingSlot (" + i + ")", canvas, 500 + 60 * i, 0);
            // The two crafting slots sit at x 500 and 560. The arrays are written by index, so
            // they must already hold at least two entries.
            crafting.ItemImages[i] = slot.AddComponent<Image>();
            crafting.ItemText[i] = Make("Text", slot).AddComponent<Text>();
            slot.AddComponent<Button>().onClick.AddListener(crafting.GrabItem, i);
        }
        var hold = Make("HoldImage", canvas);
        inventory.invHold = hold.AddComponent<InventoryHoldImage>();
        inventory.invHold.inv = inventory;
        inventory.ImageDrag = Make("ImageDrag", hold).AddComponent<Image>();
        inventory.TExtDrag = Make("TExtDrag", hold).AddComponent<Text>();
        // The sword starts on the last inventory slot, and its drag script is told that slot and
        // its index.
        var onSlot = inventory.inventoryGO.transform.GetChild(Inventory.ItemSlotCount - 1).gameObject;
        var sword = Make("sword", onSlot);
        var swordDrag = sword.AddComponent<InventoryDragNDrop>();
        swordDrag.onslotGO = onSlot;
        swordDrag.onSlot = Inventory.ItemSlotCount - 1;
        sword.AddComponent<CanvasGroup>(); sword.AddComponent<Image>();
        Button(sword, sword.AddComponent<UseItem>().useItem);
        // The scripts and the canvas handed to DisableCompont; Use is added to the Use child
        // inline.
        disable.components = new MonoBehaviour[] { movement, attack, inventory, crafting, health, use.AddComponent<Use>() };
        disable.GO = new[] { canvas };
        // Registered under Player, the name PhotonCloud.Join spawns.
        Engine.Prefab("Player", p);
        return p;
    }

    /// <summary>
    /// Every object gets a RectTransform. x and y are local to the parent, and active false creates
    /// the object switched off, as the menus and panels that start hidden need.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
        // Uses the engine object's bool conversion, so a null parent leaves the object at the
        // root.
        if (parent) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static void Button(GameObject go, Action click) => go.AddComponent<Button>().onClick.AddListener(click);
}
