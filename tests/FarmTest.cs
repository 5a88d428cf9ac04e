using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh scene, started, with its saves in a folder of its own.
public class FarmTest : IDisposable
{
    protected Scene scene;
    int nextCell;

    public FarmTest()
    {
        // Set before the scene starts, since a new scene loads its save from here.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        scene = Scene.Build();
        // One second, so every Start has run before a test begins.
        scene.Run(1);
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected string Tile(float x, float y)
    {
        return scene.farm.GetTile(scene.farm.WorldToCell(new Vector3(x, y, 0))).name;
    }

    protected void Click(int tool, float x, float y)
    {
        scene.player.UpdateTool(tool);
        scene.Click(x, y);
    }

    // Tills, waters and sows the next free cell; returns the point clicked.
    protected Vector3 Sow(string plant)
    {
        // 15 cells a row, matching the grass width; the .5 aims at the cell's centre, so cell 16
        // is (-29.5, -2.5).
        Vector3 point = new Vector3(-30.5f + nextCell % 15, -3.5f + nextCell / 15, 0);
        nextCell++;
        Click(0, point.x, point.y);
        Click(1, point.x, point.y);
        scene.player.UpdateSeed(scene.seeds[plant]);
        scene.Click(point.x, point.y);
        return point;
    }

    // Sows, waits until ripe and harvests the given produce into the inventory.
    protected void Grow(Dictionary<string, int> produce)
    {
        List<Vector3> points = new List<Vector3>();
        foreach (KeyValuePair<string, int> pair in produce)
        {
            for (int i = 0; i < pair.Value; i++) points.Add(Sow(pair.Key));
        }
        // Enough for wheat, the slowest at 7 seconds a stage.
        scene.Run(15);
        foreach (Vector3 point in points) Click(3, point.x, point.y);
        scene.Run(1);
    }

    protected Plant[] Plants()
    {
        return UnityEngine.Object.FindObjectsOfType<Plant>();
    }

    protected string Shown(Plant plant)
    {
        return plant.GetComponent<SpriteRenderer>().sprite.name;
    }

    protected Dictionary<string, int> Asked(SellSlot order)
    {
        Dictionary<string, int> asked = new Dictionary<string, int>();
        foreach (ItemUI item in order.items) asked[item.item.name] = item.item.count;
        return asked;
    }

    protected int Count(string name)
    {
        Item item = scene.player.items.Find(i => i.name == name);
        // An item never gathered counts as 0.
        return item == null ? 0 : item.count;
    }
}
