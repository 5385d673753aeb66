/*
 * Sent under "moveCamera" with x and y displacements as floats, copied unchanged.
 */
using System;

[System.Serializable]
public class MessageMoveCamera : Message {
    public float nDisplacementX;
    public float nDisplacementY;
    public MessageMoveCamera(float nDispX, float nDispY) : base("moveCamera") {
        nDisplacementX = nDispX;
        nDisplacementY = nDispY;
    }
}
