/*
 * Rebuilds the lobby's room list UI from Photon's room list.
 */
using Photon.Pun;
using Photon.Realtime;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviourPunCallbacks
{
    public GameObject AllRooms;
    [SerializeField]
    public RoomListUI roomListUI;


    public void ListRooms(List<RoomInfo> roomList)
    {

        Debug.Log("List Rooms");
        // Destroy takes effect at the end of the frame, so children stay in place and indexing by
        // i reaches each one.
        for (int i = 0; i < AllRooms.transform.childCount; i++)
        {
            Destroy(AllRooms.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < roomList.Count; i++)
        {
            Instantiate(roomListUI, AllRooms.transform).Listing(roomList[i],i);
        }
    }
}
