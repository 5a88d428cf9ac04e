// Plays the part of Unity's scene and prefabs: builds the game's objects, wires them as the scene would, and does
// what the mouse and the buttons do. Art is blank placeholder sprites named after what they show.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Holds the objects that the host and the tests reach into once Build has wired them.
/// </summary>
public class Scene
{
    /// <summary>
    /// Fifty frames to a second, so Run(1) steps 50 times.
    /// </summary>
    public const float frameTime = 0.02f;
    /// <summary>
    /// Index i sets the stage time to 4 + i seconds: carrot 4, potato 5, tomato 6, wheat 7. The
    /// names are already in alphabetical order, which a test relies on when it sorts the loaded
    /// names.
    /// </summary>
    public static readonly string[] plantNames = { "carrot", "potato", "tomato", "wheat" };

    public GameManager manager;
    public Player player;
    public Tilemap farm;
    public UIWindows windows;
    public InventoryUI inventory;
    public StoreManager storeManager;
    public Text level;
    public SpriteRenderer cursor;
    public Window window;
    public Dictionary<string, GameObject> seeds = new Dictionary<string, GameObject>();

    public static Scene Build()
    {
        // Clears the static engine state first, so a second Build, as a test does, starts from an
        // empty scene with only this build's prefabs.
        FrameLoop.Reset();
        Scene scene = new Scene();
        new GameObject("Main Camera").AddComponent<Camera>();
        // Prefabs are assets, not scene objects: an inactive holder keeps them from being found, started or updated.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        scene.farm = new GameObject("Farm").AddComponent<Tilemap>();
        TileBase grass = new TileBase { name = "grass" };
        // Grass on x from -31 to -17 and y from -4 to 19, 360 cells that Program.Print walks and
        // FarmTest sows into.
        for (int x = -31; x < -16; x++)
        {
            for (int y = -4; y < 20; y++)
            {
                scene.farm.SetTile(new Vector3Int(x, y, 0), grass);
            }
        }

        GameObject canvas = new GameObject("Canvas");
        GameObject tools = Child("Tools", canvas);
        GameObject inventoryPanel = Child("Inventory", canvas);
        GameObject storePanel = Child("Store", canvas);
        for (int i = 0; i < plantNames.Length; i++)
        {
            string name = plantNames[i];
            // Under the inactive holder, so the prefab itself is never started or updated.
            GameObject prefab = Child(name, prefabs);
            Plant plant = prefab.AddComponent<Plant>();
            plant.name = name;
            foreach (string stage in new string[] { name + " seedling", name + " sprout", name })
            {
                // Each stage of plant i gets 4 + i seconds; the last stage's sprite carries the
                // plant's own name, which is how the tests tell a ripe plant.
                plant.growStages.Add(new GrowStage { sprite = new Sprite { name = stage }, timeToGrow = 4 + i });
            }
            prefab.AddComponent<SpriteRenderer>().sprite = plant.growStages[2].sprite;
            // Resources.LoadAll on Prefabs/Plants returns these in the order they are added.
            Resources.Add("Prefabs/Plants", prefab);

            // Seed buttons sit under the Tools panel, so they drop out of FindObjectsOfType
            // whenever that panel is hidden.
            GameObject seed = Child(name + " seed", tools);
            seed.AddComponent<Seed>().plant = prefab;
            seed.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + " seed" };
            scene.seeds[name] = seed;
        }

        // One slot prefab serves both the inventory and the items of every order.
        GameObject slot = Child("Slot", prefabs);
        ItemUI itemUI = slot.AddComponent<ItemUI>();
        itemUI.count = slot.AddComponent<Text>();
        itemUI.itemImage = slot.AddComponent<Image>();
        scene.inventory = inventoryPanel.AddComponent<InventoryUI>();
        scene.inventory.example = slot;
        scene.inventory.slots = Child("Slots", inventoryPanel);

        GameObject order = Child("Order", prefabs);
        SellSlot sellSlot = order.AddComponent<SellSlot>();
        order.AddComponent<Text>();
        order.AddComponent<Collider>();
        sellSlot.itemExample = slot;
        sellSlot.slots = Child("Items", order);
        scene.storeManager = storePanel.AddComponent<StoreManager>();
        scene.storeManager.slotExample = order;
        scene.storeManager.slots = Child("Orders", storePanel);

        scene.windows = canvas.AddComponent<UIWindows>();
        scene.windows.tools = tools;
        scene.windows.inventory = inventoryPanel;
        scene.windows.store = storePanel;
        GameObject levelText = Child("Level", canvas);
        scene.level = levelText.AddComponent<Text>();
        levelText.AddComponent<LevelText>();
        GameObject window = Child("Window", canvas);
        // The panel starts at its closed position, the same as closePos.
        window.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);
        scene.window = window.AddComponent<Window>();
        scene.window.openPos = new Vector2(0, 0);
        scene.window.closePos = new Vector2(0, -100);

        GameObject cursor = new GameObject("Cursor");
        scene.cursor = cursor.AddComponent<SpriteRenderer>();
        CursorManager cursorManager = cursor.AddComponent<CursorManager>();
        cursorManager.hoe = new Sprite { name = "hoe" };
        cursorManager.water = new Sprite { name = "water" };
        // Blank sprites named for each tool; that name is what Program.Print shows for the cursor.
        cursorManager.hand = new Sprite { name = "hand" };

        GameObject player = new GameObject("Player");
        scene.player = player.AddComponent<Player>();
        player.AddComponent<Inventory>();

        GameObject manager = new GameObject("GameManager");
        scene.manager = manager.AddComponent<GameManager>();
        scene.manager.soil = scene.farm;
        scene.manager.grass = grass;
        scene.manager.unwateredSoil = new TileBase { name = "soil" };
        scene.manager.wateredSoil = new TileBase { name = "watered soil" };
        scene.manager.player = scene.player;
        scene.manager.invUI = scene.inventory;
        // The Store component joins the GameManager object and points at the store panel's
        // manager.
        manager.AddComponent<Store>().store = scene.storeManager;
        return scene;
    }

    /// <summary>
    /// The child is created active, so it counts as active in the hierarchy only while its parent
    /// is.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public void Run(float seconds)
    {
        // Rounds to the nearest whole frame: 1 second gives 50, 0.1 gives 5, and 0.009 gives 0.95
        // and so 0; the added half also keeps 1 / 0.02 from truncating to 49 if the float division
        // lands just below 50. A negative time runs nothing.
        for (int frame = 0; frame < (int)(seconds / frameTime + 0.5f); frame++)
        {
            FrameLoop.Step(frameTime);
        }
    }

    // The mouse at (x, y) with the left button held for one frame.
    public void Click(float x, float y)
    {
        // The button is down for exactly one frame, so GetMouseButton(0) answers true only during
        // that Step.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.leftButton = true;
        FrameLoop.Step(frameTime);
        Input.leftButton = false;
    }

    // The orders on show; clicking one sends OnMouseDown while it still has its collider.
    public SellSlot[] Orders()
    {
        // Only orders in an active hierarchy are found, so this is empty while the store panel is
        // closed; they come in the order their objects were created.
        return Object.FindObjectsOfType<SellSlot>();
    }

    public void Sell(SellSlot order)
    {
        if (order.GetComponent<Collider>() != null) order.gameObject.SendMessage("OnMouseDown");
    }
}
