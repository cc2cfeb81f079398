/*
 * Only holds snake spawn settings and counters set in the inspector or by other code; its Start
 * does nothing.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class SnakeSpawn : MonoBehaviour
{
    public GameObject snake;
    public bool spawningEnabled = true;
    public bool snakeOnScene = false;
    public int aliveEnemies = 0;
    public int waveCount = 0;
    public virtual void Start()
    {
    }
}
