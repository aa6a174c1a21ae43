/*
 * Moves the player relative to the camera. Update turns raw axis input into a smoothed target
 * velocity. FixedUpdate writes its horizontal part to the Rigidbody, doubled by default while Left
 * Shift is held, and respawns the player at (0, 1, 0) after a fall below y = -10.
 */
using Unity.VisualScripting;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float moveSpeed = 6f;
    public float sprintSpeed = 2f;
    public float movementSmoothing = 0.1f;
    private float jumps = 2;

    public Rigidbody rb;
    public Transform cameraTransform;

    private bool jumpPressed = false;
    private bool sprinting;

    private Vector3 currentVelocity = Vector3.zero;

    void Start()
    {

    }

    void Update()
    {
        sprinting = Input.GetKey(KeyCode.LeftShift);
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        Vector3 direction = cameraTransform.right * horizontal + cameraTransform.forward * vertical;

        // Normalizing keeps diagonal input from moving faster than straight input; with no input
        // the vector stays zero.
        direction.Normalize();
        Vector3 targetVelocity = direction * moveSpeed;

        // Each Update closes 10% of the gap: from rest toward 6, speed goes 0.6, then 1.14.
        currentVelocity = Vector3.Lerp(currentVelocity, targetVelocity, movementSmoothing);
    }

    private void FixedUpdate()
    {
        if (sprinting)
        {
            rb.linearVelocity = new Vector3(currentVelocity.x * sprintSpeed, rb.linearVelocity.y, currentVelocity.z * sprintSpeed);
        } else
        {
            // Vertical velocity is kept, so gravity and jumps are left untouched.
            rb.linearVelocity = new Vector3(currentVelocity.x, rb.linearVelocity.y, currentVelocity.z);
        }

        if(rb.transform.position.y < -10)
        {
            rb.linearVelocity = Vector3.zero;
            rb.transform.position = new Vector3(0, 1, 0);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            jumps = 2;
        }
    }
}
