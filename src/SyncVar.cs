using UnityEngine;
using Photon.Pun.UtilityScripts;
using Photon.Pun;

/// <summary>
/// This component has no behaviour of its own.
/// </summary>
public class SyncVar : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
