/*
 * Moves the object forward each frame at a speed built up by striking the two keyboard halves in
 * turn, as reported by the LRDetector object. Update acts only while CharacterScript allows
 * running. GeneratePlayerSpeed first adjusts m_speed from the latest keystroke, then MoveForward
 * scales that speed by how quickly keys are being struck. While the character jumps, speed is held
 * at no less than 30% of m_maxSpeed, and a static state from PlayerCollisions sets it to zero.
 */
using UnityEngine;

public class VerticalMovement : MonoBehaviour
{
    public GameObject LRDetector;
    public float m_deceleration;
    public float m_acceleration;
    public float m_maxSpeed;
    public float m_speed;
    private float keyStrokeFrequency;

    void Start()
    {
        keyStrokeFrequency = 0f;
    }

    void Update()
    {
        if (CharacterScript.instance.GetCanRun())
        {
            if (!CharacterJump.instance.getJump())
            {
                GeneratePlayerSpeed();
            }
            else
            {
                // Jumping skips both acceleration and deceleration, so speed cannot fall below
                // this floor while in the air.
                if (m_speed < m_maxSpeed*0.3f){
                    m_speed = m_maxSpeed*0.3f;
                }
            }

            if (!GetComponent<PlayerCollisions>().GetStatic())
            {
                MoveForward();
            }
            else
            {
                m_speed = 0;
            }
        }
        
    }

    void MoveForward()
    {
        float delta = LRDetector.GetComponent<LRDetector>().getDelta();
        // The factor is 1 when delta is 0 and drops toward 0 as delta nears m_smashThreshold. The
        // next line raises it to at least the current speed ratio. Example: with max 10, speed 5
        // and delta/threshold 0.8, the factor is 0.2, raised to 0.5, giving 2.5 units per second.
        keyStrokeFrequency = 1 - (delta / LRDetector.GetComponent<LRDetector>().m_smashThreshold);
        keyStrokeFrequency = (keyStrokeFrequency < m_speed / m_maxSpeed) ?  m_speed / m_maxSpeed : keyStrokeFrequency;

        Debug.Log(m_speed/m_maxSpeed);
        transform.Translate(Vector3.forward * m_speed * keyStrokeFrequency * Time.deltaTime);
    }

    void GeneratePlayerSpeed()
    {
        int prevHalf = LRDetector.GetComponent<LRDetector>().getPrevKeyboardHalf(), currHalf = LRDetector.GetComponent<LRDetector>().getKeyboardHalf();

        // Only a press on the opposite half from the previous one accelerates; any other
        // combination of halves decelerates.
        if ((currHalf == 1 && prevHalf == -1) || (currHalf == -1 && prevHalf == 1))
        {
            Debug.Log("VALID KEYSTROKE");
            if (m_speed + m_acceleration < m_maxSpeed)
            {
                m_speed += m_acceleration;
            }
            else if (m_speed + m_acceleration == m_maxSpeed)
            {
                // Nothing
            }
            else
            {
                // This sets speed to exactly m_maxSpeed when adding m_acceleration would pass it.
                m_speed += m_maxSpeed - m_speed;
            }
        }
        else
        {
            if (m_speed - m_deceleration < 0)
            {
                // This sets speed to exactly 0 instead of letting it go negative: speed 1 and
                // deceleration 3 give 1 - (3 - 2) = 0.
                m_speed -= m_deceleration -(m_deceleration - m_speed);
            }
            else if (m_speed == 0)
            {
                // Nothing
            }
            else
            {
                m_speed -= m_deceleration;
            }
        }
    }

}
