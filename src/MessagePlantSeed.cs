using UnityEngine;
using System;

[System.Serializable]
public partial class MessagePlantSeed : Message {
    /// <summary>
    /// Any constructor must chain to Message(String), so creating one sends it.
    /// </summary>
    public int nGridPosition;
}
