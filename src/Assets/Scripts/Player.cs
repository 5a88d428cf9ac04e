using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// UpdateTool casts a UI index to this enum: 0 hoe, 1 water, 2 seed, 3 hand. Reordering changes
    /// what each index selects.
    /// </summary>
    public enum tools { hoe, water, seed, hand }; 
    public tools tool = tools.hand;
    public GameObject handheldObject;
    public List<Item> items;
    public GameManager manager;
    public int level = 0;

    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateTool(int toolIndex) 
    {
        tool = (tools) toolIndex;
        
    }

    public void UpdateSeed(GameObject seed) 
    {
        tool = tools.seed;
        // Its Seed component supplies the plant prefab, and its SpriteRenderer supplies the cursor
        // sprite.
        handheldObject = seed;
    }

}
