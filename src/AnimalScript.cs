/*
 * Makes an object wander the 2D scene. A coroutine waits a random 5 to 9 seconds and then picks a
 * nearby random point, which starts the next wait. Meanwhile Update walks the object toward that
 * point at one unit per second until it arrives.
 */
using UnityEngine;
using System.Collections;

public class AnimalScript : MonoBehaviour
{
    public int lifeTime;
    private bool isWalking;
    public Vector2 moveTo;
    void Start()
    {
        StartCoroutine("WaitForSearch");
    }
    
    void Update()
    {
        if (isWalking)
        {
            gameObject.transform.position = Vector2.MoveTowards(gameObject.transform.position, moveTo, 1f * Time.deltaTime);
        }
        if (gameObject.transform.position == new Vector3(moveTo.x, moveTo.y, 0)) isWalking = false;
    }

    public void SearchForPoint()
    {
        // Integer Random.Range(-3, 3) excludes its upper bound, so each axis moves by -3 to 2
        // whole units from the current position, even if the previous walk has not finished.
        moveTo = new Vector2(transform.position.x + Random.Range(-3, 3), transform.position.y + Random.Range(-3, 3));
        // Each search schedules the next wait, so the wait-then-search cycle started in Start
        // repeats for the object's life.
        isWalking = true; StartCoroutine("WaitForSearch");
    }
    IEnumerator WaitForSearch()
    {
        yield return new WaitForSeconds(Random.Range(5, 10));
        SearchForPoint();
    }
}
