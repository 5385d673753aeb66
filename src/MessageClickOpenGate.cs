/*
 * Sent under "clickOpenGate": the no-argument and number forms set bOpenAll, while the text form
 * sets one direction flag and clears bOpenAll.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageClickOpenGate : Message {
    public bool bUp;
    public bool bRight;
    public bool bDown;
    public bool bLeft;
    public int nDirectionVector;
    public bool bOpenAll = true;
    public MessageClickOpenGate() : base("clickOpenGate") {
        bOpenAll = true;
    }
    public MessageClickOpenGate(int nDir) : base("clickOpenGate") {
        nDirectionVector = nDir;
        bOpenAll = true;
    }
    /// <summary>
    /// Only exact lowercase "up", "right", "down" or "left" set a flag; any other text, null
    /// included, sets none.
    /// </summary>
    public MessageClickOpenGate(string sDirection) : base("clickOpenGate") {
        if (sDirection == "up") {
            bUp = true;
        } else if (sDirection == "right") {
            bRight = true;
        } else if (sDirection == "down") {
            bDown = true;
        } else if (sDirection == "left") {
            bLeft = true;
        }
        bOpenAll = false;
    }
}
