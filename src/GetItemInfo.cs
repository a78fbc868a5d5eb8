/*
 * Parses the item JSON held in a TextAsset into JsonSave and looks up an item's maximum stack size
 * by its exact name.
 */
using UnityEngine;

public class GetItemInfo : MonoBehaviour
{
    public TextAsset text;
    public JsonSave jsonsave = new JsonSave();
    public string path = "Assets/Resources/Items.json";

    void Start()
    {
        jsonsave = JsonUtility.FromJson<JsonSave>(text.ToString());
    }
    public int GetStackability(string item)
    {
        // The JSON is parsed again on every call. The first matching name wins, and an unknown
        // name returns 0.
        jsonsave = JsonUtility.FromJson<JsonSave>(text.ToString());
        for (int i = 0; i < jsonsave.ItemList.Count; i++)
        {
            if (jsonsave.ItemList[i].name == item)
            {
                return jsonsave.ItemList[i].maxCount;
            }
        }
        return 0;
    }
}
