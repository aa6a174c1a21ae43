using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// Double jump: two jumps are allowed, and touching Ground restores them.
/// </summary>
public class PlayerJump: MonoBehaviour
{
    private float jumps = 2;
    private bool jumpPressed = false;

    public Rigidbody rb;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Input is read in Update so no key press is missed; the jump is applied in FixedUpdate.
        if (!jumpPressed && Input.GetKeyDown(KeyCode.Space))
        {
            if (jumps > 0)
            {
                jumpPressed = true;
            }
        }
    }

    private void FixedUpdate()
    {
        if (jumpPressed)
        {
            jumpPressed = false;
            jumps--;
            // Zeroing vertical speed first makes the second jump as high as the first, even while
            // falling.
            rb.linearVelocity = new Vector3(rb.linearVelocity.x, 0f, rb.linearVelocity.z);
            rb.AddForce(Vector3.up * 6f, ForceMode.Impulse);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            // Only a new contact restores jumps, not continued contact.
            jumps = 2;
        }
    }
}
