/*
 * Runs a networked chest. Awake loads its record from the first world in Save. Start pads the slot
 * list, and while the local player is inside the trigger the Use button toggles the chest UI and
 * the open animation. opened is streamed from the owner to other clients. SaveChest writes the
 * fields back and can set the static Save.save flag.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;

public class ChestScript : MonoBehaviourPunCallbacks, IPunObservable
{
    public Save save;
    //saveABLE CHEST
    public Chest[] chests;

    public int slots;
    public List<string> objectsOnSlot;

    public bool opened;
    public int id;
    public bool test;

    public GameObject inventoryChest;
    private void Awake()
    {
        save = GameObject.Find("GameManager").GetComponent<Save>();

        // chests is the same array object as save.worlds[0].chests, and objectsOnSlot below is the
        // same list as the record's, so edits reach the save data directly.
        chests = save.worlds[0].chests;
        slots = chests[id].slots;
        objectsOnSlot = chests[id].objectsOnSlot;
        // The serialized id picks the record, then id takes the record's stored id, which the next
        // line uses as the index.
        id = chests[id].id;
        test = chests[id].test;
    }

    public Animator animator;
    public bool triggered;
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // For example, with 5 slots and 2 stored entries, three nulls are appended; a list already
        // at least as long is left unchanged.
        for (int i = 0; i < slots; i++)
        {
            if (i >= objectsOnSlot.Count) objectsOnSlot.Add(null);
        }
    }

    void Update()
    {
        if (triggered && Input.GetButtonDown("Use"))
        {
            if (opened)
            {
                inventoryChest.SetActive(false);
                opened = false;
                animator.SetBool("open", opened);
            }
            else
            {
                inventoryChest.SetActive(true);
                opened = true;
                animator.SetBool("open", opened);
            }
        }
        // Setting the animator every frame also animates opened values that arrive through
        // serialization or the Use RPC.
        animator.SetBool("open", opened);
    }

    public void OnTrigger(Collider2D col)
    {
        // Only the local player's own PhotonView arms the chest, so other players standing in the
        // trigger do not.
        if (col.gameObject.GetPhotonView().IsMine)
        {
            triggered = true;
        }
        
    }
    public void OnExit(Collider2D col)
    {
        if (col.gameObject.GetPhotonView().IsMine)
        {
            triggered = false;
        }
    }
        
    void SaveChest(bool saveall)
    {
        save.worlds[0].chests = chests;
        chests[id].slots = slots;
        chests[id].objectsOnSlot = objectsOnSlot;
        chests[id].id = id;
        chests[id].test = test;
        // The record is always updated, but the static Save.save flag is set only when saveall is
        // true.
        if (saveall) Save.save = true;

    }

    [PunRPC]
    void Use()
    {
        Debug.Log("Use");
        if (opened)
        {
            opened = false;
        }
        else
        {
            opened = true;
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The owner writes opened and other clients read it, so the send and receive order must
        // match.
        if (stream.IsWriting)
        {
            stream.SendNext(opened);
        }
        else
        {
            opened = (bool)stream.ReceiveNext();
        }
    }
}
