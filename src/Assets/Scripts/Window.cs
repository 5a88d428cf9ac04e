/*
 * Slides a UI panel to openPos while the mouse is over it and back to closePos when it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window : MonoBehaviour
{
    public Vector2 openPos;
    public Vector2 closePos;
    RectTransform pos;

    private void Start()
    {
        pos = GetComponent<RectTransform>();
    }

    private void OnMouseEnter()
    {
        // Stops the other slide first so two Move loops never fight over the position.
        StopAllCoroutines();
        StartCoroutine(Move(openPos));
    }

    private void OnMouseExit()
    {
        StopAllCoroutines();
        StartCoroutine(Move(closePos));
    }

    IEnumerator Move(Vector2 target) 
    {
        while ((pos.anchoredPosition - target).magnitude > 1) 
        {
            // Moves 10% of the remaining distance each frame and snaps once within 1 unit.
            pos.anchoredPosition = Vector2.Lerp(pos.anchoredPosition, target, 0.1f);
            yield return null;
        }
        pos.anchoredPosition = target;
    }


}
