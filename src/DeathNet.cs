/*
 * Removes anything tagged "Car" that touches this collider, except the object named "Car", which
 * ends the game through Death_Win instead.
 */
using UnityEngine;

public class DeathNet : MonoBehaviour
{
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.CompareTag("Car"))
        {
            if (col.transform.name != "Car")
            {
                Destroy(col.gameObject);
            }
            else
            {
                
                GameObject.Find("Car").GetComponent<Death_Win>().Died();
            }
        }
    }
}
