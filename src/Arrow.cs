/*
 * Flies a projectile along its negative up axis at four units per second. On the owning client, it
 * damages any Player it touches by 2 and then destroys itself over the network.
 */
using UnityEngine;
using Photon.Pun;

public class Arrow : MonoBehaviourPunCallbacks
{
    public int viewID;
    void Update()
    {
        transform.position -= transform.up * Time.deltaTime * 4;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // viewID lets the arrow pass through the view it holds, while objects without a PhotonView
        // still stop it.
        if (photonView.IsMine && (col.gameObject.GetPhotonView() == null || col.gameObject.GetPhotonView().ViewID != viewID))
        {
            if (col.gameObject.tag == "Player")
            {
                col.GetComponent<Health>().PV.RPC("TakeDamage", RpcTarget.All, 2, col.GetComponent<PhotonView>().ViewID);
            }
            PhotonNetwork.Destroy(photonView);
        }
    }
}
