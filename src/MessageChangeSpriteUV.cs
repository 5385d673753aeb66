using UnityEngine;
using System;

[System.Serializable]
public class MessageChangeSpriteUV : Message {
    public int nGridPosition;
    public Vector2 vVector2;
    public int nGridType;
    public String sTag;
    public int nDrawLayerExtra;
    public int nDrawLayer;
    public MessageChangeSpriteUV() : base("changeSpriteUV") {
        // -1 means no cell until the sender sets one.
        nGridPosition = -1;
    }
}
