/*
 * Tracks whether this car is inside the zone, as reported by BlueZoneCheck, and how long it has
 * been outside. Past maxSurviveTime outside, an opponent is destroyed and the car named "Car" dies
 * instead. For that player car only, a countdown and blue overlay are shown while outside and
 * hidden again on return. canCount stops all checks after the first timeout, so the death happens
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutsideZone : MonoBehaviour
{
    float timeLeftZone, timeSinceLeftZone;

    [HideInInspector]
    public bool inZone = true;
    public float maxSurviveTime = 10f;

    GameObject getInTheZone, blueOverlay;

    bool canCount = true;
    // Start is called before the first frame update
    void Start()
    {
       InitialReferences();
        
    }

    void InitialReferences()
    {
        getInTheZone = GameObject.Find("GetInTheZone");
        blueOverlay = GameObject.Find("BlueOverlay");
    }

    // Update is called once per frame
    void Update()
    {
        if (canCount)
        {
            CountDown();
        }
        
    }

    public void InZone()
    {
        inZone = true;
    }

    public void LeftZone()
    {
        inZone = false;

        // Leaving again after re-entering restarts the full survival time.
        timeLeftZone = Time.time;
    }

    void CountDown()
    {
        

        if (!inZone)
        {
            timeSinceLeftZone = Time.time - timeLeftZone;

            if(timeSinceLeftZone > maxSurviveTime)
            {
                canCount = false;
                if(transform == GameObject.Find("Car").transform)
                {
                    GetComponent<Death_Win>().Died();
                    getInTheZone.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            else
            {

                if (transform == GameObject.Find("Car").transform)
                {
                    blueOverlay.SetActive(true);
                    getInTheZone.SetActive(true);
                    Text t = getInTheZone.transform.Find("TimeLeft").GetComponent<Text>();
                    // With 10 seconds allowed and 3.4 gone, the text shows 7.
                    t.text = Mathf.Ceil(maxSurviveTime - timeSinceLeftZone).ToString();
                }
            }
        }
        else
        {
            if(transform == GameObject.Find("Car").transform)
            {
                blueOverlay.SetActive(false);
                getInTheZone.SetActive(false);
            }
            
        }
    }
}
