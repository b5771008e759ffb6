/*
 * Shrinks the zone in a set number of equal steps, with a random wait between steps. At start the
 * zone moves to one randomly chosen end-position object, keeping its own height, and its x and z
 * scale are set to beginSize. Update counts down to the next step and writes that countdown to the
 * text. When the countdown runs out, DoShrinkLerp scales x and z down by one step over
 * shrinkDuration seconds and fills the shrink bar as it goes. The next wait is only scheduled once
 * that lerp has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlueZoneSize : MonoBehaviour
{
    public float beginSize,endSize;
    public int shrinkStages;
    public float minZoneInterval,maxZoneInterval;

    float timeStartedShrinking,timePassed,nextShrink;

    float shrinkAmount;
    int timesShrunk;

    bool canShrink = true;

    float timeStartedLerping;
    public float shrinkDuration;

    bool isLerping;

    public GameObject[] endPosObjects;
    Vector3 currentScale = Vector3.zero,newScale = Vector3.zero,endPosition = Vector3.zero;

    public Image shrinkBar;
    public Text timeTillShrink;



    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();
        SetPosition();
        SetScale();

    }

    void InitialReferences()
    {
        timeStartedShrinking = Time.time;
        nextShrink = Random.Range(minZoneInterval, maxZoneInterval);

        // Each stage removes the same amount; with begin 100, end 20 and 4 stages, each step takes
        // 20, so x and z end at 20.
        shrinkAmount = (beginSize-endSize)/shrinkStages;

        int i = Random.Range(0, endPosObjects.Length);
        endPosition = endPosObjects[i].transform.position;
        endPosition.y = transform.position.y;
    }

    void SetPosition()
    {
        transform.position = endPosition;
    }

    void SetScale()
    {
        transform.localScale = new Vector3(beginSize,transform.localScale.y,beginSize);
    }

    // Update is called once per frame
    void Update()
    {
        if (timesShrunk < shrinkStages)
        {
            Shrink();
        }

        DoShrinkLerp();

    }

    void Shrink()
    {
        // timePassed and nextShrink both count from the scene's start.
        timePassed = Time.time - timeStartedShrinking;

        if (canShrink)
        {
            // Whole seconds left, rounded up; 7.2 seconds shows as "00:08" and 15 shows as
            // "00:15".
            float nextShrinkInt = Mathf.Ceil(nextShrink-timePassed);
            string s = "00:";

            if (nextShrinkInt < 10)
            {
                s = "00:0";
            }

            timeTillShrink.text = s + nextShrinkInt.ToString();
        }

        if (timePassed > nextShrink && canShrink)
        {
            
            // Clearing canShrink freezes the countdown text and blocks further steps until
            // DoShrinkLerp ends this one.
            canShrink = false;
            timesShrunk++;
            currentScale = transform.localScale;

            newScale = transform.localScale;
            newScale.x -= shrinkAmount;
            newScale.z -= shrinkAmount;



            timeStartedLerping = Time.time;
            isLerping = true;





        }
    }

    void DoShrinkLerp()
    {
        if (isLerping)
        {
            float timePassed = Time.time - timeStartedLerping;
            float percent = timePassed / shrinkDuration;

            shrinkBar.fillAmount = percent;

            transform.localScale = Vector3.Lerp(currentScale, newScale, percent);

            if(percent>=1)
            {
                isLerping = false;
                canShrink = true;

                // nextShrink is measured from scene start, so the next step comes a random
                // interval after this lerp ends.
                nextShrink = Time.time - timeStartedShrinking + Random.Range(minZoneInterval, maxZoneInterval);
            }
        }
    }

    
}
