using UnityEngine;

public class RocketControl : MonoBehaviour

{
    public GameObject Rocket;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Maps this object's z from 0 to 2142.51 onto a rocket height from -5.29 to 3.21, so the
        // rocket rises in step with progress along the track.
        Rocket.transform.position = new Vector3(Rocket.transform.position.x, (float)(-5.29 + 8.5 * (gameObject.transform.position.z / 2142.510)), Rocket.transform.position.z);

    }
}
