using UnityEngine;

public class Minimap : MonoBehaviour
{
    GameObject playerCar;
    

    // Start is called before the first frame update
    void Start()
    {
        InitialReferences();
    }

    void InitialReferences()
    {
        playerCar = GameObject.Find("Car");
    }

    // Update is called once per frame
    void Update()
    {
        Position();
    }

    void Position()
    {
        Vector3 mapPos = transform.position;
        mapPos.x = playerCar.transform.position.x;
        // Follows the player on x and z but keeps its own height, so the map view stays overhead.
        mapPos.z = playerCar.transform.position.z;

        transform.position = mapPos;
    }
}
