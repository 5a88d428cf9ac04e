/*
 * Builds one store order of random plants with counts and a reward, removes itself after 120
 * seconds, and on click asks Store to buy it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SellSlot : MonoBehaviour
{
    public GameObject itemExample;
    public GameObject slots;
    public int reward;
    public Text rewardText;
    public List<ItemUI> items;
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        rewardText = GetComponentInChildren<Text>();
        player = FindObjectOfType<Player>();
        Generate();
        Destroy(gameObject, 120);
    }

    void Generate() 
    {
        // Random.Range with ints excludes the upper bound, so at level 100 sum is 12 plus -5 to 4.
        int sum = 10 + player.level / 50 + Random.Range(-5,5);
        List<Plant> plants = new List<Plant>();
        foreach(Plant plant in player.manager.prefabs) 
        {
            plants.Add(plant);
        }
        while (sum > 0 && plants.Count > 0) 
        {
            int rand = Random.Range(0, plants.Count);
            ItemUI itemUI = Instantiate(itemExample, slots.transform).GetComponent<ItemUI>();
            Item item = new Item();
            item.name = plants[rand].name;
            item.sprite = plants[rand].GetComponent<SpriteRenderer>().sprite;
            if (plants.Count == 1) 
            {
                item.count = 1;
            }
            else 
            {
                // Each plant is drawn once; for example sum 12 with three prefabs might give 7,
                // leaving 5, then 5, ending at sum 0.
                item.count = sum <= 5 ? sum : Random.Range(5, sum);
            }
            itemUI.item = item;
            itemUI.UpdateStats();
            items.Add(itemUI);
            plants.RemoveAt(rand);
            sum -= item.count;
        }

        int count = 0;
        foreach(ItemUI i in items) 
        {
           // Earlier items weigh more: counts 7 and 5 give 7*2 + 5*1 = 19.
           reward += i.item.count * (items.Count - count); 
            count++;
        }
        rewardText.text = reward.ToString();
    }

    private void OnMouseDown()
    {
        FindObjectOfType<Store>().Buy(this);
    }

}
