/*
 * A snapshot of a Save's nickname and worlds, shaped for JsonUtility.
 */
using System;


[Serializable]
public class SaveData
{
    public string nickName;
    public int chestAmount;
    public Worlds[] worlds = new Worlds[3];

    public SaveData(Save save) {
        nickName = save.nickName;
        worlds = save.worlds;
    }
}
