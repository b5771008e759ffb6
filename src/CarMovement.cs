/*
 * Drives the player's car with physics forces on each physics step. Throttle and steering apply
 * only while a 1.3-unit ray along the car's own down axis hits the drivable layer. The boost works
 * whether or not that ray hits, at most once per boostDelay, and it restarts the boost bar's
 * cooldown.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarMovement : MonoBehaviour
{
    public float forwardSpeed;
    public float turnSpeed;
    public float minTurnSpeed;

    public float boostSpeed;
    public float boostDelay;
    float nextBoost;

    int forwardVelocity;

    public LayerMask drivableLayer;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();
    }

    void InitialReferences()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
     void FixedUpdate()
    {
        if(Physics.Raycast(transform.position, -transform.up,1.3f,drivableLayer))
        {
            DrivingControls();
        }


        Boost();
    }




    void DrivingControls()
    {
        float verticalInput = Input.GetAxis("Vertical");

        rb.AddForce(transform.forward * verticalInput * forwardSpeed,ForceMode.Force);

        // forwardVelocity keeps the sign of the last non-zero throttle, so steering flips when
        // reversing and keeps that sign with no input. It is zero until throttle is first pressed,
        // so the car cannot steer before then.
        if(verticalInput<0)
        {
            forwardVelocity = -1;
          
        }
        else if (verticalInput > 0)
        {
            forwardVelocity = 1;
         
        }

        // Turning torque is applied only above minTurnSpeed, so a stationary car doesn't spin in
        // place.
        if (rb.velocity.magnitude > minTurnSpeed)
        {
            rb.AddTorque(transform.up * Input.GetAxis("Horizontal") * turnSpeed * forwardVelocity, ForceMode.Acceleration);
        }
    }

    void Boost()
    {
        if ((Time.time > nextBoost) && Input.GetButton("Jump"))
        {

            GameObject.Find("BoostBar_Fill").GetComponent<Cooldown>().StartCoolingDown();

            nextBoost = Time.time + boostDelay;
            rb.AddForce(transform.forward * boostSpeed, ForceMode.Impulse);
            
            
        }
    }

    
}
