/*
 * Sits under a player's Inventory and reacts to 2D triggers. Touching a chest sends that chest's
 * Use RPC to all clients, and items are added to or removed from the inventory's colliding set.
 */
using Photon.Pun;
using UnityEngine;

public class Use : MonoBehaviourPunCallbacks
{
    Inventory inv;

    // Start is called before the first frame update
    void Start()
    {
        inv = GetComponentInParent<Inventory>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Chest") {
            collision.transform.GetComponentInParent<PhotonView>().RPC("Use", RpcTarget.All);
        }
        if (collision.tag == "Item") {

            inv.AddColliding(collision.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving a chest sends the same Use RPC as entering it.
        if (collision.tag == "Chest")
        {
            collision.transform.GetComponentInParent<PhotonView>().RPC("Use", RpcTarget.All);
        }
        if (collision.tag == "Item")
        {

            inv.RemoveColliding(collision.gameObject, false);
        }
    }
}
