/*
 * Spawns sheep over the network on a timer. Wait pauses, then Calculate draws random integer spots
 * until one lies more than 5 units from every Player-tagged object. Spawn instantiates a sheep
 * there and starts the next Wait.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnAnimals : MonoBehaviourPunCallbacks
{
    public int maxSpawningTime;
    float y;
    float x;
    bool first;
    // Start is called before the first frame update
    void Start()
    {
        first = true;
        StartCoroutine("Wait");
    }

    public void Spawn(Vector3 pos, string obj)
    {
        PhotonNetwork.Instantiate("sheep", new Vector3(x,y,0), Quaternion.identity, 0, null);
        x = 0;
        y = 0;
        first = true;
        StartCoroutine("Wait");
    }

    IEnumerator Wait()
    {
        // Integer Random.Range never reaches its upper bound, so this subtracts 0 and the pause is
        // maxSpawningTime seconds.
        yield return new WaitForSeconds(maxSpawningTime - Random.Range(0, 1));
        Calculate();
    }

    public void Calculate()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length == 0)
        {
            StartCoroutine("Wait");
            return;
        }
        bool farFromPlayers = false;
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Player").Length; i++)
        {
            // While first is set this test fails, which forces at least one random draw; every
            // player must be over 5 units away, or the loop breaks with false.
            if (Vector3.Distance(new Vector3(x, y, 0), GameObject.FindGameObjectsWithTag("Player")[i].transform.position) > 5 && !first)
            {
                farFromPlayers = true;
            }
            else
            {
                farFromPlayers = false;
                break;
            }
        }
        if (!farFromPlayers)
        {
            first = false;
            y = Random.Range(-5, 5);
            x = Random.Range(-12, 12);
            Calculate();
        }
        else Spawn(new Vector3(y, x, 0), "sheep");
    }
}
