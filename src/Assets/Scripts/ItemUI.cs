using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour
{
    public Text count;
    public Image itemImage;
    public Item item;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame so count changes made straight to item, as Store.Buy does, show
        // up.
        UpdateStats();
    }

    public void UpdateStats() 
    {
        count.text = item.count.ToString();
        itemImage.sprite = item.sprite;
    }
}
