/*
 * Runs the start menu. It waits until the Save component has world names and shows them on the
 * world buttons. A click either opens the create-world menu for an empty slot or loads the offline
 * scene. The chosen slot passes through GameManager.worldNum, and CreateNewWorld names that slot
 * and sets Save.save so Save writes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenuUIManager : MonoBehaviour
{
    Save save;

    public Text[] worlds;




    public GameObject MultiplayerUI;
    public GameObject SingleplayerUI;

    public static string savepath;


    public GameObject CreateWorldMenu;
    public InputField WorldName;

    // Start is called before the first frame update
    void Start()
    {
        save = FindObjectOfType<Save>();
        StartCoroutine("waitUntilTrue");
    }

    
    IEnumerator waitUntilTrue() {
        // World 0's name stays null until loading or SetDefault fills it; the loop indexes
        // save.worlds by button, so there must be no more buttons than worlds.
        yield return new WaitUntil(() => save.worlds[0].worldName != null);
        for (int i = 0; i < worlds.Length; i++)
        {
            worlds[i].text = save.worlds[i].worldName;
        }
    }
    

    public void Multiplayer() {
        SceneManager.LoadScene(GameManager.JoinRoom_SceneName);
    }

    public void Singleplayer()
    {
        SingleplayerUI.SetActive(true);
    }


    public void WorldOnClick(int SaveNum)
    {
        GameManager.worldNum = SaveNum;
        if (save.worlds[SaveNum].empty)
        {
            CreateWorldMenu.SetActive(true);
        }
        else
        {

            SceneManager.LoadScene(GameManager.OfflineScene_SceneName);
        }


    }
    public void CreateNewWorld() {
        if (WorldName.text != null && WorldName.text != "")
        {
            save.worlds[GameManager.worldNum].worldName = WorldName.text;
            save.worlds[GameManager.worldNum].empty = false;
            Save.save = true;
            SceneManager.LoadScene(GameManager.OfflineScene_SceneName);
        }
    }
}
