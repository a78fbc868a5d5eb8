/*
 * Holds a list of objects and a flag, and polls Photon's connected-and-ready state each frame
 * without acting on it.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class InstantiateObjects : MonoBehaviour
{
    public List<GameObject> InstantiateObject;

    private bool Instatiated;
    void Start()
    {
        
    }

    void Update()
    {
        if (PhotonNetwork.IsConnectedAndReady)
        {
        }
    }
}
