/*
 * Moves the player by normalized axis input at a fixed speed each physics step and feeds the
 * movement to the animator.
 */
using Photon.Pun;
using UnityEngine;

public class MovementScript : MonoBehaviourPunCallbacks
{
    public float moveSpeed = 5f;
    public Rigidbody2D rb;
    public Animator animator;

    Vector2 movement;

    void Start()
    {
    }

    void Update()
    {
        // The animator gets the vector from the previous frame, since input is read after these
        // calls.
        animator.SetFloat("Horizontal", movement.x);
        animator.SetFloat("Vertical", movement.y);
        animator.SetFloat("Speed", movement.sqrMagnitude);
        
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");
        movement = movement.normalized;
    }

    void FixedUpdate()
    {
        rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
    }
}
