/*
 * Passes clicks on this child collider to the parent TreeScript.
 */
using UnityEngine;

public class TreeHitCkeck : MonoBehaviour
{


    void OnMouseDown()
    {
        transform.parent.GetComponent<TreeScript>().OnMouseDownFake();
    }
}
