/*
 * Flickers a light by moving it to a random point within positionVariance of its start,
 * positionFrequency times a second; the defaults move it within 0.05 units every 0.1 s.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class TorchLight : MonoBehaviour
{
    public float positionVariance = 0.05f;
    public float positionFrequency = 10;
    private Vector3 originalPosition;
    public virtual void Start()
    {
        originalPosition = transform.position;
        MoveTorch();
    }
    public virtual void MoveTorch()
    {
        // Resetting first keeps the offsets from adding up.
        transform.position = originalPosition;
        transform.position = transform.position + positionVariance * UnityEngine.Random.insideUnitSphere;
        Invoke("MoveTorch",1f / positionFrequency);
    }
}
