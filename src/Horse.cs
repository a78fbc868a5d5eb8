/*
 * Lets a player ride a networked horse. A player entering its trigger becomes the candidate rider,
 * and pressing F sends an RPC to all clients that marks the horse as used with that player's view
 * ID. Pressing F again as that rider sends the exit RPC. While the horse is used, FixedUpdate
 * moves it from input and pins the rider's transform to it. The used flag and rider ID also travel
 * through the Photon stream.
 */
using System;
using UnityEngine;
using Photon.Pun;

public class Horse : MonoBehaviourPunCallbacks, IPunObservable
{
    public float moveSpeed = 5f;
    public Rigidbody2D rb;

    private Vector2 movement;

    public GameObject Player;

    public bool isCollided, isUsed;

    public GameObject SyncPlayer;
    
    private bool isMine;

    public int PlayerSyncID;

    void Update()
    {
        // isMine comes from the last player to enter the trigger, so only a client whose own
        // player touched the horse reads input.
        if (isMine)
        {
            if (isUsed)
            {
                movement.x = Input.GetAxisRaw("Horizontal");
                movement.y = Input.GetAxisRaw("Vertical");
                movement = movement.normalized;
            }
            else
            {
                movement.x = 0;
                movement.y = 0;
            }
        }
        else
        {
            if (!isUsed)
            {
                movement.x = 0;
                movement.y = 0; 
            }
        }
        
        
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (isCollided)
            {
                if (!isUsed)
                {
                    // The rider's own movement script is turned off locally, so input moves the
                    // horse rather than the player.
                    photonView.RPC("UseHorse", RpcTarget.All, Player.GetComponent<PhotonView>().ViewID);
                    {
                        Player.GetComponent<MovementScript>().enabled = false;
                    }
                }
                else
                {
                    // Only the player whose view ID was recorded by UseHorse may dismount.
                    if (PlayerSyncID == Player.GetComponent<PhotonView>().ViewID)
                    {
                        photonView.RPC("ExitHorse", RpcTarget.All);
                        Player.GetComponent<MovementScript>().enabled = true;
                    }
                }
            }
        }
    }

    void FixedUpdate()
    {
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);

        if (isUsed)
        {
            // Copying the horse position onto the rider each physics step keeps the rider seated;
            // PlayerSyncID must name a live view while the horse is used.
            PhotonView.Find(PlayerSyncID).transform.position = gameObject.transform.position;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (col.gameObject.name.Contains("Player"))
            {
                isCollided = true;
                Player = col.gameObject;
                if (col.gameObject.GetComponent<PhotonView>().IsMine)
                {
                    isMine = true;
                }
                else
                {
                    isMine = false;
                }
            }
               
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject == Player)
        {
            isCollided = false;
            Player = null;
        }
    }


    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Reads must follow the write order: isUsed, then PlayerSyncID.
        if(stream.IsWriting)
        {
            stream.SendNext(isUsed);
            stream.SendNext(PlayerSyncID);
        }
        else
        {
            isUsed = (bool) stream.ReceiveNext();
            PlayerSyncID = (int) stream.ReceiveNext();
        }
    }

    [PunRPC]
    public void UseHorse(int viewID)
    {
        isUsed = true;
        PlayerSyncID = viewID;
    }

    [PunRPC]
    public void ExitHorse()
    {
        isUsed = false;
        PlayerSyncID = 0;
    }
}
