/*
 * Lets the player pick up one assigned object with a key and drop it in front of the camera.
 * Picking up needs a raycast from the mouse position to hit that object. It then hides the
 * object's skinned meshes, turns off gravity and parks the object 10 units below this one every
 * frame. Dropping searches up to five points ahead for free space and restores the object there.
 */
using Unity.VisualScripting;
using UnityEngine;

public class PickUpMiku: MonoBehaviour
{
    public string keyBind;
    public Camera camera;
    public GameObject pickUp;
    public GameObject pickUpIndicator;

    private KeyCode _keyBind;
    private Rigidbody pickUpRigidBody;
    private bool pickedUp = false;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        pickUpIndicator.SetActive(false);
        // Any keyBind that is not a KeyCode name, an empty one included, falls back to E.
        if (!System.Enum.TryParse(keyBind, out _keyBind)){
            _keyBind = KeyCode.E;
        }
        if(pickUp != null)
        {
            pickUpRigidBody = pickUp.GetComponent<Rigidbody>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The drop branch is checked first, and the branches exclude each other, so the press that
        // picks the object up cannot also drop it in the same frame.
        if (Input.GetKeyDown(_keyBind) && pickedUp)
        {
            float forwardX = camera.transform.forward.x;
            float forwardZ = camera.transform.forward.z;

            Vector3 direction = new Vector3(forwardX, 0, forwardZ).normalized;


            for (int i = 0; i < 5; i++)
            {
                // Each try steps one more camera-forward length out from a base 2 units ahead of
                // and 0.5 below the camera. Looking along +Z, the tries land at z + 2, z + 3 and
                // so on.
                Vector3 newPos = camera.transform.position + new Vector3(i * forwardX, -.5f, i * forwardZ) + direction * 2;

                // A 0.1-unit sphere touching any collider counts as blocked. If all five tries are
                // blocked, the object stays carried.
                if (!Physics.CheckSphere(newPos, 0.1f))
                {
                    if (pickUp != null)
                    {
                        if (pickUpRigidBody != null)
                        {
                            pickUpRigidBody.useGravity = true;
                        }
                        pickedUp = false;
                        ChangeMeshRenderer(true);
                        pickUp.transform.position = newPos;
                        pickUpIndicator.SetActive(false);
                    }
                    break;
                } else if(i == 4)
                {
                    Debug.Log("Reached Max Tries");
                }
            }

        } else if (Input.GetKeyDown(_keyBind) && !pickedUp)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out RaycastHit hit))
            {
                if (hit.transform.gameObject == pickUp)
                {
                    if (pickUpRigidBody != null)
                    {
                        pickUpRigidBody.useGravity = false;
                    }
                    pickedUp = true;
                    ChangeMeshRenderer(false);
                    pickUp.transform.position = new Vector3(transform.position.x, transform.position.y - 10, transform.position.z);
                    pickUpIndicator.SetActive(true);
                }
            }
        }else if (pickedUp)
        {
            // Re-parking every frame keeps the hidden object following this one while it is
            // carried.
            pickUp.transform.position = new Vector3(transform.position.x, transform.position.y - 10, transform.position.z);
        }
    }

    private void ChangeMeshRenderer(bool value)
    {
        SkinnedMeshRenderer[] meshes = pickUp.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach (SkinnedMeshRenderer mesh in meshes)
        {
            mesh.enabled = value;
        }
    }
}
