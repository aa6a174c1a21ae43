/*
 * Turns mouse motion into a first-person view. Update builds yaw and clamped pitch from the mouse
 * axes, and FixedUpdate applies them to the camera and moves the camera onto this object's
 * position.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    public Transform cameraTransform;
    public float mouseSensitivity = 10f;
    public float verticalClampD = 65f;
    public float verticalClampU = 80f;

    private float verticalRotation = 0;
    private float horizontalRotation = 0;

    void Start()
    {
        // Locks the cursor so mouse movement reports only axis deltas.
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        // Vertical mouse movement is damped to 70% of the horizontal rate.
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * .7f;

        verticalRotation -= mouseY;
        // Pitch stays between -65 and 80 degrees by default. A positive x rotation tilts the view
        // down, so moving the mouse up lowers the value and looks up.
        verticalRotation = Mathf.Clamp(verticalRotation, -verticalClampD, verticalClampU);
        horizontalRotation += mouseX;
    }

    private void FixedUpdate()
    {
        cameraTransform.localRotation = Quaternion.Euler(verticalRotation, horizontalRotation, 0f);
        cameraTransform.position = transform.position;
    }
}
