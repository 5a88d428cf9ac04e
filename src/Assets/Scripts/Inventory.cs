/*
 * Keeps the player's item list merged by name: UpdateInv adds a matching item's count to the
 * existing entry, otherwise NewItem appends a copy.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateInv(Item item) 
    {
        int index = -1;
        for (int i = 0; i < player.items.Count; i++) 
        {
            if (player.items[i].name == item.name) 
            {
                index = i;
                break;
            }
        }
        if (index != -1) 
        {
            player.items[index].count += item.count;
        } 
        else 
        {
            NewItem(item);
        }
    }

    public void NewItem(Item item) 
    {
        // Stores a copy, so this entry and the Item handed to InventoryUI.UpdateSlots keep
        // separate counts.
        player.items.Add(new Item { count = item.count, name = item.name, sprite = item.sprite });
    }
}
