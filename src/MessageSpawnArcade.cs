/*
 * Sent under "spawnArcade"; Spawner handles it in _SpawnArcade, matching the derived handler name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageSpawnArcade : Message {
    public MessageSpawnArcade() : base("spawnArcade") {
    }
}
