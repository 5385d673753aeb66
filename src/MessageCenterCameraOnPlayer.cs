/*
 * Sent under "centerCameraOnPlayer"; x and y are cast to int, so 3.7 becomes 3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageCenterCameraOnPlayer : Message {
    public int nX;
    public int nY;
    public MessageCenterCameraOnPlayer(Vector3 vVect3) : base("centerCameraOnPlayer") {
        nX = ((int) vVect3.x);
        nY = ((int) vVect3.y);
    }
}
