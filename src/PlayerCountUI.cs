/*
 * Shows how many "Car"-tagged objects remain, searching the scene every frame, and calls Won on
 * the player's car when exactly one is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCountUI : MonoBehaviour
{
    GameObject[] objects;
    Text countText;
    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();
    }

    void InitialReferences()
    {
        objects = GameObject.FindGameObjectsWithTag("Car");
        countText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        CountPlayers();
        
    }

    void CountPlayers()
    {
        objects = GameObject.FindGameObjectsWithTag("Car");

        if (objects.Length > 0)
        {
            countText.text = objects.Length.ToString();

            // Won goes to the object named "Car" whichever car remains, and is called again each
            // frame while the count stays at one.
            if (objects.Length == 1)
            {
                GameObject.Find("Car").GetComponent<Death_Win>().Won();
            }
        }

        
    }
}
