/*
 * Sent under "showLawnmower", carrying the direction number nDirection as given.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageShowLawnmower : Message {
    public int nDirection;
    public MessageShowLawnmower(int nDir) : base("showLawnmower") {
        nDirection = nDir;
    }
}
