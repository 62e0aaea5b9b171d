/*
 * Runs the game's screen flow as a state machine kept alive across scenes. SetState is where every
 * change happens: it stops all audio, plays the state's track from the AudioManager array, shows
 * one screen object and runs the state's side effects, storing the new state only after the
 * switch. Update drives the automatic transitions (restart to main loop, time-out to game over,
 * first main loop to intro, click to pause), and delayState coroutines schedule the timed ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    // Static singleton instance
    public static GameManager instance;
    private Text levelText;
    public GameObject StartScreen;
    public GameObject GameScreen;
    public GameObject GameWonScreen;
    public GameObject GameLostScreen;
    public GameObject IntroScreen;
    /// <summary>
    /// Set only once the intro starts and never cleared here, so the intro runs once per
    /// GameManager.
    /// </summary>
    private bool IntroPlayed;
    float GameOverTime;
    float GameOverTimer = 2;
    public string m_gameScene;
    public GameObject Player;
    public GameObject m_countdown;

    private int level = 1;

    private GameState m_gameState;

    public float levelStartDelay = 2f;


    public enum GameState
    {
        undefined,
        startScreen,
        intro,
        mainGameLoop,
        gameOver,
        gameWon,
        restart,
        pause

    }



    void Awake()
    {
        // Check if instance already exists
        if (instance == null)
        {

            // if not assign instance
            instance = this;
        }
        else if (instance != this)
        {
            // If instance already exists then destroy it
            Destroy(gameObject);
        }
        // Make sure that GameManager is not destroyed between scenes
        DontDestroyOnLoad(gameObject);

    }



    // Start is called before the first frame update
    void Start()
    {
        SetState(GameState.startScreen);

    }


    // Update is called once per frame
    void Update()
    {
        // restart only resets the scene objects; the first Update after it moves on to the main
        // loop.
        if (m_gameState == GameState.restart)
        {
            SetState(GameState.mainGameLoop);
        }
        // Checking gameOver keeps this from firing again, and entering gameOver also resets
        // timeLeft to 120. The coroutine returns to the start screen 6 seconds later.
        if (m_gameState != GameState.gameOver && m_countdown.GetComponent<CountDown>().timeLeft<=0)
        {
            StartCoroutine(delayState(6,GameState.startScreen));
            SetState(GameState.gameOver);
        }
        if (m_gameState == GameState.mainGameLoop)
        {
            // The first entry into the main loop diverts to the intro, which returns to
            // mainGameLoop after 7 seconds; by then IntroPlayed is true.
            if (!IntroPlayed)
            {

                SetState(GameState.intro);
                IntroPlayed = true;
            }
        }
        // A left click during play pauses, and pause reuses the start screen as its menu.
        if (Input.GetMouseButtonDown(0)&& m_gameState==GameState.mainGameLoop)
        {
            SetState(GameState.pause);
        }

    }

    void RestartGame()
    {
        SceneManager.LoadScene(m_gameScene);
    }


    //============GAMESTATE============
    // Method to retrun current game state
    public GameState GetGameState()
    {
        return m_gameState;
    }

    // Method to set new game state
    public void SetState(GameState State)
    {   
        // Stopping everything first means intro, restart and pause run silent while the other
        // states start one track. The indices used are 0, 1 and 2, so the array needs at least
        // three entries.
        AudioManager.instance.GetComponent<AudioManager>().StopAll();
        AudioSource[] bgMusic = AudioManager.instance.GetComponent<AudioManager>().getBGMusic();
        //Enum stuff
        switch (State)
        {
            case GameState.startScreen:
                bgMusic[1].Play();
                StartScreen.SetActive(true);
                GameScreen.SetActive(false);
                IntroScreen.SetActive(false);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                break;
            case GameState.intro:
                StartScreen.SetActive(false);
                GameScreen.SetActive(false);
                IntroScreen.SetActive(true);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                StartCoroutine(delayState(7,GameState.mainGameLoop));
                break;
            case GameState.mainGameLoop:
                bgMusic[2].Play();
                IntroScreen.SetActive(false);
                StartScreen.SetActive(false);
                GameScreen.SetActive(true);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                // Every entry into the main loop restarts the countdown coroutine, including
                // resuming from pause.
                m_countdown.GetComponent<CountDown>().restart();
                break;
            case GameState.gameOver:
                bgMusic[0].Play();
                m_countdown.GetComponent<CountDown>().timeLeft = 120;
                StartScreen.SetActive(false);
                GameScreen.SetActive(false);
                IntroScreen.SetActive(false);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(true);
                
                break;
            case GameState.gameWon:
                bgMusic[0].Play();
                // A win shows its screen for 7 seconds, then restarts, which Update turns into the
                // main loop.
                StartCoroutine(delayState(7, GameState.restart));
                StartScreen.SetActive(false);
                GameScreen.SetActive(false);
                IntroScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                GameWonScreen.SetActive(true);
                break;
            case GameState.restart:
                StartScreen.SetActive(false);
                GameScreen.SetActive(true);
                IntroScreen.SetActive(false);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                // Returns the player to the origin in the middle lane, free to run, with a full
                // 120-second timer and zero vertical speed.
                Player.transform.position =new Vector3(0,0,0);
                Player.GetComponent<CharaterMovementSwipe>().onCurrentLine=0;
                Player.GetComponent<CharacterScript>().canRun=true;
                m_countdown.GetComponent<CountDown>().timeLeft = 120;
                Player.GetComponent< VerticalMovement >().m_speed=0;//stops movement


                break;
            case GameState.pause:
                StartScreen.SetActive(true);
                GameScreen.SetActive(false);
                IntroScreen.SetActive(false);
                GameWonScreen.SetActive(false);
                GameLostScreen.SetActive(false);
                break;
        }
        // Assigned after the switch, so during the calls above GetGameState still reports the
        // previous state.
        m_gameState = State;
    }

    /// <summary>
    /// Waits delay seconds of scaled time, then applies State even if another change happened
    /// meanwhile.
    /// </summary>
    IEnumerator delayState(float delay,GameState State)
    {
        yield return new WaitForSeconds(delay);
        SetState(State);
    }

    //============END GAMESTATE============

    //CALLBACK ON SCENE LOAD
    void OnLevelWasLoaded(int level)
    {
        // Reapplies the current state after a scene load so its screens, music and side effects
        // are set up again.
        SetState(m_gameState);
        level++;
    }
}
