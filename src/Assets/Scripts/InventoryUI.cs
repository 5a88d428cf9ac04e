/*
 * Mirrors the inventory as UI slots, one per item name: UpdateSlots adds to a matching slot's
 * count and refreshes it, otherwise NewSlot clones the example object under slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryUI : MonoBehaviour
{
    public List<ItemUI> slotsUI = new List<ItemUI>();
    public GameObject example;
    public GameObject slots;
    Player player;
    
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    public void UpdateSlots(Item item)
    {
        int index = -1;
        for (int i = 0; i < slotsUI.Count; i++)
        {
            if (slotsUI[i].item.name == item.name)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            slotsUI[index].item.count += item.count;
            slotsUI[index].UpdateStats();
        }
        else
        {
            NewSlot(item);
        }
    }

    public void NewSlot(Item item) 
    {
        GameObject slot = Instantiate(example, slots.transform);
        ItemUI itemUI = slot.GetComponent<ItemUI>();
        // Keeps the caller's Item itself rather than a copy; Store.Buy later writes player counts
        // into these slots by index, relying on slotsUI and player.items having the same order.
        itemUI.item = item;
        itemUI.UpdateStats();
        slotsUI.Add(itemUI);
    }
}
