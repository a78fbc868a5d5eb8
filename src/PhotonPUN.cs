/*
 * Drives the Photon connection across scenes. Update keeps calling ConnectUsingSettings while
 * online play is wanted. OnConnectedToMaster then either creates a room named after the nickname
 * in the online scene or joins the lobby in the join scene, and joining a room spawns the
 * networked player. In the lobby, room list updates go to the UIManager, and RefreshRooms leaves
 * the lobby so that OnLeftLobby rejoins it and a fresh list arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.SceneManagement;
using Photon.Realtime;
using elnotec.Utilities.GUIUtilities;

public class PhotonPUN : MonoBehaviourPunCallbacks
{
    private byte maxPlayers = 5;
    public string nickName;
    public static bool sceneLoaded = true;
    public static string RoomJoinName;
    public GameObject PlayerPrefab;
    public UIManager manager;

    
    public bool InstatiatedPlayer;

    private void Start()
    {
        if (SceneManager.GetActiveScene().name == GameManager.JoinRoom_SceneName)
        {
            PhotonNetwork.OfflineMode = false;
        }
    }
    private void Update()
    {
        if (PhotonNetwork.IsConnected == false)
        {
            // This runs every frame while disconnected, so the connect call repeats until the
            // client is connected.
            if (GameManager.online == true) {
                PhotonNetwork.ConnectUsingSettings();
            }
        }

        if (SceneManager.GetActiveScene().name == GameManager.JoinRoom_SceneName)
        {
            // The UIManager is looked up while unset, and OnRoomListUpdate needs it before the
            // lobby sends a room list.
            if (manager == null)
            {
                PhotonNetwork.ConnectUsingSettings();
                manager = FindObjectOfType<UIManager>();
            }
        }
    }

    //JOIN LOBBYS
    public override void OnConnectedToMaster()
    {
        if (!InstatiatedPlayer)
        {
            if (SceneManager.GetActiveScene().name == GameManager.OnlineScene_SceneName)
            {
                // Setting the flag first stops a later reconnect to the master from creating a
                // second room.
                InstatiatedPlayer = true;
                CreateRoom(PhotonNetwork.NickName);
            }
        }

        if (SceneManager.GetActiveScene().name == GameManager.JoinRoom_SceneName) {
            PhotonNetwork.JoinLobby();
        }
    }
    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        manager.ListRooms(roomList);
    }


    public override void OnDisconnected(DisconnectCause cause)
    {
        
    }
    //JOIN LOBBYS

    //CREATE ROOM
    public override void OnJoinedLobby()
    {
        
    }
    public void CreateRoom(string RoomName)
    {
        PhotonNetwork.NickName = Save.nickNameS;
        PhotonNetwork.CreateRoom(RoomName, new RoomOptions {MaxPlayers = maxPlayers, IsVisible = true}, null);
    }
    public override void OnCreatedRoom()
    {
        
    }
    public override void OnJoinedRoom()
    {
        // PhotonNetwork.Instantiate takes the prefab's name from a Resources folder, and every
        // client in the room gets a copy.
        PhotonNetwork.Instantiate(PlayerPrefab.name, Vector3.zero, Quaternion.identity);
    }
    public override void OnCreateRoomFailed(short returnCode, string message)
    {
       
    }
    //CREATE ROOM

    public override void OnLeftLobby()
    {
        PhotonNetwork.JoinLobby();
    }

    public void RefreshRooms() {
        PhotonNetwork.LeaveLobby();
    }


}
