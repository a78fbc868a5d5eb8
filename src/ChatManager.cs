/*
 * Connects a Photon Chat client once a nickname exists and shows per-room messages in a UI text.
 * The coroutine started in Start creates the client. Update toggles the chat panel with T,
 * subscribes once to the room channel after joining a room in the online scene, rebuilds the text
 * from msgs and pumps the client. Pressing Return publishes the input field's text to the same
 * channel. Most IChatClientListener callbacks are left empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Chat;
using Photon.Pun;
using ExitGames.Client.Photon;
using UnityEngine.SceneManagement;

public class ChatManager : MonoBehaviour, IChatClientListener
{
    ChatClient chatclient;
    public Text Chat;
    public InputField ChatField;
    public List<string> msgs;
    public GameObject DONTDESTROYONLOADCHATUI;
    [SerializeField]
    private string userID;
    /// <summary>
    /// This guards Subscribe so it is called once; nothing in this class sets it back to false.
    /// </summary>
    public bool subed = false;

    public void DebugReturn(DebugLevel level, string message)
    {

    }
    public void OnChatStateChange(ChatState state)
    {

    }
    public void OnConnected()
    {

    }
    public void OnDisconnected()
    {

    }
    public void OnGetMessages(string channelName, string[] senders, object[] messages)
    {
        if (SceneManager.GetActiveScene().name == GameManager.OnlineScene_SceneName)
        {
            // Only the channel named "PRIVATE " plus the current room name is kept, and batches
            // from any other channel are dropped.
            if (channelName == "PRIVATE " + PhotonNetwork.CurrentRoom.Name)
            {
                print("message recieeved");

                for (int i = 0; i < messages.Length; i++)
                {
                    string sender = senders[i];
                    object message = messages[i];

                    // The stored line looks like "[PRIVATE RoomName]sender: text", and senders and
                    // messages are paired by index.
                    msgs.Add("[" + channelName + "]" + sender + ": " + message);
                }
            }
        }
    }
    public void OnPrivateMessage(string sender, object message, string channelName)
    {

    }
    public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
    {

    }

    public void OnSubscribed(string[] channels, bool[] results)
    {
        print("subed");
    }

    public void OnUnsubscribed(string[] channels)
    {

    }
    public void OnUserSubscribed(string channel, string user)
    {

    }
    public void OnUserUnsubscribed(string channel, string user)
    {

    }
    void Start()
    {
        StartCoroutine("WaitForNickNameLoaded");
    }

    IEnumerator WaitForNickNameLoaded()
    {
        ConnectionProtocol connectProtocol = ConnectionProtocol.Udp;
        // The nickname becomes the chat user ID in AuthenticationValues, so the client is created
        // only after Save.nickNameS is set.
        yield return new WaitUntil(() => Save.nickNameS != null);
        chatclient = new ChatClient(this, connectProtocol);
        chatclient.ChatRegion = "EU";
        chatclient.Connect("YOUR_PHOTON_CHAT_APP_ID", "0.0.1", new AuthenticationValues(Save.nickNameS));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T) && GameManager.online)
        {
            DONTDESTROYONLOADCHATUI.SetActive(!DONTDESTROYONLOADCHATUI.activeSelf);
        }
       if (subed == false && SceneManager.GetActiveScene().name == GameManager.OnlineScene_SceneName && PhotonNetwork.InRoom)
        {
            subed = true;
            chatclient.Subscribe(new string[] { "PRIVATE " + PhotonNetwork.CurrentRoom.Name });
        }

        // The text is rebuilt every frame from msgs, one entry per line in arrival order.
        string messages = "";
        for (int i = 0; i < msgs.Count; i++)
        {
            messages = messages + msgs[i] + "\n";
        }
        Chat.text = messages;

        // ChatClient.Service must run regularly to keep the connection alive and dispatch
        // callbacks such as OnGetMessages.
        if (chatclient != null)
        {
            chatclient.Service();
        }
    }
    public void SendMessage()
    {
        // Empty input is ignored. Otherwise the field is cleared even when the active scene is not
        // the online one and nothing is published.
        if (ChatField.text != "")
        {
            string message = ChatField.text;
            if (SceneManager.GetActiveScene().name == GameManager.OnlineScene_SceneName)
                chatclient.PublishMessage("PRIVATE " + PhotonNetwork.CurrentRoom.Name, message);
            ChatField.text = "";
        }
    }
    void OnGUI()
    {
        // Return both sends and refocuses the field so the player can keep typing.
        if (Event.current.keyCode == KeyCode.Return)
        {
            SendMessage();
            ChatField.ActivateInputField();
        }
    }
}
