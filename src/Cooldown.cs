/*
 * Fills a UI image from empty to full over the car's boostDelay. The fill restarts each time
 * StartCoolingDown is called, which CarMovement.Boost does on each boost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cooldown : MonoBehaviour
{
    Image bar;
    float timeLeft,coolTime;
    bool isCooling;
    
    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();
    }

    void InitialReferences()
    {
        bar = GetComponent<Image>();
        coolTime = GameObject.Find("Car").GetComponent<CarMovement>().boostDelay;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCooling)
        {
            Cooling();
        }
    }

    public void StartCoolingDown()
    {
        bar.fillAmount = 0;
        isCooling = true;
        timeLeft = coolTime;
    }

    void Cooling()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // With coolTime 4 and 1 second left, the fill is 1 - 1/4 = 0.75.
            bar.fillAmount = 1-(timeLeft / coolTime);
        }
        else
        {
            isCooling = false;
        }
    }
}
