using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null;
    public AudioSource[] bgmusic = new AudioSource[4];
    public float lowPitchRange = .95f;              //The lowest a sound effect will be randomly pitched.
    public float highPitchRange = 1.05f;            //The highest a sound effect will be randomly pitched.



    /// <summary>
    /// Keeps one instance across scene loads; a later copy destroys its own GameObject.
    /// </summary>
    void Awake()    //Check if instance already exists
    {
        if (instance == null)
            instance = this;
        
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    public void StopAll()
    {
        
            // Stops every AudioSource in the scene; the inspector array keeps its order for getBGMusic.
            AudioSource[] allSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audioS in allSources)
            {
                audioS.Stop();
            }
        
        
    }

    // return all bgm possibilities
    public AudioSource[] getBGMusic()
    {
        return bgmusic;
    }

}
