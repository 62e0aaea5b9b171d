/*
 * Turns runs of key presses into swipe directions by treating each key as a position on a keyboard
 * grid. On each press, Update appends the key's column and row to a buffer, and checkForGesture
 * then scores the whole buffer. A score past swipeAccuracyThreshold on either axis sets the
 * matching direction flag, which the GetSwipe methods return. TimerHandling empties the buffer and
 * clears every flag once keyDeleteTime passes with no new press, so a swipe stays reported until
 * then.
 */
using UnityEngine;

public class swiping : MonoBehaviour {

    private bool swipeLeft;
    private bool swipeRight;
    private bool swipeUp;
    private bool swipeDown;
    /// <summary>
    /// This is the size of keyArray, fixed when Start allocates it.
    /// </summary>
    private int maxKeyStrokes = 10000;
    /// <summary>
    /// This is the fewest buffered presses before checkForGesture scores anything; with fewer, the
    /// score stays (0,0).
    /// </summary>
    public int keyThreshold = 3;
    /// <summary>
    /// A score must exceed this in magnitude to count. Scores range from -1 to 1 on each axis,
    /// because each of the n-1 pairs adds at most 1/(n-1).
    /// </summary>
    public float swipeAccuracyThreshold = .5f;
    private Vector2Int[] keyArray;
    private int currentKeyAmount = 0;
    /// <summary>
    /// A step counts only if it is strictly smaller than this, so with the default 3 a move of two
    /// columns counts and a move of three does not.
    /// </summary>
    public int keyDistanceThreshold = 3;

    // Max acceptable distance between two consecutive keystrokes

    public float keyDeleteTime = .2f;
    /// <summary>
    /// Seconds since the last press. Each press resets it, and it advances only while the buffer
    /// holds keys.
    /// </summary>
    private float keyTimer = 0f;

    // Keystrokes will be cleared within 0.2 seconds (after last keystroke)

    private Vector2 swipeMovemnet = new Vector2(0, 0);

    /// <summary>
    /// Awake sets this, so with several components the last one to wake is the one other scripts
    /// reach.
    /// </summary>
    public static swiping instance;

    private void Awake() {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The array is allocated once here; TimerHandling reuses it by resetting currentKeyAmount.
        keyArray = new Vector2Int[maxKeyStrokes];    
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown) {
            // The buffer holds maxKeyStrokes entries; presses past them are left out until
            // TimerHandling clears it after a pause.
            if (currentKeyAmount < maxKeyStrokes) keyArray[currentKeyAmount++] = getKeyCoordinate();
            // The score is recomputed over every buffered press, not just the newest pair, so it
            // reflects the whole run since the last clear.
            swipeMovemnet = checkForGesture();
            keyTimer = 0;
        }

        // Each axis is tested on its own, so a diagonal run can set one horizontal and one
        // vertical flag together.
        if (swipeMovemnet.x > swipeAccuracyThreshold || swipeMovemnet.x < -swipeAccuracyThreshold ||
           swipeMovemnet.y > swipeAccuracyThreshold || swipeMovemnet.y < -swipeAccuracyThreshold) {

            if (swipeMovemnet.x > swipeAccuracyThreshold) {
                swipeRight = true;
            }
            if (swipeMovemnet.x < -swipeAccuracyThreshold) {
                swipeLeft = true;
            }
            // Row numbers grow toward the bottom of the keyboard, so a positive y means the keys
            // moved downward.
            if (swipeMovemnet.y > swipeAccuracyThreshold) {
                swipeDown = true;
            }
            if (swipeMovemnet.y < -swipeAccuracyThreshold) {
                swipeUp = true;
            }

            // Zeroing the score means the flags are only set again after the next press rescores
            // the buffer; flags already set stay true until TimerHandling clears them.
            swipeMovemnet = new Vector2(0,0);
        }

        // An empty buffer has nothing to expire, so keyTimer stays where it was until the next
        // press resets it.
        if (currentKeyAmount != 0) TimerHandling();
    }

    private void TimerHandling() {
        keyTimer += Time.deltaTime;
        // Example: with keyDeleteTime 0.2, presses 0.1 s apart keep extending the run, while a
        // 0.25 s pause clears it along with all four flags.
        if (keyTimer > keyDeleteTime) {
            for (int i = 0; i < currentKeyAmount; i++) {
                keyArray[i] = new Vector2Int(0, 0);
            }
            currentKeyAmount = 0;
            swipeLeft = false;
            swipeRight = false;
            swipeUp = false;
            swipeDown = false;
        }
    }
    private Vector2 checkForGesture() {
        Vector2 swipeMovement = new Vector2(0, 0);
        if (currentKeyAmount >= keyThreshold) {
            // Each consecutive pair adds or subtracts 1/(n-1) on each axis, where n is the number
            // of buffered presses. Pairs with no change or too long a step add nothing but still
            // count in n. Example: Q (1,1), W (2,1), E (3,1) give x = 0.5 + 0.5 = 1.0 and y = 0,
            // which sets swipeRight.
            for (int i = 1; i < currentKeyAmount; i++) {
                if (keyArray[i - 1].x < keyArray[i].x && keyArray[i].x - keyArray[i-1].x < keyDistanceThreshold)
                    swipeMovement.x += 1f / (currentKeyAmount - 1);
                if (keyArray[i - 1].x > keyArray[i].x && keyArray[i - 1].x - keyArray[i].x  < keyDistanceThreshold) 
                    swipeMovement.x -= 1f / (currentKeyAmount - 1);

                if (keyArray[i - 1].y < keyArray[i].y && keyArray[i].y - keyArray[i - 1].y < keyDistanceThreshold)
                    swipeMovement.y += 1f / (currentKeyAmount - 1);
                if (keyArray[i - 1].y > keyArray[i].y && keyArray[i - 1].y - keyArray[i].y < keyDistanceThreshold) 
                    swipeMovement.y -= 1f / (currentKeyAmount - 1);
            }
        }
        return swipeMovement;
    }

    public bool GetSwipeDown() {
        return swipeDown;
    }
    public bool GetSwipeUp() {
        return swipeUp;
    }
    public bool GetSwipeRight() {
        return swipeRight;
    }
    public bool GetSwipeLeft() {
        return swipeLeft;
    }
    /// <summary>
    /// Maps the key pressed this frame to a column x from 1 to 12 and a row y from -1 (function
    /// keys) through 0 (number row) to 3 (bottom letter row), with letters in QWERTZ positions.
    /// Keys are tested in a fixed order and the first match wins, so only one press is recorded per
    /// frame.
    /// </summary>
    private Vector2Int getKeyCoordinate() {
        if (Input.GetKeyDown(KeyCode.F1)) return new Vector2Int(1, -1);
        if (Input.GetKeyDown(KeyCode.Alpha1)) return new Vector2Int(1, 0);
        if (Input.GetKeyDown(KeyCode.Q)) return new Vector2Int(1, 1);
        if (Input.GetKeyDown(KeyCode.A)) return new Vector2Int(1, 2);
        if (Input.GetKeyDown(KeyCode.Backslash)) return new Vector2Int(1, 3);

        if (Input.GetKeyDown(KeyCode.F2)) return new Vector2Int(2, -1);
        if (Input.GetKeyDown(KeyCode.Alpha2)) return new Vector2Int(2, 0);
        if (Input.GetKeyDown(KeyCode.W)) return new Vector2Int(2, 1);
        if (Input.GetKeyDown(KeyCode.S)) return new Vector2Int(2, 2);
        if (Input.GetKeyDown(KeyCode.Y)) return new Vector2Int(2, 3);

        if (Input.GetKeyDown(KeyCode.F3)) return new Vector2Int(3, -1);
        if (Input.GetKeyDown(KeyCode.Alpha3)) return new Vector2Int(3, 0);
        if (Input.GetKeyDown(KeyCode.E)) return new Vector2Int(3, 1);
        if (Input.GetKeyDown(KeyCode.D)) return new Vector2Int(3, 2);
        if (Input.GetKeyDown(KeyCode.X)) return new Vector2Int(3, 3);

        if (Input.GetKeyDown(KeyCode.F4)) return new Vector2Int(4, -1);
        if (Input.GetKeyDown(KeyCode.Alpha4)) return new Vector2Int(4, 0);
        if (Input.GetKeyDown(KeyCode.R)) return new Vector2Int(4, 1);
        if (Input.GetKeyDown(KeyCode.F)) return new Vector2Int(4, 2);
        if (Input.GetKeyDown(KeyCode.C)) return new Vector2Int(4, 3);

        if (Input.GetKeyDown(KeyCode.F5)) return new Vector2Int(5, -1);
        if (Input.GetKeyDown(KeyCode.Alpha5)) return new Vector2Int(5, 0);
        if (Input.GetKeyDown(KeyCode.T)) return new Vector2Int(5, 1);
        if (Input.GetKeyDown(KeyCode.G)) return new Vector2Int(5, 2);
        if (Input.GetKeyDown(KeyCode.V)) return new Vector2Int(5, 3);

        if (Input.GetKeyDown(KeyCode.F6)) return new Vector2Int(6, -1);
        if (Input.GetKeyDown(KeyCode.Alpha6)) return new Vector2Int(6, 0);
        if (Input.GetKeyDown(KeyCode.Z)) return new Vector2Int(6, 1);
        if (Input.GetKeyDown(KeyCode.H)) return new Vector2Int(6, 2);
        if (Input.GetKeyDown(KeyCode.B)) return new Vector2Int(6, 3);

        if (Input.GetKeyDown(KeyCode.F7)) return new Vector2Int(7, -1);
        if (Input.GetKeyDown(KeyCode.Alpha7)) return new Vector2Int(7, 0);
        if (Input.GetKeyDown(KeyCode.U)) return new Vector2Int(7, 1);
        if (Input.GetKeyDown(KeyCode.J)) return new Vector2Int(7, 2);
        if (Input.GetKeyDown(KeyCode.N)) return new Vector2Int(7, 3);

        if (Input.GetKeyDown(KeyCode.F8)) return new Vector2Int(8, -1);
        if (Input.GetKeyDown(KeyCode.Alpha8)) return new Vector2Int(8, 0);
        if (Input.GetKeyDown(KeyCode.I)) return new Vector2Int(8, 1);
        if (Input.GetKeyDown(KeyCode.K)) return new Vector2Int(8, 2);
        if (Input.GetKeyDown(KeyCode.M)) return new Vector2Int(8, 3);

        if (Input.GetKeyDown(KeyCode.F9)) return new Vector2Int(9, -1);
        if (Input.GetKeyDown(KeyCode.Alpha9)) return new Vector2Int(9, 0);
        if (Input.GetKeyDown(KeyCode.O)) return new Vector2Int(9, 1);
        if (Input.GetKeyDown(KeyCode.L)) return new Vector2Int(9, 2);
        if (Input.GetKeyDown(KeyCode.Comma)) return new Vector2Int(9, 3);

        if (Input.GetKeyDown(KeyCode.F10)) return new Vector2Int(10, -1);
        if (Input.GetKeyDown(KeyCode.Alpha0)) return new Vector2Int(10, 0);
        if (Input.GetKeyDown(KeyCode.P)) return new Vector2Int(10, 1);
        if (Input.GetKeyDown(KeyCode.Semicolon)) return new Vector2Int(10, 2);
        if (Input.GetKeyDown(KeyCode.Colon)) return new Vector2Int(10, 3);

        if (Input.GetKeyDown(KeyCode.F11)) return new Vector2Int(11, -1);
        if (Input.GetKeyDown(KeyCode.Minus)) return new Vector2Int(11, 0);
        if (Input.GetKeyDown(KeyCode.LeftBracket)) return new Vector2Int(11, 1);
        if (Input.GetKeyDown(KeyCode.Quote)) return new Vector2Int(11, 2);
        if (Input.GetKeyDown(KeyCode.Slash)) return new Vector2Int(11, 3);

        if (Input.GetKeyDown(KeyCode.F12)) return new Vector2Int(12, -1);
        // Any other key, such as Space or a mouse button that also triggers anyKeyDown, yields
        // (0,0). That value still enters the buffer and is scored like a key left of column 1 on
        // the number row.
        return new Vector2Int(0, 0);
    }
}
