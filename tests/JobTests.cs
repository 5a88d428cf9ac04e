/*
 * Plays the game's jobs as the example host does and checks the outcome: the first frames, the
 * cursor, tilling and sowing, growth, harvest, the store's orders and rewards, selling, saving,
 * loading and the panels. Each test gets a fresh scene, one second in, from FarmTest and drives it
 * through Scene's clicks and runs and FarmTest's sowing and growing helpers. Waits are sized from
 * Scene.Build's stage times of 4 + i seconds, carrot 4 up to wheat 7, at 50 frames a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, played as the example plays it.
public class JobTests : FarmTest
{
    [Fact]
    public void StartHidesCursorLoadsPlantsShowsToolbarAndPlacesSixOrders()
    {
        Assert.False(Cursor.visible);
        Assert.Equal(Scene.plantNames, scene.manager.prefabs.Select(p => p.name).OrderBy(n => n));
        Assert.True(scene.windows.tools.activeSelf);
        Assert.False(scene.windows.inventory.activeSelf);
        Assert.False(scene.windows.store.activeSelf);
        // Six orders exist even with the store panel closed; Orders() would find none here because
        // it sees active objects only.
        Assert.Equal(6, scene.storeManager.sellSlots.Count);
    }

    [Fact]
    public void CursorFollowsMouseWithToolOrSeedSprite()
    {
        Input.mousePosition = new Vector3(-20, 5, 0);
        scene.player.UpdateTool(0);
        scene.Run(0.1f);
        Assert.Equal("hoe", scene.cursor.sprite.name);
        Assert.Equal(-20, scene.cursor.transform.position.x);
        scene.player.UpdateSeed(scene.seeds["potato"]);
        scene.Run(0.1f);
        Assert.Equal("potato seed", scene.cursor.sprite.name);
    }

    [Fact]
    public void HoeWaterAndSeedTurnGrassIntoAPlantAtTheCellsCentre()
    {
        // Tilemap cells floor the point: (-25.3, 2.8) lies in cell (-26, 2), whose centre (-25.5,
        // 2.5) is where the plant must appear.
        Click(0, -25.3f, 2.8f);
        Assert.Equal("soil", Tile(-25.3f, 2.8f));
        Click(1, -25.3f, 2.8f);
        Assert.Equal("watered soil", Tile(-25.3f, 2.8f));
        scene.player.UpdateSeed(scene.seeds["carrot"]);
        scene.Click(-25.3f, 2.8f);
        Plant plant = Assert.Single(Plants());
        Assert.Equal("carrot", plant.name);
        Assert.Equal(-25.5f, plant.transform.position.x);
        Assert.Equal(2.5f, plant.transform.position.y);
    }

    [Fact]
    public void PlantShowsEachStageAfterItsTime()
    {
        Sow("carrot");
        // For carrot's 4-second stages, the sprite is checked one second after sowing, then again
        // at five and at nine seconds.
        scene.Run(1);
        Plant plant = Object.FindObjectOfType<Plant>();
        Assert.Equal("carrot seedling", Shown(plant));
        scene.Run(4);
        Assert.Equal("carrot sprout", Shown(plant));
        scene.Run(4);
        Assert.Equal("carrot", Shown(plant));
    }

    [Fact]
    public void HandOnRipePlantPutsItIntoTheInventory()
    {
        Vector3 point = Sow("tomato");
        // Fifteen seconds outlasts two 6-second tomato stages.
        scene.Run(15);
        Click(3, point.x, point.y);
        scene.Run(1);
        Assert.Equal(1, Count("tomato"));
        ItemUI slot = Assert.Single(scene.inventory.slotsUI);
        Assert.Equal("tomato", slot.itemImage.sprite.name);
        Assert.Equal("1", slot.count.text);
        Assert.Empty(Plants());
        Assert.Equal("grass", Tile(point.x, point.y));
    }

    [Fact]
    public void StoreShowsOrdersWithTheirRewardAndReplacesThemEvery120Seconds()
    {
        scene.windows.OpenStore();
        scene.Run(1);
        SellSlot[] first = scene.Orders();
        Assert.Equal(6, first.Length);
        foreach (SellSlot order in first)
        {
            Assert.InRange(order.items.Sum(i => i.item.count), 5, 14);
            // The reward weights each count by its distance from the end of the list: counts 3
            // then 2 give 3 × 2 + 2 × 1 = 8.
            Assert.Equal(order.items.Select((i, n) => i.item.count * (order.items.Count - n)).Sum(), order.reward);
            Assert.Equal(order.reward.ToString(), order.rewardText.text);
        }
        // The store was opened at one second and the run has reached two, so the orders are
        // unchanged at 112 seconds of game time and all new by 122.
        scene.Run(110);
        Assert.Equal(first, scene.Orders());
        scene.Run(10);
        Assert.Equal(6, scene.storeManager.sellSlots.Count);
        Assert.Equal(6, scene.Orders().Length);
        Assert.Empty(scene.Orders().Intersect(first));
        scene.manager.prefabs = scene.manager.prefabs.Take(1).ToArray();
        scene.storeManager.Generate();
        scene.Run(1);
        Assert.Equal(1, scene.storeManager.sellSlots.Last().reward);
    }

    [Fact]
    public void SellingAnOrderTakesItsItemsAndRaisesTheLevel()
    {
        scene.windows.OpenStore();
        scene.Run(1);
        SellSlot order = scene.Orders()[0];
        // Grows exactly the items the first order asks for, so the sale empties the inventory.
        Grow(Asked(order));
        scene.Sell(order);
        scene.Run(1);
        Assert.Equal(order.reward, scene.player.level);
        Assert.Equal(order.reward.ToString(), scene.level.text);
        Assert.Empty(scene.player.items);
        Assert.Empty(scene.inventory.slotsUI);
        Assert.DoesNotContain(order, scene.Orders());
    }

    [Fact]
    public void SaveWritesLevelTilesPlantsAndItems()
    {
        Grow(new Dictionary<string, int> { { "wheat", 2 } });
        // After the two wheat cells, the next free cell is the third, centred at (-28.5, -3.5).
        Vector3 potato = Sow("potato");
        scene.player.level = 7;
        scene.manager.Save();
        PlayerData data = SaveLoad.Load(scene.player);
        Assert.Equal(7, data.level);
        Assert.Equal(1, data.tiles.Cast<int>().Count(t => t == 2));
        PlayerData.plant plant = Assert.Single(data.plants);
        Assert.Equal("potato", plant.name);
        // The potato was saved at its first stage and at the exact point clicked, which Sow always
        // places at a cell centre.
        Assert.Equal(0, plant.stage);
        Assert.Equal(new float[] { potato.x, potato.y, 0 }, plant.position);
        PlayerData.item item = Assert.Single(data.items);
        Assert.Equal("wheat", item.name);
        Assert.Equal(2, item.count);
    }

    [Fact]
    public void LoadClearsTheGameAndRestoresTheSave()
    {
        Grow(new Dictionary<string, int> { { "carrot", 1 } });
        Vector3 wheat = Sow("wheat");
        // Eight seconds passes one of wheat's 7-second stages but not two, so the save holds a
        // sprout.
        scene.Run(8);
        scene.manager.Save();
        // Changes made after the save that Load must undo: a harvested potato and a hoed cell.
        Grow(new Dictionary<string, int> { { "potato", 1 } });
        Click(0, -20.5f, 10.5f);
        scene.manager.Load();
        scene.Run(1);
        Assert.Equal("grass", Tile(-20.5f, 10.5f));
        Assert.Equal("watered soil", Tile(wheat.x, wheat.y));
        Assert.Equal("wheat sprout", Shown(Assert.Single(Plants())));
        ItemUI slot = Assert.Single(scene.inventory.slotsUI);
        Assert.Equal("carrot", slot.itemImage.sprite.name);
        Assert.Equal("1", slot.count.text);

        scene = Scene.Build();
        scene.Run(1);
        Assert.Equal("wheat sprout", Shown(Object.FindObjectOfType<Plant>()));
        Assert.Equal(1, Count("carrot"));
    }

    [Fact]
    public void ButtonsShowOnePanelAndTheSlidingPanelFollowsTheMouse()
    {
        UIWindows windows = scene.windows;
        windows.OpenInventory();
        Assert.True(windows.inventory.activeSelf && !windows.store.activeSelf && !windows.tools.activeSelf);
        windows.OpenStore();
        Assert.True(windows.store.activeSelf && !windows.inventory.activeSelf && !windows.tools.activeSelf);
        windows.Close();
        Assert.True(windows.tools.activeSelf && !windows.inventory.activeSelf && !windows.store.activeSelf);
        RectTransform panel = scene.window.GetComponent<RectTransform>();
        scene.window.gameObject.SendMessage("OnMouseEnter");
        // One second of frames carries the panel to openPos; leaving brings it back to closePos.
        scene.Run(1);
        Assert.Equal(0, panel.anchoredPosition.y);
        scene.window.gameObject.SendMessage("OnMouseExit");
        scene.Run(1);
        Assert.Equal(-100, panel.anchoredPosition.y);
    }
}
