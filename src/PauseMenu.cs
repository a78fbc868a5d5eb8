/*
 * Escape toggles the pause menu, and only when offline does it also freeze time.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviourPunCallbacks
{
    public GameObject PauseMenuObj;

    private bool paused;

    void Awake()
    {
        // Time scale carries across scene loads, so resetting it here keeps a scene entered while
        // paused from starting frozen.
        Time.timeScale = 1f;
    }
    
    void Start()
    {
        PauseMenuObj.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && paused == false)
        {
            paused = true;
            PauseMenuObj.SetActive(true);
            if (GameManager.online == false)
            {
                Time.timeScale = 0f;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && paused == true)
        {
            paused = false;
            PauseMenuObj.SetActive(false);
            if (GameManager.online == false)
            {
                Time.timeScale = 1f;
            }
        }
    }

    /// <summary>
    /// Sets the online flag before loading the online scene, so scripts there see it.
    /// </summary>
    public void GoOnline()
    {
        GameManager.online = true;
        SceneManager.LoadScene(GameManager.OnlineScene_SceneName);
    }

}
