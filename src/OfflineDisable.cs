using Photon.Pun;
using UnityEngine;

public class OfflineDisable : MonoBehaviour
{
 /// <summary>
 /// Polls the Photon connection state every frame.
 /// </summary>
 private void Update()
 {
     if (PhotonNetwork.IsConnected)
     {
        
     }
 }
}
