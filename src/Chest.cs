/*
 * Serializable save record for one chest, holding its slot count, per-slot item names, id and a
 * test flag, which ChestScript copies in and out.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Chest
{
    public int slots;
    public List<string> objectsOnSlot;
    public int id;
    public bool test;
}
