using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    public Text countdown;
    public float timeLeft= 120;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
    }

    public void restart()
    {
        // Each call stops the running LoseTime coroutine before starting it again, so one runs at
        // a time.
        StopCoroutine("LoseTime");
        StartCoroutine("LoseTime");
    }

    void Update()
    {
        
        countdown.text= "t - " + timeLeft;
    }

    IEnumerator LoseTime()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so the countdown follows Time.timeScale.
            yield return new WaitForSeconds(1);
            timeLeft--;
        }
    }
}
