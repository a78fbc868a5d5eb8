/*
 * Turns this object toward the mouse, on the owning client only.
 */
using UnityEngine;
using Photon.Pun.UtilityScripts;
using Photon.Pun;

public class SyncRotation : MonoBehaviour
{
    private PhotonView PV;
    // Start is called before the first frame update
    void Start()
    {
       PV = GetComponentInParent<PhotonView>();
    }

    void FixedUpdate()
    {
        if (PV.IsMine)
        {
            Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
            float rotateZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            // The 90 degree offset points the local up axis at the cursor: a cursor straight right
            // gives an angle of 0 and a rotation of -90.
            transform.rotation = Quaternion.AngleAxis(rotateZ - 90, Vector3.forward);
        }

    }
}
