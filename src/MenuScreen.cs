/*
 * Drives a mouse menu by raycasting from the cursor each frame. Children 0 to 3 of background are
 * hover images: 3 shows when the ray hits nothing, and 1, 0 or 2 when it hits the collider named
 * quithover, newghover or conthover. A click on those colliders quits, starts a new game through
 * the restart state, or continues through the main loop state.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
    public bool isStart;
    public bool isQuit;
    public bool isContinue;

    public GameObject background;

    Ray ray;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        background.transform.GetChild(0).gameObject.SetActive(false);
        background.transform.GetChild(1).gameObject.SetActive(false);
        background.transform.GetChild(2).gameObject.SetActive(false);
        background.transform.GetChild(3).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Every frame starts from the idle image, so a highlight clears as soon as the cursor
        // leaves its collider.
        background.transform.GetChild(0).gameObject.SetActive(false);
        background.transform.GetChild(1).gameObject.SetActive(false);
        background.transform.GetChild(2).gameObject.SetActive(false);
        background.transform.GetChild(3).gameObject.SetActive(true);

        //MOUSE HOVER
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            // Any hit hides the idle image, so a collider with another name leaves no image shown.
            background.transform.GetChild(3).gameObject.SetActive(false);
            if (hit.collider.name == "quithover")
            {
                background.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (hit.collider.name == "newghover")
            {
                background.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if (hit.collider.name == "conthover")
            {
                background.transform.GetChild(2).gameObject.SetActive(true);
            }
        }



        //MOUSE CLICK
        if (Input.GetMouseButtonDown(0))
        {
            // The click reuses the ray built above from this frame's mouse position.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == "quithover")
                {
                    Application.Quit();
                }
                else if (hit.collider.name == "newghover")
                {
                    // restart resets the player and timer; GameManager's next Update moves it into
                    // the main loop.
                    GameManager.instance.SetState(GameManager.GameState.restart);
                }
                else if (hit.collider.name == "conthover")
                {
                    GameManager.instance.SetState(GameManager.GameState.mainGameLoop);
                }

            }
           
            print("Quit: " + isQuit + " Start: " + isStart + " Continue " + isContinue);
        }
        

    }

    void OnMouseOver()
    {   
        
      
    }
}
