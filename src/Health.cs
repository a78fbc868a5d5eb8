/*
 * Holds a networked player's health and energy, which the owner streams to others. TakeDamage and
 * UseEnergy RPCs go to all clients and apply only when viewID matches this view. Update mirrors
 * health to LokaleUI and, at zero or below, resets health to 50 and broadcasts Respawn to the
 * Respawn-tagged point.
 */
using UnityEngine;
using Photon.Pun;

public class Health : MonoBehaviourPunCallbacks, IPunObservable
{
    public int health;

    public int energy;

    public PhotonView PV;

    public Transform respawnPoint;

    [PunRPC]
    public void TakeDamage(int dm, int viewID)
    {
        if (PV.ViewID == viewID)
        {
            health -= dm;
        }
    }
    [PunRPC]
    public void UseEnergy(int dm, int viewID)
    {
        if (PV.ViewID == viewID)
        {
            energy -= dm;
        }
    }
    [PunRPC]
    public void Respawn()
    {
        gameObject.transform.position = respawnPoint.position;
    }


    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            stream.SendNext(health);
            stream.SendNext(energy);
        }
        else
        {
            health = (int)stream.ReceiveNext();
            energy = (int)stream.ReceiveNext();
        }
    }
    void Start()
    {
        respawnPoint = GameObject.FindGameObjectWithTag("Respawn").gameObject.transform;
    }

    void Update()
    {
        LokaleUI.health = health;

        // No ownership check guards this block, so any instance that sees health at or below zero
        // resets it and sends Respawn.
        if (health <= 0)
        {
            health = 50;
            PV.RPC("Respawn", RpcTarget.All);
        }
    }
}
