using UnityEngine;
using UnityEngine.SceneManagement;

public class SmashAnimation : MonoBehaviour
{
    public Animator introAnim;
    private float playTime = 0f;
    private int smashCount = 0;
    private bool isLoaded = false;

    // Start is called before the first frame update
    void Start()
    {
        introAnim.speed = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.anyKeyDown) {
            smashCount += 1;
        }
        // The 15th smash starts the animation, and its speed is never set back.
        if (smashCount > 0 && smashCount%15 == 0) {

            introAnim.speed = 1;


        }
        // playTime is never increased here, so it stays 0 unless changed elsewhere.
        if (playTime > 191) {
            isLoaded = true;
            Debug.Log("is Loaded is " + isLoaded);
        }
    }
}
