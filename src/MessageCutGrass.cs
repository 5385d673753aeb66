using UnityEngine;
using System;

[System.Serializable]
public partial class MessageCutGrass : Message {
    /// <summary>
    /// Any constructor must chain to Message(String), so creating one sends it.
    /// </summary>
    public int nGridPosition;
    /// <summary>
    /// Sent under "cutGrass" plus the cell, so only the tiles of that cell hear it.
    /// </summary>
    public MessageCutGrass(int nGridPos) : base("cutGrass" + nGridPos) {
        nGridPosition = nGridPos;
    }
}
