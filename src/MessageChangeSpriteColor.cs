/*
 * Tells "changeSpriteColor" listeners about a cell, splitting its index into row and column by
 * GameData.nSize; with nSize 10, cell 23 gives row 2, column 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageChangeSpriteColor : Message {
    public int nGridPosition;
    public int nRow;
    public int nColumn;
    public int nDirectionalValue;
    public MessageChangeSpriteColor() : base("changeSpriteColor") {
    }
    public MessageChangeSpriteColor(int nGridPos) : base("changeSpriteColor") {
        nGridPosition = nGridPos;
        nRow = (nGridPosition / GameData.nSize);
        nColumn = (nGridPosition % GameData.nSize);
    }
    /// <summary>
    /// The directional form goes to "changeSpriteColorX" listeners instead, and also carries
    /// nDirectionalValue.
    /// </summary>
    public MessageChangeSpriteColor(int nGridPos, int nDirVal) : base("changeSpriteColorX") {
        nGridPosition = nGridPos;
        nRow = (nGridPosition / GameData.nSize);
        nColumn = (nGridPosition % GameData.nSize);
        nDirectionalValue = nDirVal;
    }
}
