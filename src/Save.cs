/*
 * Keeps the nickname and world list in a Save component whose Update acts on static flags. The
 * load flag reads the file once after Awake, and the save flag writes it through SaveSystem. The
 * noFile flag, raised through SaveSystem when no file exists, resets every world and asks for
 * another save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class InventorySave
{
    /// <summary>
    /// Slot arrays are sized from this value when an InventorySave is built, 32 each.
    /// </summary>
    public static int ItemSlotCount = 32;
    public int ItemSlotCount2 = ItemSlotCount;
    public string[] ItemName = new string[ItemSlotCount];
    public int[] ItemCount = new int[ItemSlotCount];
}

public class Save : MonoBehaviour
{

    public static bool load;
    [SerializeField]
    public static bool save;

    public string nickName;
    public static string nickNameS;
    public Worlds[] worlds = new Worlds[3];

    static bool noFile;

    void Awake()
    {
        load = true;
    }


    // Update is called once per frame
    public void Update()
    {
        nickName = nickNameS;

        if (load) {
            load = false;
            LoadPlayer();
        }
        if (save) {
            SavePlayer();
            save = false;
        }
        // This block runs after the save block, so a missing file is written once with the worlds
        // as they are, then again on the next frame after SetDefault.
        if (noFile) {
            for (int i = 0; i < worlds.Length; i++) {
                worlds[i].SetDefault();
            }
            noFile = false;
            save = true;
        }
    }

    public void SavePlayer() {
        SaveSystem.SaveData(this);
        Debug.Log("Save");
    }

    public void LoadPlayer() {
        SaveData data = SaveSystem.LoadData();
        if (data == null) return;
        
        nickName = data.nickName;
        worlds = data.worlds;
        nickNameS = nickName;
    }


    public static void NoFileExists() {
        noFile = true;
        Debug.LogError("noFile");
        nickNameS = "Player";
        save = true;
    }

}
