/*
 * Picks the player's animation each frame by priority: hit, then struggle while the player cannot
 * run, then jump while y is above 0.01, then dash while x changed by more than 0.01 since the last
 * frame, else walk. The sprite's x scale is flipped only for a dash toward positive x.
 */
using UnityEngine;

public class PlayerAnimationManager : MonoBehaviour
{
    public Animator anim;
    public float AnimSpeed=1;
    float oldxpos;
    Transform sprite;
    public GameObject chara;
    float delta;
    float spriteScaleX;

    void Start()
    {
        oldxpos = transform.position.x;
        sprite = chara.GetComponentInChildren<Transform>();
        spriteScaleX = sprite.localScale.x;
    }



    void Update()
    {
       
        AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // delta is previous x minus current x, so moving toward negative x gives a positive delta.
        delta = oldxpos - transform.position.x;
       // Reset each frame because only the walk branch changes the playback speed.
       anim.speed = 1;
        if (GetComponent<PlayerCollisions>().hit)
        {
            sprite.localScale = new Vector3(spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            anim.Play("Base Layer.hit");
        }
        else
        if (!CharacterScript.instance.GetCanRun())
        {
            sprite.localScale = new Vector3(spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            anim.Play("Base Layer.struggle");
        }
        else
        if(0.01<transform.position.y)
        {
            sprite.localScale = new Vector3(spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            anim.Play("Base Layer.Jump");
        }
        else
        if (0.01 < delta)
        {
            sprite.localScale = new Vector3(spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            anim.Play("Base Layer.dash");
        }
        else if (-0.01 > delta)
        {
            sprite.localScale = new Vector3(-spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            anim.Play("Base Layer.dash");
        }
        else 
        {
            sprite.localScale = new Vector3(spriteScaleX, sprite.localScale.y, sprite.localScale.z);
            // Walk plays in proportion to the current speed: m_speed 5, m_maxSpeed 10 and
            // AnimSpeed 1 give anim.speed 0.5, and zero speed freezes the walk.
            float scale = (GetComponent<VerticalMovement>().m_speed / GetComponent<VerticalMovement>().m_maxSpeed);
            anim.speed = (scale * AnimSpeed);
            anim.Play("Base Layer.Walk");
            
        }

        oldxpos = transform.position.x;
    }
}
