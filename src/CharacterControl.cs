using UnityEngine;

public class CharacterControl : MonoBehaviour
{
    //To be defined in Inspector
    public float m_speed;

    private Rigidbody m_rb;

    // Start is called before the first frame update
    void Start()
    {
        // Cached here; setSpeed does not touch the rigidbody.
        m_rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Sets the given speed as the speed for the character
    private void setSpeed(float speed)
    {
        m_speed = speed;
    }
}
