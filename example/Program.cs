// Plays Unity's part: starts the scene, turns each typed line into the mouse or a button, lets a second of frames run
// and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Reads one command per line until input ends or a line reads quit; every command, known or
    /// not, is followed by one second of frames and a fresh print.
    /// </summary>
    static void Main()
    {
        // Makes float.Parse and the printed coordinates use a dot whatever the machine's locale,
        // so click -25.3 2.8 parses the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene scene = Scene.Build();
        // Fifty frames of 0.02 seconds, so the scene's Start messages have run before the first
        // print.
        scene.Run(1);
        Print(scene);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Words are split on single spaces; a missing or non-numeric argument makes the
            // indexing or parsing throw, and nothing here catches it.
            string[] words = line.Trim().Split(' ');
            switch (words[0])
            {
                case "tool": scene.player.UpdateTool(int.Parse(words[1])); break;
                case "seed": if (scene.seeds.ContainsKey(words[1])) scene.player.UpdateSeed(scene.seeds[words[1]]); break;
                case "click": scene.Click(float.Parse(words[1]), float.Parse(words[2])); break;
                // One second is taken off because one second always follows the command: wait 10
                // runs 9 seconds here and 1 after, while wait 0.5 asks for -0.5, which Scene.Run
                // rounds to no frames, so it still waits one second.
                case "wait": scene.Run(float.Parse(words[1]) - 1); break;
                case "inventory": scene.windows.OpenInventory(); break;
                case "store": scene.windows.OpenStore(); break;
                case "close": scene.windows.Close(); break;
                case "sell":
                    int n = int.Parse(words[1]);
                    // Orders are numbered from 1 as printed, and only orders on show count, so
                    // sell finds nothing while the store panel is closed.
                    if (n >= 1 && n <= scene.Orders().Length) scene.Sell(scene.Orders()[n - 1]);
                    break;
                case "hover": scene.window.gameObject.SendMessage("OnMouseEnter"); break;
                case "leave": scene.window.gameObject.SendMessage("OnMouseExit"); break;
                case "save": scene.manager.Save(); break;
                case "load": scene.manager.Load(); break;
                default: Console.WriteLine("unknown command"); break;
            }
            scene.Run(1);
            Print(scene);
        }
    }

    static void Print(Scene scene)
    {
        Vector3 cursor = scene.cursor.transform.position;
        Vector2 window = scene.window.GetComponent<RectTransform>().anchoredPosition;
        Console.WriteLine($"level {scene.level.text} | cursor {scene.cursor.sprite.name} at ({cursor.x}, {cursor.y}) | window at ({window.x}, {window.y})");
        List<string> tiles = new List<string>();
        // The same 15 by 24 cells that Scene.Build fills with grass; only cells holding some other
        // tile are listed.
        for (int x = -31; x < -16; x++)
        {
            for (int y = -4; y < 20; y++)
            {
                string tile = scene.farm.GetTile(new Vector3Int(x, y, 0)).name;
                if (tile != "grass") tiles.Add($"({x}, {y}) {tile}");
            }
        }
        Console.WriteLine("farm: " + string.Join(", ", tiles));
        Console.WriteLine("plants: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Plant>().Select(p => $"{p.GetComponent<SpriteRenderer>().sprite.name} at ({p.transform.position.x}, {p.transform.position.y})")));
        if (scene.windows.tools.activeSelf) Console.WriteLine("toolbar: tool 0 hoe, 1 water, 3 hand; seed " + string.Join(", ", scene.seeds.Keys));
        if (scene.windows.inventory.activeSelf) Console.WriteLine("inventory: " + Slots(scene.inventory.slotsUI));
        if (scene.windows.store.activeSelf)
        {
            SellSlot[] orders = scene.Orders();
            for (int i = 0; i < orders.Length; i++)
            {
                Console.WriteLine($"order {i + 1}: {Slots(orders[i].items)} for {orders[i].rewardText.text}");
            }
        }
    }

    static string Slots(List<ItemUI> slots)
    {
        // Each slot is shown as its sprite name and count text, for example tomato x1.
        return string.Join(", ", slots.Select(slot => slot.itemImage.sprite.name + " x" + slot.count.text));
    }
}
