using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public GameObject car;
    public float camBackOffset,camUpOffset,camLookAtOffset;
    public float bias = .96f;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = car.transform.position; 
    }

    // Update is called once per frame
     void FixedUpdate()
    {
        Follow();
    }

    void Follow()
    {
        Vector3 wantedPos = car.transform.position - transform.forward * camBackOffset + Vector3.up * camUpOffset;
        // Moves a fraction (1 - bias) of the way to the target each physics step: with bias 0.96,
        // 4% per step.
        transform.position = transform.position * bias + wantedPos * (1f - bias);
        // Looks ahead of the car rather than at its centre.
        transform.LookAt(car.transform.position + car.transform.forward * camLookAtOffset);

    }
}
