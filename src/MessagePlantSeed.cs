using UnityEngine;
using System;

[System.Serializable]
public partial class MessagePlantSeed : Message {
    /// <summary>
    /// Any constructor must chain to Message(String), so creating one sends it.
    /// </summary>
    public int nGridPosition;
    /// <summary>
    /// Sent under "plantSeed" plus the cell, so only the tiles of that cell hear it.
    /// </summary>
    public MessagePlantSeed(int nGridPos) : base("plantSeed" + nGridPos) {
        nGridPosition = nGridPos;
    }
}
