/*
 * Sent under "attachLawnmower", carrying only the bForceRelease flag given to the constructor.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageAttachLawnmower : Message {
    public Boolean bForceRelease;
    public MessageAttachLawnmower(Boolean bRelease) : base("attachLawnmower") {
        bForceRelease = bRelease;
    }
}
