/*
 * Serializable wrapper holding a list of Items, created empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JsonSave 
{
    public List<Items> ItemList = new List<Items>(); 
    
}
