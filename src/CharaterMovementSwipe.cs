/*
 * Moves the player between five lanes, -2 to 2, from swipe input, and eases x toward the lane
 * every frame, even while CharacterScript says the player cannot run. After a swipe, input stays
 * locked until no key has been held for over minTimeBetweenSwipes.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class CharaterMovementSwipe : MonoBehaviour

{
  public int onCurrentLine;
  private float swipeTimer = 0;
  public float minTimeBetweenSwipes = 0.3f;
  private bool canSwipe = true;
  public float transitionSpeed = 20.0f;

    
    // Start is called before the first frame update
    void Start()
    {
        onCurrentLine = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (CharacterScript.instance.GetCanRun())
        {
            CheckAndExecuteSwiping();
        }
        HandleLineChange();
    }


    private void CheckAndExecuteSwiping()
    {
        if (swiping.instance.GetSwipeLeft() && canSwipe) {
            if (onCurrentLine > -2)
                onCurrentLine--;
            canSwipe = false;
        }

            

        // A left swipe clears canSwipe first, so a frame reporting both directions moves one lane
        // left only.
        if (swiping.instance.GetSwipeRight() && canSwipe) {
           
                if (onCurrentLine<2)
                  onCurrentLine++;
                canSwipe = false;
           
        }
        if (!Input.anyKey && !canSwipe)
        {
            swipeTimer += Time.deltaTime;
            if(swipeTimer > minTimeBetweenSwipes)
            {
                canSwipe = true;
                swipeTimer = 0;
            }
        }
    }

  private void HandleLineChange()
    {
     // The target x is lane times 2, so lane 2 targets x = 4; each frame closes a
     // deltaTime*transitionSpeed fraction of the gap.
     transform.position =  new Vector3(Mathf.Lerp(transform.position.x,onCurrentLine*2, Time.deltaTime*transitionSpeed),transform.position.y,transform.position.z);
    }
}
