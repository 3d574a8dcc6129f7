/*
 * Each frame, keeps the hotspot's local rotation equal to the ant's.
 */
using UnityEngine;

public class AntHotspot : MonoBehaviour
{
    [SerializeField] private Transform antTransform;
    [SerializeField] private Transform antHotspotTransform;
    
    private void Update()
    {
        antHotspotTransform.localRotation = antTransform.localRotation;
    }
}
