/*
 * When online, each frame turns off every listed component and GameObject on copies this client
 * does not own, so only the owner's instance runs them.
 */
using Photon.Pun;
using UnityEngine;

public class DisableCompont : MonoBehaviour
{
    public PhotonView pview;

    public MonoBehaviour[] components = new MonoBehaviour[10];
    
    public GameObject[] GO = new GameObject[10];
    void Start()
    {
        pview = GetComponent<PhotonView>();
    }

    void Update()
    {
        if (GameManager.online)
        {
            if (!pview.IsMine)
            {
                // Every array entry is dereferenced, so each slot must be assigned.
                for (int i = 0; i < components.Length; i++)
                {
                    components[i].enabled = false;
                }
                for (int i = 0; i < GO.Length; i++)
                {
                    GO[i].SetActive(false);
                }
            }
        }
    }
}
