/*
 * Grows a networked tree through stages and fells it when chopped. AddLifetime adds 1 or 2 growth
 * points each second while the tree is below stage 3 and undamaged. Update turns every 60 points
 * into a new stage with 20 more max life and shows that stage's object. Clicks forwarded from
 * TreeHitCkeck take away life by tool, and at zero life the tree drops logs, plus a sapling at
 * stage 3, and is destroyed over the network.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Pun.UtilityScripts;
using UnityEngine;

public class TreeScript : MonoBehaviourPunCallbacks, IPunObservable
{

    public int lifetime;
    public int stage;
    public GameObject[] stageObjects;

    public int life;
    public int maxlife;

    // Start is called before the first frame update

    void Start()
    {
        life = maxlife;
        StartCoroutine("AddLifetime");
        stage = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (lifetime > 60)
        {
            stage++;
            // Subtracting 60 keeps the overflow, so 61 points become the next stage with 1 point
            // left.
            lifetime -= 60;
            maxlife += 20;
            life = maxlife;
        }

        for (int i = 0; i < stageObjects.Length; i++)
        {
            // stageObjects is zero-based, so stage 1 shows element 0 and hides the rest.
            if (i == stage - 1) stageObjects[i].SetActive(true);
            else stageObjects[i].SetActive(false);
        }

        if (life <= 0)
        {
            // The drop is five logs per stage, so a stage 2 tree drops 10.
            InstatiateItem.Instantiate("woodlog", 5*stage, gameObject.transform.position, 1);
            if (stage == 3) InstatiateItem.Instantiate("sappling", 1, gameObject.transform.position, 1);
            PhotonNetwork.Destroy(gameObject.GetPhotonView());
        }
    }


    public void Farmed(string tool) {
        int Bonus = 1;
        // Tool names not listed here keep the Bonus of 1.
        switch (tool)
        {
            case "sword":
                Bonus = 2;
                break;
            case "axe":
                Bonus = 5;
                break;
            case "bow":
                Bonus = 1;
                break;
        }
        life -= Bonus;
    }

    IEnumerator AddLifetime() {
       

        yield return new WaitForSeconds(1);
        if (stage < 3 && life == maxlife) lifetime += Random.Range(1, 3);
        StartCoroutine("AddLifetime");
    }
    public void OnMouseDownFake()
    {
        print(1);
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Player").Length; i++)
        {
            if (GameObject.FindGameObjectsWithTag("Player")[i].GetPhotonView().IsMine)
            {
                print(2);
                // Only the local player's avatar counts, within 100 units, and the name of its
                // equipped item picks the tool.
                if (Vector3.Distance(GameObject.FindGameObjectsWithTag("Player")[i].transform.position, gameObject.transform.position) <= 100)
                {
                    print(3);
                    Farmed(GameObject.FindGameObjectsWithTag("Player")[i].GetComponent<PhotonPlayer>().equipItem.name);
                }
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            stream.SendNext(stage);
        }
        else
        {
            stage = (int)stream.ReceiveNext();
        }
    }
}
