/*
 * Sent under "playerMoved" with a cell index; the no-argument form uses cell 1.
 */
using System;

[System.Serializable]
public class MessagePlayerMoved : Message {
    public int nGridPosition;
    public MessagePlayerMoved() : base("playerMoved") {
        nGridPosition = 1;
    }
    public MessagePlayerMoved(int nGridPos) : base("playerMoved") {
        nGridPosition = nGridPos;
    }
}
