/*
 * Serializable item record with a name, a maximum stack size, an open flag, a recipe list and an
 * output count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class Items
{
    public string name;
    public int maxCount;
    public bool open;
    public List<string> recipes;
    public int output;
}
