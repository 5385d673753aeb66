/*
 * Sent under "spawnGrass" with a position, its x and y cast to int, and their cell from
 * Functions.FindGridPosition.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageSpawnGrass : Message {
    public Vector3 vVector;
    public int nGridPosition;
    public int nX;
    public int nY;
    public MessageSpawnGrass(Vector3 nVect) : base("spawnGrass") {
        vVector = nVect;
        nGridPosition = Functions.FindGridPosition(((int) nVect.x),((int) nVect.y));
        nX = ((int) nVect.x);
        nY = ((int) nVect.y);
    }
}
