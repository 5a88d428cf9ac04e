/*
 * Refills the store every 120 seconds by calling StoreManager.Generate seven times, and completes
 * a purchase when a SellSlot is clicked. CanBuy checks the player holds enough of every requested
 * item; Buy then subtracts the counts, syncs the inventory slots, removes emptied stacks and adds
 * the order's reward to the player's level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    public StoreManager store;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StoreGenerate());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator StoreGenerate() 
    {
        while (true) 
        {
            for (int i = 0; i < 7; i++)
            {
                store.Generate();
            }
            yield return new WaitForSeconds(120);
        }
    }

    public void Buy(SellSlot sell) 
    {
        Player player = FindObjectOfType<Player>();
        int index = 0;
        // The name searches below rely on CanBuy having found every requested name.
        if (CanBuy(sell))
        {
            foreach (ItemUI item in sell.items)
            {
                index = 0;
                while (player.items[index].name != item.item.name)
                {
                    index++;
                }
                player.items[index].count -= item.item.count;
            }
            // GetComponent means this Store must share its GameObject with the GameManager.
            GameManager manager = GetComponent<GameManager>();
            for (int i = 0; i < player.items.Count; i++)
            {
                // Uses index i in both lists, so slotsUI must be in the same order as
                // player.items; i-- rechecks the entry shifted into a removed stack's place.
                manager.invUI.slotsUI[i].item.count = player.items[i].count;
                if (player.items[i].count == 0) 
                {
                    player.items.RemoveAt(i);
                    Destroy(manager.invUI.slotsUI[i].gameObject);
                    manager.invUI.slotsUI.RemoveAt(i);
                    i--;
                }
            }
            // Removing the collider first stops further clicks during the 0.25 second delay.
            Destroy(sell.GetComponent<Collider>());
            Destroy(sell.gameObject, 0.25f);
            player.level += sell.reward;
        }
        else 
        {
            return;
        }
    }

    bool CanBuy(SellSlot sell) 
    {
        Player player = FindObjectOfType<Player>();
        int index = 0;
        foreach (ItemUI item in sell.items)
        {
            index = 0;
            if (player.items.Count == 0)
            {
                return false;
            }
            while (player.items[index].name != item.item.name)
            {
                index++;
                if (index >= player.items.Count) 
                {
                    return false;
                }
            }
            if (player.items[index].count < item.item.count)
            {
                return false;
            }
        }
        return true;
    }
}
