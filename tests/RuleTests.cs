/*
 * Drives a farm scene through clicks, seed choices, store sales and save round trips, then checks
 * tiles, plants, level and inventory against the rules. Most actions are followed by scene.Run(n)
 * before the asserts, so their effects have landed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// The rules and error paths that the jobs rest on, and the slips mended.
public class RuleTests : FarmTest
{
    [Fact]
    public void WrongToolSecondSeedOrUnripePlantChangesNothing()
    {
        Click(1, -30.5f, 0.5f);
        Assert.Equal("grass", Tile(-30.5f, 0.5f));
        Click(0, -30.5f, 0.5f);
        scene.player.UpdateSeed(scene.seeds["carrot"]);
        scene.Click(-30.5f, 0.5f);
        Click(1, -30.5f, 0.5f);
        Click(0, -30.5f, 0.5f);
        Assert.Equal("watered soil", Tile(-30.5f, 0.5f));
        Assert.Empty(Plants());

        // Sowing potato onto the carrot's tile must leave the single carrot, as checked below.
        Vector3 point = Sow("carrot");
        scene.player.UpdateSeed(scene.seeds["potato"]);
        scene.Click(point.x, point.y);
        scene.Run(5);
        // After five steps the carrot is still unripe, so this click yields no item, and the plant
        // and the watered soil stay.
        Click(3, point.x, point.y);
        scene.Run(1);
        Assert.Equal("carrot", Assert.Single(Plants()).name);
        Assert.Empty(scene.player.items);
        Assert.Equal("watered soil", Tile(point.x, point.y));
    }

    [Fact]
    public void OrderTheInventoryCannotFillChangesNothing()
    {
        scene.windows.OpenStore();
        scene.Run(1);
        SellSlot order = scene.Orders()[0];
        // One each of four crops cannot fill the first order, so the sale is refused: level stays
        // 0, the slot keeps its collider and all four items remain.
        Grow(new Dictionary<string, int> { { "carrot", 1 }, { "potato", 1 }, { "tomato", 1 }, { "wheat", 1 } });
        scene.Sell(order);
        scene.Run(1);
        Assert.Equal(0, scene.player.level);
        Assert.NotNull(order.GetComponent<Collider>());
        Assert.Equal(4, scene.player.items.Count(i => i.count == 1));
    }

    [Fact]
    public void SaveFileHoldingAnotherTypeIsRefused()
    {
        using (FileStream file = File.Create(Application.persistentDataPath + "/player.bruh"))
        {
            // A save holding a List<int> in place of the player's data must make Load throw.
            new BinaryFormatter().Serialize(file, new List<int> { 1 });
        }
        Assert.Throws<SerializationException>(() => SaveLoad.Load(scene.player));
    }

    [Fact]
    public void RestoredRipePlantIsHarvestedOnceAndSavesNoDestroyedPlants()
    {
        Vector3 first = Sow("carrot");
        Sow("carrot");
        scene.Run(10);
        scene.manager.Save();
        // The round trip restores two ripe carrots; harvesting one must give exactly one carrot
        // and turn its tile back to grass, and a second round trip must not bring that plant back.
        scene.manager.Load();
        scene.Run(1);
        Click(3, first.x, first.y);
        scene.Run(1);
        Assert.Equal(1, Count("carrot"));
        Assert.Single(Plants());
        Assert.Equal("grass", Tile(first.x, first.y));
        scene.manager.Save();
        scene.manager.Load();
        scene.Run(1);
        Assert.Single(Plants());
    }

    [Fact]
    public void HarvestAfterASaleAddsExactlyOne()
    {
        scene.windows.OpenStore();
        scene.Run(1);
        SellSlot order = scene.Orders()[0];
        Dictionary<string, int> produce = Asked(order);
        string extra = order.items[0].item.name;
        // One more of the first ordered item than the order asks for leaves exactly one after the
        // sale, so the next harvest must raise it to two, shown in the first slot.
        produce[extra]++;
        Grow(produce);
        scene.Sell(order);
        scene.Run(1);
        Assert.Equal(1, Count(extra));
        Grow(new Dictionary<string, int> { { extra, 1 } });
        Assert.Equal(2, Count(extra));
        Assert.Equal("2", scene.inventory.slotsUI[0].count.text);
    }
}
