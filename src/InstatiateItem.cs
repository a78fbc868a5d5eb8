/*
 * Spawns the shared item prefab over the network at a position, then sets its item name and stack
 * count on the new instance.
 */
using Photon.Pun;
using UnityEngine;

public class InstatiateItem : MonoBehaviour
{
    public static void Instantiate(string itemName, int Count, Vector3 pos, float  scalefactor)
    {
        GameObject item  = PhotonNetwork.Instantiate("Items/Item", pos, Quaternion.identity);
        Item itemm = item.GetComponent<Item>();
        itemm.UpdateName(itemName);
        itemm.UpdateCount(Count);
    }
}
