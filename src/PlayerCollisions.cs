using UnityEngine;

public class PlayerCollisions : MonoBehaviour
{
    public static PlayerCollisions instance;
    public bool hit;
    public bool m_static;
    private float hitTime = 0.2f;
    private float hitTimer;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update() //reset hit after 0.2 sec
    {
        if (hit)
        {
            hitTimer += Time.deltaTime;
            // hit clears once more than 0.2 seconds have passed.
            if (hitTime < hitTimer)
            {
                hit = false;
                hitTimer = 0;
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    { 

        // Any collision sets hit, not only tagged ones.
        hit = true;


            if (collision.gameObject.tag == "sticky")
        {
            // Calling this once sets canRun false; CharacterScript.Update then handles the
            // mashing.
            CharacterScript.instance.isStuckMass();

            
        }
        if (collision.gameObject.tag == "Won")
        {
            GameManager.instance.SetState(GameManager.GameState.gameWon);
        }


    }

    void OnCollisionStay(Collision collision)
    {

        if (collision.gameObject.tag == "static")
        {
            m_static = true;
        }

    }

    void OnCollisionExit(Collision collision)
    {
       if(collision.gameObject.tag == "static")
        {
            m_static = false;
        }
        // Leaving any collider clears hit and its timer at once, before the timer runs out.
        hit = false;
        hitTimer = 0;


    }

    public bool GetStatic()
    {
        return m_static;
    }

}
