/*
 * Spawns the GameManager prefab when no GameManager instance exists yet.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject gameManager;
    void Awake()
    {
        if (GameManager.instance == null)
        {
            Instantiate(gameManager);
        }
    }
}
