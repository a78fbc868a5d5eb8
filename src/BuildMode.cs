/*
 * Holds the chosen block name and a static handle set in Start, spawns that block over the network
 * into a grid cell, and shows or hides the grid.
 */
using Photon.Pun;
using UnityEngine;

public class BuildMode : MonoBehaviour
{
    public GameObject gridSystem;
    public static BuildMode buildMode;
    public string block;
    // Start is called before the first frame update
    void Start()
    {
        buildMode = this;
    }

    public void PlaceBlock(int row, int column, string lblock, GameObject cell)
    {
        // Passing "uselocal" swaps in the block name stored on this instance.
        if (lblock == "uselocal") 
        {
            lblock = block;
        }
        print("block + " + block);
        print("lblock" + lblock);
        var obj = PhotonNetwork.Instantiate(lblock,cell.transform.position, Quaternion.identity);
        obj.transform.SetParent(cell.transform);
    } 

    public  void ToggleGrid()
    {
        print("toggle");
        gridSystem.SetActive(!gridSystem.activeSelf);
    }
}
