/*
 * Sets draw order from the negated, truncated y, so y 3.7 gives -3 and lower sprites draw on top.
 */
using UnityEngine;

public class Layer : MonoBehaviour
{
    private SpriteRenderer rend;
    

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    void Update()
    {

    }
    
    void FixedUpdate()
    {
        rend.sortingOrder = -(int)transform.position.y;
    }
}
