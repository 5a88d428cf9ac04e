/*
 * Leaves exactly one of the inventory, store and tools panels active after any call; Close returns
 * to the tools panel.
 */
using UnityEngine;

public class UIWindows : MonoBehaviour
{
    public GameObject inventory;
    public GameObject tools;
    public GameObject store;

    // Start is called before the first frame update
    void Start()
    {
        // The game begins with only the tools panel shown.
        Close();
    }

    public void OpenInventory() 
    {
        inventory.SetActive(true);
        store.SetActive(false);
        tools.SetActive(false);
    }

    public void OpenStore() 
    {
        store.SetActive(true);
        inventory.SetActive(false);
        tools.SetActive(false);
    }

    public void Close() 
    {
        store.SetActive(false);
        inventory.SetActive(false);
        tools.SetActive(true);
    }

}
