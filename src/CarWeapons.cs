/*
 * Counts rockets collected through PickupRocket. It fires one rocket per Left Shift press while
 * any remain and rewrites the count text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarWeapons : MonoBehaviour
{

    int rocketAmount;
    public Text rocketAmountText;
    public GameObject rocketPrefab;
    public float rocketSpeed;

    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();

    }

    void InitialReferences()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        FireRocket();
        RocketAmount();
    }

    public void PickupRocket()
    { 
        rocketAmount++;
    }
  

    void FireRocket()
    {
        if(rocketAmount > 0 && Input.GetKeyDown(KeyCode.LeftShift))
        {
            rocketAmount--;
            // The rocket spawns 2 units above and 2.3 units ahead of the car, with the car's
            // rotation.
            Vector3 spawnPosition = transform.position;
            spawnPosition.y += 2f;
            spawnPosition+= transform.forward * 2.3f;
            Instantiate(rocketPrefab,spawnPosition,Quaternion.Euler(transform.eulerAngles));
            

        }
    }

    void RocketAmount()
    {
        rocketAmountText.text = rocketAmount.ToString();
    }
   
}
