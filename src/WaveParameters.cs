/*
 * Names the settings a wave uses: spawn locations, sector layout, spawn timing and enemy type mix.
 */
using System;using System.Linq;using System.Collections;using System.Collections.Generic;using UnityEngine;using Object = UnityEngine.Object;
[System.Serializable]public enum WaveParameters{NumberOfSpawnLocations,SpawnSectorOffset,SpawnSectorWidth,NumberOfEnemiesPerSpawnPoint,EnemySpawnInterval,EnemyDistrNormal,EnemyDistrFast,EnemyDistrTough,EnemyDistrSnake}
