/*
 * Runs a networked player. On the owning client it names the object PlayerHost or Player by
 * master-client status, and once health drops to zero or below it moves the player to the object
 * tagged Respawn. OnPhotonSerializeView sends that name so remote copies match, and the Destroy
 * RPC lets the master client remove a networked object by view ID.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;

public class PhotonPlayer : MonoBehaviourPunCallbacks, IPunObservable
{
    public Text nameText;
    public int health = 15;
    public Health healthScript;
    public PhotonView pView;
    public Transform respawnPoint;
    public PhotonTransformView view;
    public GameObject PlayerPrefab;
    public bool Instatiated;
    public bool isHost;
    public GameObject equipItem;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (pView.IsMine)
        {
            isHost = PhotonNetwork.IsMasterClient;
            respawnPoint = GameObject.FindGameObjectWithTag("Respawn").transform;
            if (isHost)
            {
                gameObject.name = "PlayerHost";
            }
            else
            {
                gameObject.name = "Player";
            }
        }
        
        if (PhotonNetwork.IsConnectedAndReady)
        {

            
        }
        if (pView.IsMine)
        {
            if (health <= 0)
            {
                // Both the transform and the PhotonTransformView's transform are moved, then
                // health goes back to its starting 15.
                transform.position = respawnPoint.position;
                view.transform.position = respawnPoint.position;
                health = 15;
            }
        }
    }



    [PunRPC]
    public void Destroy(int viewId)
    {
        if (PhotonNetwork.IsMasterClient)
        {
            for (int i = 0; i < PhotonNetwork.PhotonViews.Length; i++)
            {
                if (PhotonNetwork.PhotonViews[i].ViewID == viewId)
                {
                    Debug.Log(PhotonNetwork.PhotonViews[i].Owner);
                    // Ownership is requested before the destroy, and the loop stops at the first
                    // view with a matching ID.
                    PhotonNetwork.PhotonViews[i].RequestOwnership();
                    PhotonNetwork.Destroy(PhotonNetwork.PhotonViews[i].gameObject);
                    break;
                }
            }
        }
    }

    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            // The owner writes its name on each send and other clients overwrite theirs with it,
            // so remote copies also read PlayerHost or Player.
            stream.SendNext(gameObject.name);
        }
        else
        {
            gameObject.name = (string)stream.ReceiveNext();
        }
    }
}
