/*
 * Drives an opponent car toward a target car, which starts as the player's car. Update re-rolls
 * speed, boost time and target at random intervals. FixedUpdate turns the car level toward the
 * current target and pushes it at the current speed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class EnemyMovement : MonoBehaviour
{
    Rigidbody rb;

    public float minChangeTime, maxChangeTime;
    public float minSpeed, maxSpeed;
    float speed, nextSpeedChange;


    public float minBoostDelay, maxBoostDelay;
    float nextBoost;
    public float boostSpeed;

    GameObject target;
    public float minTargetTime, maxTargetTime;
    float nextTargetChange;

    public LayerMask carLayer;

    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();

        nextBoost = Time.time + Random.Range(minBoostDelay, maxBoostDelay);
        target = GameObject.Find("Car");
    }

    void InitialReferences()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
        ChangeSpeed();
        ChooseTarget();
        Boost();

    }

    // FixedUpdate is called once per physics step, so the driving force doesn't grow with the frame rate
    void FixedUpdate()
    {
        MoveTowards();
    }

    void ChangeSpeed()
    {
        if(Time.time > nextSpeedChange)
        {
            nextSpeedChange = Time.time + Random.Range(minChangeTime, maxChangeTime);
            speed = Random.Range(minSpeed, maxSpeed);
        }
    }

    void ChooseTarget()
    {
        if(Time.time > nextTargetChange)
        {
            

            nextTargetChange = Time.time + Random.Range(minTargetTime, maxTargetTime);

            
            
            // About 40% of picks go to the player's car if it is in the zone; the rest draw a
            // random car within 1000 units. A failed pick keeps the old target and sets the timer
            // to now, so another try happens on a later frame.
            float percent = Random.Range(0f, 1f);
            if (percent < .4f)
            {
                if (GameObject.Find("Car").GetComponent<OutsideZone>().inZone)
                {
                    target = GameObject.Find("Car");
                }
                else
                {
                    nextTargetChange = Time.time;
                }
            }
            else
            {
                
                Collider[] hitColliders = Physics.OverlapSphere(transform.position, 1000, carLayer);
                // The drawn collider may be this car or the player's. Both are rejected rather
                // than redrawn, so the player is only chosen through the first branch.
                int i = Random.Range(0, hitColliders.Length);

                if(hitColliders[i].transform != transform && hitColliders[i].transform != GameObject.Find("Car").transform && hitColliders[i].GetComponent<OutsideZone>().inZone)
                {

                    target = hitColliders[i].gameObject;
                }
                else
                {
                    nextTargetChange = Time.time;
                }
            }

        }
    }

    void MoveTowards()
    {
        if(target != null)
        {
            Vector3 lookAtPos = target.transform.position;
            // Using this car's own height for the look point keeps it from tilting toward targets
            // higher or lower than itself.
            lookAtPos.y = transform.position.y;
            transform.LookAt(lookAtPos);
            rb.AddForce(transform.forward * speed, ForceMode.Force);
        }
    }

    void Boost()
    {
        if(Time.time > nextBoost)
        {
            nextBoost = Time.time + Random.Range(minBoostDelay, maxBoostDelay);
            rb.AddForce(transform.forward * boostSpeed, ForceMode.Impulse);
        }
    }
}
