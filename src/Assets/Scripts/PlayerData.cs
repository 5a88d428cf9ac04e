/*
 * Snapshot of the game for saving: the constructor reads tile codes from a fixed block of the soil
 * map, each placed plant's name, stage and position, and each inventory item's name and count,
 * from the Player and its GameManager.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public int[,] tiles;
    public int level;
    public plant[] plants;
    public item[] items;
    [System.Serializable]
    public class plant 
    {
        public string name;
        public int stage;
        public float[] position;
    }
    [System.Serializable]
    public class item 
    {
        public string name;
        public int count;
    }

    public PlayerData(Player player) 
    {
        level = player.level;
        // Only tiles[0..14, 0..359] get written, because countY is not reset between columns;
        // GameManager.LoadCor reads them back with the same counters.
        tiles = new int[640, 640];
        int countX = 0;
        int countY = 0;
        for (int x = -31; x < -16; x++)
        {
            for (int y = -4; y < 20; y++)
            {
                // -1 marks a cell holding none of the three known tiles.
                tiles[countX, countY] = -1;
                Vector3Int pos = new Vector3Int(x, y, 0);
                if (player.manager.soil.GetTile(pos) == player.manager.grass) tiles[countX, countY] = 0;
                else if (player.manager.soil.GetTile(pos) == player.manager.unwateredSoil) tiles[countX, countY] = 1;
                else if (player.manager.soil.GetTile(pos) == player.manager.wateredSoil) tiles[countX, countY] = 2;
                countY++;
            }
            countX++;
        }

        countX = 0;
        plants = new plant[player.manager.plants.Count];
        foreach (Plant i in player.manager.plants) 
        {
            plants[countX] = new plant();
            plants[countX].name = i.name;
            plants[countX].stage = i.curStage;
            plants[countX].position = new float[3];
            plants[countX].position[0] = i.transform.position.x;
            plants[countX].position[1] = i.transform.position.y;
            plants[countX].position[2] = i.transform.position.z;
            countX++;
        }

        countX = 0;
        // Only name and count are kept; on load the sprite comes from the plant prefab with the
        // same name.
        items = new item[player.items.Count];
        foreach (Item i in player.items) 
        {
            items[countX] = new item();
            items[countX].name = i.name;
            items[countX].count = i.count;
            countX++;
        }
    }

}
