/*
 * Sent under "changeBGImage", carrying the number nBG exactly as given.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageChangeBGImage : Message {
    public int nBG;
    public MessageChangeBGImage(int x) : base("changeBGImage") {
        nBG = x;
    }
}
