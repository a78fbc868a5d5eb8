/*
 * Forwards enter and exit events of Player-tagged colliders to the linked ChestScript, which
 * decides whether they belong to the local player.
 */
using UnityEngine;

public class ChestCollider : MonoBehaviour
{
    public bool triggered;
    public GameObject colObj;

    public ChestScript chestScript;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) chestScript.OnTrigger(collision);
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) chestScript.OnExit(collision);
    }
}
