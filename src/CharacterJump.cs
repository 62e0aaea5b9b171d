/*
 * Moves this object through a jump on its y axis: Jump arms the rise, each Update eases y toward
 * jumpPos, then switches to an accelerating fall that ends by snapping y to 0. The up and down
 * flags mark the phase, jumping stays true until landing, and instance holds the last object that
 * ran Awake.
 */
using UnityEngine;

public class CharacterJump : MonoBehaviour
{
    private bool jumping=false;
    private bool down = false;
    private bool up = false;
    private float downTimer=0;
    public static CharacterJump instance;
    public float jumpPos = 1;
    public float jumpSpeed=10;
    public float downSpeed=0.7f;

    // Start is called before the first frame update
    void Start()
    {

    }

    void Awake()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {
        if (jumping)
        {
            if (up)
            {
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, jumpPos, Time.deltaTime * jumpSpeed), transform.position.z);
               // Lerp only approaches jumpPos, so the rise ends within 0.1 of it: with jumpPos 1,
               // falling starts once y passes 0.9.
               if (jumpPos-0.1 < transform.position.y)
                {
                    down = true;
                    up = false;
                }
            }
            else if(down)
            {
                downTimer +=  Time.deltaTime;

                // The drop per frame is downTimer squared, so the fall speeds up the longer it
                // lasts.
                transform.position = new Vector3(transform.position.x, transform.position.y - downTimer*downTimer, transform.position.z);
                if (transform.position.y <= 0f)
                {
                    transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
                    down = false;
                    jumping = false;
                    downTimer=0f;
                }
            }
        }
    }

    public void Jump()
    {
        if (!up && !down) // if the player is in air the player can not jump again
        {
            up = true;
            jumping = true;
        }
    }

    public bool getJump()
    {
        return jumping;
    }
}
