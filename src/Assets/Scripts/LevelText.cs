using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour
{
    Text text;
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Level only rises through sell-slot rewards.
        text.text = player.level.ToString();
    }
}
