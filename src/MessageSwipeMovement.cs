/*
 * Sent under "swipeMovement", carrying the directional value nDirectionalValue as given.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageSwipeMovement : Message {
    public int nDirectionalValue;
    public MessageSwipeMovement(int nDirVal) : base("swipeMovement") {
        nDirectionalValue = nDirVal;
    }
}
