/*
 * Records the last collider staying in the hand trigger for Attack to read. trigger is cleared on
 * any exit, but coltag and colobj keep their last values.
 */
using UnityEngine;
using Photon.Pun;

public class AttackCollisionCheck : MonoBehaviourPunCallbacks
{
    public bool trigger;
    public string coltag;
    public GameObject colobj;
    void OnTriggerStay2D(Collider2D collision)
    {
        trigger = true;
        coltag = collision.tag;
        colobj = collision.gameObject;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        trigger = false;
    }
}
