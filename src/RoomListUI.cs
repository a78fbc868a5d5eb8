/*
 * One entry in the room list: Listing fills its label and position from a RoomInfo, and its button
 * joins that room.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoomListUI : MonoBehaviourPunCallbacks
{
    [SerializeField]
    private Text text;
    public Button button;

    public void Listing(RoomInfo info,int i)
    {
        text.text = info.PlayerCount.ToString() + "/" + info.MaxPlayers.ToString() + "   " + info.Name;
        transform.name = info.Name;
        // Each entry sits 60 units below the previous one, so index 2 lands 120 below the prefab's
        // position.
        transform.position = new Vector3(transform.position.x, transform.position.y - i*60,0);
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public void ButtonCLick()
    {
        GameManager.online = true;
        // Listing named this object after the room, so the name picks the room to join.
        PhotonNetwork.JoinRoom(transform.name);
        SceneManager.LoadScene(GameManager.OnlineScene_SceneName);
    }
}
