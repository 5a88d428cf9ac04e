/*
 * Moves this sprite to the mouse position every frame and swaps its sprite to match the player's
 * current tool, standing in for the system cursor that GameManager hides. For seeds it shows the
 * sprite of Player.handheldObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CursorManager : MonoBehaviour
{
    public Sprite hoe;
    public Sprite water;
    public Sprite hand;
    public Sprite[] seeds;
    SpriteRenderer renderer;
    Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        renderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Drops the z that ScreenToWorldPoint carries from the camera, so the cursor sits on the z
        // = 0 plane.
        transform.position = new Vector3(mousePosition.x, mousePosition.y, 0);
        StartCoroutine(UpdateSprite());
    }

    public IEnumerator UpdateSprite() 
    {
        switch (player.tool)
        {
            case Player.tools.hand:
                renderer.sprite = hand; break;
            case Player.tools.hoe:
                renderer.sprite = hoe; break;
            case Player.tools.water:
                renderer.sprite = water; break;
            default:
                // Among the named tools only seed reaches here, so handheldObject must hold the
                // seed set by Player.UpdateSeed.
                renderer.sprite = player.handheldObject.GetComponent<SpriteRenderer>().sprite; break;
        }
        yield return null;
    }

}
