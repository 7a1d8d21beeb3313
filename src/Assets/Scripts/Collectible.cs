/*
 * Data-only component with an item's weight, which PickCol reads to check and add to
 * Manager.Weight.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    public float Item_Weight;
}
