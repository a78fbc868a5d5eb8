/*
 * Keeps the local player's 32-slot inventory in the world save data and mirrors it onto the slot
 * UI. Slot UI is located by name at Start, then redrawn once the save reports a nickname. Ground
 * items touching the player are tracked in three parallel lists. The Use button merges the first
 * of them into matching stacks, then into empty slots, and either destroys the ground item or
 * sends back the leftover count by RPC. GrabItem handles click-to-lift, place and swap through the
 * shared hand object, and each change raises the Save.save flag.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Inventory : MonoBehaviourPunCallbacks, IPunObservable
{
    public int PlayerInv;
    public Save save;

    /// <summary>
    /// CollidingItemsGO, CollidingItems and CollidingItemsCount share indices: entry i of each list
    /// describes the same ground item.
    /// </summary>
    public List<GameObject> CollidingItemsGO;
    public List<string> CollidingItems;
    public List<int> CollidingItemsCount;
    /// <summary>
    /// Static so the slot arrays below can be sized from it at field initialization.
    /// </summary>
    public static int ItemSlotCount = 32;
    private int SpecialCount = 2;

    public GameObject[] SlotsGO= new GameObject[ItemSlotCount];
    public Image[] SlotsImage= new Image[ItemSlotCount];
    public Text[] SlotsText = new Text[ItemSlotCount];
    
    public GameObject inventoryGO;
    private GameObject ItemUI;

    public bool isDragging;

    public Image ImageDrag;
    public Text TExtDrag;

    public InventoryHoldImage  invHold;
    
    void Start()
    {
        save = GameObject.Find("GameManager").GetComponent<Save>();

        ItemUI = Resources.Load<GameObject>("ItemUI");
        
        // GameObject.Find only returns active objects, so the panel is shown while the slots are
        // looked up and hidden again afterwards.
        inventoryGO.SetActive(true);
        for (int i = 0; i < ItemSlotCount; i++)
        {
            // Slots must be named InvenotrySlot (0) to InvenotrySlot (31), and the first child of
            // each holds the icon Image.
            SlotsGO[i] = GameObject.Find("InvenotrySlot (" + i + ")");
            SlotsImage[i] = SlotsGO[i].transform.GetChild(0).GetComponent<Image>();
            SlotsText[i] = SlotsGO[i].GetComponentInChildren<Text>();

            SlotsImage[i].sprite = null;
            SlotsImage[i].enabled = false;
            SlotsText[i].text = "";
        }
        inventoryGO.SetActive(false);
        StartCoroutine("WaitUntilLoaded");
    }

    private IEnumerator WaitUntilLoaded()
    {
        // A non-empty nickname is taken as the signal that save data is loaded, and the slots are
        // drawn from it only after that.
        yield return new WaitUntil(() => save.nickName != "");
        
        for (int i = 0; i < ItemSlotCount; i++)
        {
            SetUI(i);
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(stream.IsWriting)
        {

        }
        else   
        {
        }
    }
    void Update()
    {
        if (Input.GetButtonDown("InventoryOpen"))
        {
            inventoryGO.SetActive(!inventoryGO.activeSelf);
        }
         
        if (Input.GetButtonDown("Use"))
        {
            // Only the first colliding item is picked up per press.
            if (CollidingItems.Count > 0 && CollidingItems[0] != "")
            {
                bool CorrectSlot = false;

                int tempCount = CollidingItemsCount[0];
                                
                // The first pass tops up existing stacks of the same item. Example: with a stack
                // limit of 64, a slot holding 60 and a ground item of 10 give remainingCount 4, so
                // the slot becomes 64 and 6 are left for later slots.
                for (int i = 0; i < ItemSlotCount; i++)
                {
                    if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i] == CollidingItems[0])
                    {
                        int remainingCount = GameObject.Find("GameManager").GetComponent<GetItemInfo>().GetStackability(save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i]) - save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[i];
                        
                        // Full stacks are skipped.
                        if (remainingCount == 0)
                        {
                            if (i == ItemSlotCount)
                            {
                                CorrectSlot = false;
                            }
                            continue;
                        }
                        
                        if (CollidingItemsCount[0] == 0)
                        {
                            break;
                        }
                        // If the rest fits, the whole amount goes into this stack and the pickup
                        // is complete.
                        if (remainingCount >= CollidingItemsCount[0])
                        {
                            save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[i] += CollidingItemsCount[0];
                            SetUI(i);
                            CorrectSlot = true;
                            break;
                        }
                        else
                        {
                            
                            save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[i] += remainingCount;
                            CollidingItemsCount[0] -= remainingCount;
                            SetUI(i);
                        }
                    }
                }
                // The second pass fills empty slots. A name of "" marks a slot as empty, and its
                // count is expected to be 0, because the count is added to rather than set.
                if (CorrectSlot == false)
                {
                    for (int i = 0; i < ItemSlotCount; i++)
                    {
                        if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i] == "")
                        {
                            int ItemMaxStack = GameObject.Find("GameManager").GetComponent<GetItemInfo>().GetStackability(CollidingItems[0]);
                            if (CollidingItemsCount[0] == 0)
                            {
                                break;
                            }
                            Debug.Log(ItemMaxStack);
                            Debug.Log(CollidingItemsCount[0]);
                            // Amounts above the stack limit are split: with a limit of 64 and 150
                            // left, two slots get 64 each and a third gets 22, which completes the
                            // pickup.
                            if (ItemMaxStack >= CollidingItemsCount[0])
                            {
                                Debug.Log("d");
                                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i] = CollidingItems[0];
                                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[i] += CollidingItemsCount[0];
                                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i] = CollidingItems[0];
                                SetUI(i);
                                CorrectSlot = true;
                                break;
                            }
                            else
                            {
                                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[i] = CollidingItems[0];
                                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[i] += ItemMaxStack;
                                CollidingItemsCount[0] -= ItemMaxStack;
                                SetUI(i);
                            }
                        }
                    }
                }

                Save.save = true;
                // A complete pickup removes the ground item on all clients; otherwise, for example
                // when no slot had room, the ground item keeps only the count left over.
                if (CorrectSlot)
                {
                    CollidingItemsGO[0].GetPhotonView().RPC("Destroy", RpcTarget.All);
                }
                else
                {
                    CollidingItemsGO[0].GetPhotonView().RPC("UpdateCount", RpcTarget.All, CollidingItemsCount[0]);
                }
            }
        }
    }

    /// <summary>
    /// A zero count shows the slot as empty whatever name it holds; otherwise the sprite is loaded
    /// from Items/Sprites by item name and the count is printed.
    /// </summary>
    public void SetUI(int Slot)
    {
        if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[Slot] != 0)
        {
            SlotsImage[Slot].sprite = Resources.Load<Sprite>("Items/Sprites/" +  save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[Slot]);
            SlotsImage[Slot].sprite = Resources.Load<Sprite>("Items/Sprites/" +  save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[Slot]);

            SlotsImage[Slot].enabled = true;
            SlotsText[Slot].text = save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[Slot].ToString();
        }
        else
        {
            SlotsImage[Slot].enabled = false;
            SlotsText[Slot].text = "";
        }
    }
    /// <summary>
    /// Clears only the slot's save data; the slot UI is not redrawn here.
    /// </summary>
    public void reset(int slot)
    {
        save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] = "";
        save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot] = 0;
    }

    /// <summary>
    /// The item's GameObject name is stored as its item name, and Item.UpdateName keeps that name
    /// equal to ItemName.
    /// </summary>
    public void AddColliding(GameObject ItemGO)
    {
        CollidingItemsGO.Add(ItemGO);
        CollidingItems.Add(ItemGO.name);
        CollidingItemsCount.Add(ItemGO.GetComponent<Item>().count);
    }

    public void RemoveColliding(GameObject ItemGO, bool destroy)
    {
        // The index is looked up first, so the matching entries of the two parallel lists are
        // removed before the object itself.
        var index = CollidingItemsGO.IndexOf(ItemGO);
        CollidingItems.RemoveAt(index);
        CollidingItemsCount.RemoveAt(index);
        CollidingItemsGO.Remove(ItemGO);
    }

    /// <summary>
    /// Handles clicks through the shared hand: an empty hand lifts the slot's item, and a held item
    /// is either placed into an empty slot or swapped with the slot's contents.
    /// </summary>
    public void GrabItem(int slot)
    {
        if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] == "")
        {
            ImageDrag.enabled = false;
        }
        // An empty name in the hand means nothing is held; setting isDragging makes the hand image
        // follow the mouse.
        if (invHold.name == "")
        {
            if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] != "")
            {
                invHold.name = save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot];
                invHold.Count = save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot];
                SlotsImage[slot].enabled = false;
                isDragging = true;
                TExtDrag.text = SlotsText[slot].text;
                SlotsText[slot].text = "";
                ImageDrag.sprite = Resources.Load<Sprite>("Items/Sprites/" +  save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot]);
                ImageDrag.enabled = true;
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] = ""; 
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot] = 0;
            }
        }
        else
        {
            // A zero count counts as empty, so the held item is placed and the hand cleared, and
            // SetUI then redraws the slot.
            if (save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot] == 0)
            {
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] = invHold.name;
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot]=  invHold.Count;
                ImageDrag.enabled = false;
                ImageDrag.sprite = null;
                TExtDrag.text = "";
                isDragging = false;
                SlotsImage[slot].enabled = false;
                invHold.name = "";
                invHold.Count = 0;
                SetUI(slot);
            }
            else
            {
                // Swap: the held item is parked in temporaries while the slot's item moves into
                // the hand, then the parked item goes into the slot.
                var tempItemName = invHold.name;
                var tempItemCount = invHold.Count;
                invHold.name = save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot];
                invHold.Count = save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot];
                TExtDrag.text = invHold.Count.ToString();
                ImageDrag.sprite = Resources.Load<Sprite>("Items/Sprites/" + invHold.name);
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemName[slot] = tempItemName;
                save.worlds[GameManager.worldNum].invSave[PlayerInv].ItemCount[slot] = tempItemCount;
                SetUI(slot);

            }
        }
        Save.save = true;
    }
}
