/*
 * Spawns gridWith × gridHeight cells row by row under cellParent. Each cell is placed at its
 * column and row minus the offsets, and its indices are stored on its CellScript.
 */
using UnityEngine;

public class GridSystem : MonoBehaviour
{
    public float gridWith;
    public float gridHeight;

    public int offsetx;
    public int offsety;

    public GameObject cellPrefab;

    public GameObject cellParent;

    void Start()
    {
        int r = 1;
        for (int i = 0; i < gridWith * gridHeight; i++)
        {
            GameObject cell = Instantiate(cellPrefab);
            cell.transform.position = new Vector3(i - (gridWith*(r-1))-offsetx, r - offsety,0);
            cell.GetComponent<CellScript>().column = Mathf.RoundToInt(i - (gridWith*(r-1)));
            cell.GetComponent<CellScript>().row = r;
            cell.transform.SetParent(cellParent.transform);

            // With gridWith 4, r rises to 2 after i = 3, so i = 4 becomes column 0 of row 2. Rows
            // start at 1 and columns at 0.
            if (i + 1 == gridWith*r) r++;
        }
    }
}
