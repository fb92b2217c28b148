/*
 * Turns this object to face the same way as the main camera, every frame after a delayed camera
 * lookup.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    private Camera m_Camera;

    private bool isOK;
    void Start()
    {
        isOK = false;
        Invoke("FindCamera", 1.05f);
    }

    void FindCamera()
    {
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        isOK = true;
    }
    void Update()
    {
        if (isOK)
        {

            // Copies the camera's forward and up, so the object's rotation matches it.
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
        }
    }
}
