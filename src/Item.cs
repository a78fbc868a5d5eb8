/*
 * Represents a dropped item stack that Photon keeps in sync. The owner writes the name, item name,
 * count and stack limit, and other clients read them in the same order, loading a new sprite only
 * when the name has changed.
 */
using System.Xml.Serialization;
using Photon.Pun;
using UnityEngine;

public class Item : MonoBehaviourPunCallbacks, IPunObservable
{
    public string ItemName;
    public int count;
    public int maxStack;

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(stream.IsWriting)
        {
            stream.SendNext(gameObject.name);
            stream.SendNext(ItemName);
            stream.SendNext(count);
            stream.SendNext(maxStack);
        }
        else   
        {
            gameObject.name = (string) stream.ReceiveNext();

            string spriteName = (string) stream.ReceiveNext();
            ItemName = spriteName;
            
            if (GetComponent<SpriteRenderer>().sprite.name != spriteName)
            {
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Items/Sprites/" + spriteName);
            }
            
            count = (int) stream.ReceiveNext();
            maxStack = (int) stream.ReceiveNext();
        }
    }

    private void Start()
    {
        // The stack limit is looked up from the GameObject name, which UpdateName sets to the item
        // name.
        maxStack = GameObject.Find("GameManager").GetComponent<GetItemInfo>().GetStackability(gameObject.name);
    }

    public void UpdateName(string Itemnames)
    {
        ItemName = Itemnames;
        gameObject.name = ItemName;

        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Items/Sprites/" + Itemnames);
    }
    
    /// <summary>
    /// Inventory calls this method and Destroy by RPC on all clients after a pickup.
    /// </summary>
    [PunRPC]
    public void UpdateCount(int newCount)
    {
        count = newCount;
    }
    
    [PunRPC]
    public void Destroy()
    {
        PhotonNetwork.Destroy(gameObject);
    }
}
