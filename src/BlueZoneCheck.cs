/*
 * Acts as a trigger volume for the zone: each collider tagged "Car" that enters or leaves it has
 * its OutsideZone component told whether it is now inside.
 */
using UnityEngine;

public class BlueZoneCheck : MonoBehaviour
{
     void Start()
    {
        
    }

    // Update is called once per frame
     void Update()
    {
        
    }

     void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Car"))
        {
            col.GetComponent<OutsideZone>().InZone();
        }
    }

     void OnTriggerExit(Collider col)
    {
        if(col.CompareTag("Car"))
        {
            col.GetComponent<OutsideZone>().LeftZone();
        }
    }
}
