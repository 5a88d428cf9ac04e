/*
 * Holds the plant prefab that GameManager instantiates when this seed is planted.
 */
using UnityEngine;

public class Seed : MonoBehaviour
{
    public GameObject plant;

}
