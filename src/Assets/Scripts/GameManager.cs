/*
 * Runs the farm plot. While the left mouse button is held, each frame turns the pointed soil cell
 * from grass to tilled to watered, plants the held seed on watered soil, or harvests a ripe plant
 * into the inventory. Placed plants are tracked in two parallel lists, plants and plantsVec, which
 * must stay index-aligned because harvesting finds a plant by its cell and removes both entries at
 * the same index. Load clears plants and inventory slots, and LoadCor then rebuilds tiles, plants
 * and items from the saved PlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class GameManager : MonoBehaviour
{
    public Tilemap soil;
    public TileBase grass;
    public TileBase unwateredSoil;
    public TileBase wateredSoil;
    public Player player;
    public InventoryUI invUI;
    /// <summary>
    /// Cell of each plant in plants, at the same index.
    /// </summary>
    public List<Vector3Int> plantsVec = new List<Vector3Int>();
    public List<Plant> plants = new List<Plant>();
    public Plant[] prefabs;
    public float growSpeedScale = 1;
    
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        Cursor.visible = false;
        prefabs = Resources.LoadAll<Plant>("Prefabs/Plants");
        StartCoroutine(LoadCor());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0)) 
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3Int vecPos = soil.WorldToCell(mousePosition);
            vecPos = new Vector3Int(vecPos.x, vecPos.y, 0);
            TileBase tile = soil.GetTile(vecPos);
            // tile is read once before these checks, so one frame advances a cell at most one step
            // and a newly hoed cell is not also watered in the same frame.
            if (tile == grass && player.tool == Player.tools.hoe) { soil.SetTile(vecPos, unwateredSoil); }
            if (tile == unwateredSoil && player.tool == Player.tools.water) { soil.SetTile(vecPos, wateredSoil); }
            if (tile == wateredSoil) { 
                if (player.tool == Player.tools.seed)
                    if (plantsVec.IndexOf(vecPos) < 0) {
                    // Offsets by half a cell so the plant sits at the cell centre; LoadCor maps
                    // that position back to its cell with WorldToCell.
                    GameObject plant = Instantiate(player.handheldObject.GetComponent<Seed>().plant, vecPos + new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
                    plants.Add(plant.GetComponent<Plant>());
                    plantsVec.Add(vecPos);
                    }
                if (player.tool == Player.tools.hand) 
                {
                    int i = plantsVec.IndexOf(vecPos);
                    if (i != -1 && plants[i].CanTake())
                    {
                        Item item = new Item{name = plants[i].name, sprite = plants[i].GetComponent<SpriteRenderer>().sprite, count = 1 };
                        player.GetComponent<Inventory>().UpdateInv(item);
                        invUI.UpdateSlots(item);
                        // A harvested cell reverts to grass, so it must be hoed and watered again
                        // before replanting.
                        soil.SetTile(vecPos, grass);
                        Destroy(plants[i].gameObject);
                        plants.RemoveAt(i);
                        plantsVec.RemoveAt(i);
                    }
                }
            }
        }
    }

    public void Save() 
    {
        SaveLoad.Save(player);
    }
    public void Load() 
    {
        ClearGame();
        StartCoroutine(LoadCor());
    }

    IEnumerator LoadCor() 
    {
        // Waits one frame so every Start, such as Inventory's lookup of its Player, has run before
        // the inventory is filled.
        yield return null;
        PlayerData data = SaveLoad.Load(player);
        if (data == null) yield break;
        player.level = data.level;
        int countX = 0;
        int countY = 0;
        // Walks the same 15 by 24 block as PlayerData, x from -31 to -17 and y from -4 to 19, with
        // countY never reset, so cell (-30, -4) reads tiles[1, 24]; a stored -1 leaves the tile as
        // it is.
        for (int x = -31; x < -16; x++)
        {
            for (int y = -4; y < 20; y++)
            {
                Vector3Int pos = new Vector3Int(x, y, 0);
                if (data.tiles[countX,countY] == 0) soil.SetTile(pos, grass);
                if (data.tiles[countX, countY] == 1) soil.SetTile(pos, unwateredSoil);
                if (data.tiles[countX, countY] == 2) soil.SetTile(pos, wateredSoil);
                countY++;
            }
            countX++;
        }
        foreach (PlayerData.plant plant in data.plants)
        {
            countX = 0;
            // Finds the prefab whose name field matches the saved name by linear search.
            while (plant.name != prefabs[countX].name) { countX++; }
            GameObject go = Instantiate(prefabs[countX].gameObject, new Vector3(plant.position[0], plant.position[1], plant.position[2]), Quaternion.identity);
            plantsVec.Add(soil.WorldToCell(go.transform.position));
            Plant planty = go.GetComponent<Plant>();
            plants.Add(planty);
            // Setting curStage before the plant's Start runs lets its Grow coroutine continue from
            // the saved stage.
            planty.curStage = plant.stage;
        }
        foreach (PlayerData.item i in data.items) 
        {
            countX = 0;
            while (i.name != prefabs[countX].name) { countX++; }
            Sprite sprite = prefabs[countX].GetComponent<SpriteRenderer>().sprite;
            Item item = new Item();
            item.count = i.count;
            item.name = i.name;
            item.sprite = sprite;
            player.GetComponent<Inventory>().UpdateInv(item);
            invUI.UpdateSlots(item);
        }
    }

    void ClearGame() 
    {
        foreach(ItemUI itemUI in invUI.slotsUI) 
        {
            Destroy(itemUI.gameObject);
        }
        Plant[] list = FindObjectsOfType<Plant>();
        foreach (Plant plant in list)
        {
            Destroy(plant.gameObject);
        }
        player.items.Clear();
        invUI.slotsUI.Clear();
        plants.Clear();
        plantsVec.Clear();

    }
}
