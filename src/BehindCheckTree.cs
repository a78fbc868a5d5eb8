/*
 * Fades a tree's sprite while the local player stands behind it. The trigger callbacks only raise
 * changedown or changeup. FixedUpdate then steps the alpha of the parent's second child on each
 * tick, and ends each run by resetting its flag and its start value.
 */
using UnityEngine;
using Photon.Pun.UtilityScripts;
using Photon.Pun;

public class BehindCheckTree : MonoBehaviourPunCallbacks
{
    public bool changeup;
    public bool changedown;

    public float fadeOutAlpha, fadeInAlpha;

    void OnTriggerEnter2D(Collider2D collision)
    {
         if (collision.CompareTag("PlayerCollider"))
        {
            // Only a collider whose parent PhotonView belongs to this client counts, so each
            // client fades trees for its own character only.
            if (collision.gameObject.transform.parent.GetComponent<PhotonView>().IsMine)
            {
                changedown = true;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        fadeOutAlpha = 1f;
        fadeInAlpha = 0.2f;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("PlayerCollider"))
        {
            
            if (collision.gameObject.transform.parent.GetComponent<PhotonView>().IsMine)
            {
                 changeup = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (fadeOutAlpha < 0.2f)
        {
            fadeOutAlpha = 1f;
            changedown = false;
        }
        if (fadeInAlpha > 1f)
        {
            fadeInAlpha = 0.2f;
            changeup = false;
        }
        if (changedown == true && fadeOutAlpha >= 0.2)
        {
            transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, fadeOutAlpha);
            // At 4 per second, a run from 1 down past 0.2 takes about 0.2 seconds; Time.deltaTime
            // returns the fixed step inside FixedUpdate.
            fadeOutAlpha -= 4* Time.deltaTime;

        }
        if (changeup == true && fadeOutAlpha <= 1)
        {
            transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, fadeInAlpha);
            fadeInAlpha += 4 * Time.deltaTime;
        }
    }

    
}
