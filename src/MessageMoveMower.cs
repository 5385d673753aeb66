/*
 * Sent under "moveMower", carrying the direction number nDirection as given.
 */
using System;

[System.Serializable]
public class MessageMoveMower : Message {
    public int nDirection;
    public MessageMoveMower(int nDir) : base("moveMower") {
        nDirection = nDir;
    }
}
