/*
 * Copies the set sorting layer name and order onto this object's renderer at start.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour {
    public string sortingLayerName;
    public int sortingOrder;
 
    void Start () {
        renderer.sortingLayerName = sortingLayerName;
        renderer.sortingOrder = sortingOrder;
    }
}
