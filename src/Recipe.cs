/*
 * An asset that pairs a name with a Category; WorkStationGroup holds a list of these.
 */
using UnityEngine;

public class Recipe : ScriptableObject
{
    public string name;
    public Category Category;
}
