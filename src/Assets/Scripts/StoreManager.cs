/*
 * Keeps at most slotLimit sell slots on screen, dropping the oldest before adding a new one cloned
 * from slotExample.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    public GameObject slotExample;
    public GameObject slots;
    public List<SellSlot> sellSlots = new List<SellSlot>();
    Player player;
    public int slotLimit = 6;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    public void Generate() 
    {
        // Drops slots that destroyed themselves after their 120-second life; Unity's destroyed
        // objects compare equal to null.
        sellSlots.RemoveAll(slot => slot == null);
        if (sellSlots.Count >= slotLimit)
        {
            Destroy(sellSlots[0].gameObject);
            sellSlots.RemoveAt(0);
        }
        GameObject sellSlot = Instantiate(slotExample, slots.transform);
        sellSlots.Add(sellSlot.GetComponent<SellSlot>());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
