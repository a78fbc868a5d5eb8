/*
 * Handles melee hits for the local networked player. Each frame it turns a pivot toward the mouse
 * and moves the hand collider to its spawn point. On left click it reads the latest contact
 * recorded by AttackCollisionCheck and broadcasts a TakeDamage RPC. dmg is static, so every Attack
 * instance shares it.
 */
using UnityEngine;
using Photon.Pun;

public class Attack : MonoBehaviourPunCallbacks
{
    public GameObject HandsCollider;
    public GameObject HandsColliderTurningPoint;
    public GameObject ColliderSpawnpoint;
    public static int dmg;
    public Inventory inv;
    void Start()
    {
        inv = GetComponent<Inventory>();
    }
    void Update()
    {
        // A zero damage value is raised to 1 every frame, so any zero set elsewhere becomes 1
        // before the next click is checked.
        if (dmg == 0)
        {
            dmg = 1;
        }

        if (GameManager.online)
        {
            if (photonView.IsMine)
            {
                Vector3 Diff = Input.mousePosition - Camera.main.WorldToScreenPoint(HandsColliderTurningPoint.transform.position);

                float rot_z = Mathf.Atan2(Diff.y, Diff.x) * Mathf.Rad2Deg;
                // Adding 90 degrees turns the pivot's local down axis toward the cursor. For
                // example, a cursor straight to the right gives rot_z 0 and a rotation of 90.
                HandsColliderTurningPoint.transform.rotation = Quaternion.Euler(0f, 0f, rot_z + 90);
                HandsCollider.transform.position = ColliderSpawnpoint.transform.position;
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    bool hitObject = false;
                    AttackCollisionCheck handsCheck = HandsCollider.GetComponent<AttackCollisionCheck>();
                    if (handsCheck.trigger)
                    {
                        if (handsCheck.coltag == "Player")
                        {
                            // This skips the attacker's own body when it is the object inside the
                            // hand trigger.
                            if (handsCheck.colobj != gameObject)
                            {
                                if (handsCheck.colobj.GetComponent<PhotonPlayer>() != null)
                                {
                                    // The target's own ViewID is sent so that only the matching
                                    // Health applies the damage on each client.
                                    handsCheck.colobj.GetComponent<Health>().PV.RPC("TakeDamage", RpcTarget.All, dmg, handsCheck.colobj.GetComponent<PhotonView>().ViewID);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
