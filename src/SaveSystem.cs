/*
 * Writes and reads the save as JSON in Main.save under Application.persistentDataPath. When that
 * file is missing, LoadData tells Save through NoFileExists and returns null, so callers must
 * check for null.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public static class SaveSystem
{
    public static void SaveData(Save save)
    {
        string path = Application.persistentDataPath + "/Main.save";

        //save new player variables in player data
        SaveData settingsData = new SaveData(save);

        //save new player
        File.WriteAllText(path, JsonUtility.ToJson(settingsData));
    }

    public static SaveData LoadData()
    {
        string path = Application.persistentDataPath + "/Main.save";
        if (File.Exists(path))
        {
            SaveData data = JsonUtility.FromJson<SaveData>(File.ReadAllText(path));

            return data;
        }
        else {
            Debug.LogError("Save File Not Found in Path: " + path);
            Save.NoFileExists();
            return null;
        }
    }
}
