/*
 * A named stack of one sprite; count defaults to one.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    public string name;
    public Sprite sprite;
    public int count = 1;
    int maxCount = 1000;
}
