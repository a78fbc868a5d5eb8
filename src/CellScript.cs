/*
 * Acts as one build-grid cell. Hovering moves the shared GridHighlight object onto the cell, and
 * clicking an empty cell asks BuildMode to place a block at its row and column, then marks the
 * cell full.
 */
using UnityEngine;

public class CellScript : MonoBehaviour
{
    public bool isFull;
    public int column;
    public int row;

    public GameObject highlight;
    void Start()
    {
        highlight = GameObject.Find("GridHighlight");
    }
    void OnMouseOver()
    {
        highlight.transform.position = transform.position;
    }

    private void OnMouseDown()
    {
        if (!isFull)
        {
            BuildMode.buildMode.PlaceBlock(row, column, "uselocal", gameObject);
            isFull = true;
        }
    }
}
