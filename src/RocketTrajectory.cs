/*
 * Flies a rocket in an arc and blows it up on its first collision. Each physics step adds a small
 * forward acceleration, plus an upward force until climaxTime has passed and a downward force
 * after. On impact, each car-layer collider within blastRadius of the first contact is destroyed,
 * except the player's car, which dies instead.
 */
using UnityEngine;

public class RocketTrajectory : MonoBehaviour
{
    Rigidbody rb;

    float startTime,timePassed;
    public float climaxTime;
    public float blastRadius;
    public LayerMask carlayer;
    public AudioClip explosionSound;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        startTime = Time.time;

        // The clip is read from the attached AudioSource, replacing any set in the Inspector.
        explosionSound = GetComponent<AudioSource>().clip;
    }

    // FixedUpdate is called once per physics step, so the forces don't grow with the frame rate
    void FixedUpdate()
    {
        Movement();
    }

    void Movement()
    {
        rb.AddForce(transform.forward, ForceMode.Acceleration);
        timePassed = Time.time - startTime;

        if (timePassed < climaxTime)
        {
            rb.AddForce(transform.up * 40, ForceMode.Force);
        }
        else
        {
            rb.AddForce(-transform.up * 20, ForceMode.Force);
        }
    }

    

    void OnCollisionEnter(Collision col)
    {
        Collider[] hitColliders = Physics.OverlapSphere(col.contacts[0].point, blastRadius,carlayer);

        if (hitColliders.Length > 0)
        {
            foreach(Collider hit in hitColliders)
            {
                if(hit.transform != GameObject.Find("Car").transform)
                {
                    Destroy(hit.gameObject);
                    
                }
                else
                {
                    GameObject.Find("Car").GetComponent<Death_Win>().Died();
                }
            }
        }

        // PlayClipAtPoint plays on its own temporary object, so the sound continues after the
        // rocket is destroyed.
        AudioSource.PlayClipAtPoint(explosionSound, col.contacts[0].point);
        Destroy(gameObject);
    }
}
