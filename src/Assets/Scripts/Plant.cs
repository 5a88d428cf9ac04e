/*
 * Grows a plant through its list of stages, showing the current stage's sprite every frame and
 * waiting each stage's timeToGrow seconds before advancing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.PlayerLoop;

[System.Serializable]
public class GrowStage 
{
    public Sprite sprite;
    public float timeToGrow = 5;
}

public class Plant : MonoBehaviour
{
    public int curStage = 0;
    public List<GrowStage> growStages;
    SpriteRenderer renderer;
    public string name;
    
    // Start is called before the first frame update
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        StartCoroutine(Grow());
    }

    // Update is called once per frame
    void Update()
    {
        renderer.sprite = growStages[curStage].sprite;
    }

    public bool CanTake() 
    {
        // Ripe only at the last stage: with three stages, at curStage 2.
        return curStage + 1 == growStages.Count;
    }

    IEnumerator Grow() 
    {
        // A plant loaded already at its last stage never waits.
        while (!CanTake())
        {
            yield return new WaitForSeconds(growStages[curStage].timeToGrow);
            curStage++;
        }
    }
}
