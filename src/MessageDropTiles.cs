/*
 * Sent under "dropTiles" with nX; Spawner sends it with 0 after spawning.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageDropTiles : Message {
    public int nX;
    public MessageDropTiles(int x) : base("dropTiles") {
        nX = x;
    }
}
