/*
 * Sorts key presses by keyboard half for smash input and triggers jumps. OnGUI passes each
 * key-down event to SetKeyboardHalf, which measures the time since the previous press and, if it
 * is within m_smashThreshold, records the key's half (1 right, -1 left, 0 otherwise) after moving
 * the old value to the previous slot; slower presses reset both to 0. A key-up copies the current
 * half into the previous one. The getters expose the gap and both halves.
 */
using UnityEngine;

public class LRDetector : MonoBehaviour
{

    Time m_timePrevKeyPressed, m_timeLastKeyPressed;
    float timer, m_delta;
    int m_prevKeyBoardHalf, m_keyBoardHalf;
    private KeyCode[] m_LeftHalf  ={KeyCode.Backslash,KeyCode.Alpha1,KeyCode.Alpha2,KeyCode.Alpha3,KeyCode.Alpha4, 
                                    KeyCode.Alpha5, KeyCode.Alpha6,KeyCode.Q,KeyCode.W,
                                    KeyCode.E,KeyCode.R, KeyCode.T, KeyCode.Z,KeyCode.A,
                                    KeyCode.S,KeyCode.D, KeyCode.F, KeyCode.G,KeyCode.H,
                                    KeyCode.Y, KeyCode.X,KeyCode.C,KeyCode.V, KeyCode.B,
                                    KeyCode.Tab, KeyCode.CapsLock, KeyCode.LeftControl, KeyCode.LeftApple, KeyCode.LeftShift, KeyCode.LeftAlt, KeyCode.LeftCommand,
                                    KeyCode.Escape, KeyCode.F1, KeyCode.F2, KeyCode.F3,
                                    KeyCode.F4,KeyCode.F5,KeyCode.F6}; // Can use any set of keys you want here
    private KeyCode[] m_RightHalf ={KeyCode.Alpha7,KeyCode.Alpha8,KeyCode.Alpha9,KeyCode.Alpha0,KeyCode.LeftBracket,KeyCode.RightBracket, KeyCode.Backspace,
                                    KeyCode.U, KeyCode.I, KeyCode.O, KeyCode.P, KeyCode.J,
                                    KeyCode.K,KeyCode.L,KeyCode.N, KeyCode.M, KeyCode.Semicolon,KeyCode.Equals,KeyCode.Return,KeyCode.BackQuote,KeyCode.Quote,KeyCode.Slash,KeyCode.Comma,KeyCode.Period, KeyCode.Minus,
                                    KeyCode.RightControl, KeyCode.RightApple, KeyCode.RightCommand, KeyCode.RightAlt, KeyCode.Menu,
                                    KeyCode.F7,KeyCode.F8,KeyCode.F9,KeyCode.F10, KeyCode.F11,KeyCode.F12,KeyCode.RightShift};
    /// <summary>
    /// Maximum seconds between two presses for the second to count as part of a smash.
    /// </summary>
    public float m_smashThreshold;

    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void StartTimer()
    {
        timer = Time.time;
    }

    void StopTimer()
    {
        m_delta = Time.time - timer;
    }

    /// <summary>
    /// Space is handled before the lists: it makes the player jump and returns 2, which the caller
    /// treats like an unlisted key and stores as 0.
    /// </summary>
    int CheckForKeyboardHalf(KeyCode theKey)
    {
        if (theKey == KeyCode.Space)
        {
            Debug.Log("JUMP");
            player.GetComponent<CharacterJump>().Jump();
            return 2;
        }
        for (int i = 0; i < m_RightHalf.Length; i++)
            if (m_RightHalf[i] == theKey)
                return 1;
        for (int i = 0; i < m_LeftHalf.Length; i++)
            if (m_LeftHalf[i] == theKey)
                return -1;
        return 0;

    }
    void OnGUI()
    {
        Event myEvent = Event.current; // set the current event to a variable for easy access
        if (myEvent.type == EventType.KeyDown)
            SetKeyboardHalf(myEvent);
        else if (myEvent.type == EventType.KeyUp)
            m_prevKeyBoardHalf = m_keyBoardHalf;
    }


    void SetKeyboardHalf(Event e)
    {
        // Skips repeated key-down events such as auto-repeat, acting only on the frame the key was
        // first pressed.
        if (Input.GetKeyDown(e.keyCode))
        {
            // timer holds the previous press time, so m_delta becomes the gap between presses:
            // with a press at 3.00 s and this one at 3.15 s, m_delta is 0.15, and with
            // m_smashThreshold 0.2 the key is classified; at 3.50 s it is not. Before any press
            // timer is 0, so the first gap is the time since startup.
            StopTimer(); // Stops the timer
            StartTimer(); // Then immediately start it again
            if (m_delta <= m_smashThreshold)
            {
                // CheckForKeyboardHalf runs once, so Space triggers Jump once.
                int half = CheckForKeyboardHalf(e.keyCode);
                if (half == 1)
                {
                    m_prevKeyBoardHalf = m_keyBoardHalf;
                    m_keyBoardHalf = 1;
                }
                else if (half == -1)
                {
                    m_prevKeyBoardHalf = m_keyBoardHalf;
                    m_keyBoardHalf = -1;
                }
                else
                {
                    m_prevKeyBoardHalf = m_keyBoardHalf;
                    m_keyBoardHalf = 0;
                }
            }
            else
            {
                // A slow press still reaches CheckForKeyboardHalf so Space jumps, but the half
                // result is dropped and both halves become 0.
                CheckForKeyboardHalf(e.keyCode);
                m_prevKeyBoardHalf = m_keyBoardHalf;
                m_prevKeyBoardHalf = 0;
                m_keyBoardHalf = 0;
            }

        }

    }



    public float getDelta()
    {

        return m_delta;
    }

    public int getPrevKeyboardHalf()
    {
        return m_prevKeyBoardHalf;
    }

    public int getKeyboardHalf()
    {
        return m_keyBoardHalf;
    }

}
