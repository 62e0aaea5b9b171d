/*
 * Tracks whether the player may run. Once canRun is false, each Update calls isStuckMass, which
 * counts frames with a new key press and frees the player after more than keyAmountMass of them.
 * Other scripts read the state through GetCanRun and reach the object through the static instance
 * set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour
{
    private int keyCount;
    public int keyAmountMass = 30;
    public int keyAmountTime = 10;
    public float AmountTime = 4;
    public bool canRun;
    public static CharacterScript instance;

    public bool GetCanRun()
    {
        return canRun;
    }

    
    // Start is called before the first frame update
    void Start()
    {
        canRun = true;
        
        keyCount = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!canRun)
        {
            isStuckMass();
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void isStuckMass()
    {
        Debug.Log("Caught!");
        
        // Setting the flag here lets an outside call, such as the sticky collision in
        // PlayerCollisions, start the struggle; Update then keeps calling this method each frame.
        canRun = false;
        if (Input.anyKeyDown)
        {
            keyCount++;
        }
        // The test is strictly greater, so with keyAmountMass 30 the 31st counted press frees the
        // player and clears the count.
        if (keyCount > keyAmountMass)
        {
            
            keyCount = 0;
            canRun = true;
        }
    }

    private void isStuckTime()
    {
        Debug.Log("Caught!");
        canRun = false;
        float time1=0;
        int firstClick = 0;
        
        if (Input.anyKey)
        { 
            float time2 = Time.time;
            if (firstClick==0)
            {
                time1 = Time.time;
            }
            firstClick++;
            if(firstClick==keyAmountTime)
            {
                firstClick = 0;
                if (time2 - time1 < AmountTime)
                {
                    canRun = true;
                }
            }
            if (time2-time1>1)//reset clock if no input received in the past second
            {
                firstClick = 0;
            }
           
        }
    }

}
