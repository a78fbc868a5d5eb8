using UnityEngine;
using Photon.Pun.UtilityScripts;
using Photon.Pun;

public class BehindCheckTree : MonoBehaviourPunCallbacks
{
    public bool changeup;
    public bool changedown;

    public float f1, f2;

    void OnTriggerEnter2D(Collider2D collision)
    {
         if (collision.CompareTag("PlayerCollider"))
        {
            if (collision.gameObject.transform.parent.GetComponent<PhotonView>().IsMine)
            {
                changedown = true;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        f1 = 1f;
        f2 = 0.2f;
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
        if (f1 < 0.2f)
        {
            f1 = 1f;
            changedown = false;
        }
        if (f2 > 1f)
        {
            f2 = 0.2f;
            changeup = false;
        }
        if (changedown == true && f1 >= 0.2)
        {
            transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, f1);
            f1 -= 4* Time.deltaTime;

        }
        if (changeup == true && f1 <= 1)
        {
            transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, f2);
            f2 += 4 * Time.deltaTime;
        }
    }

    
}
