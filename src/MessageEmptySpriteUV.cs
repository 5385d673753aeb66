/*
 * Sent under "emptySpriteUV" with the cut-grass UV and a draw layer rising with row plus column.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MessageEmptySpriteUV : Message {
    public int nGridPosition;
    public Vector2 vVector2;
    public int nGridType;
    public String sTag;
    public int nDrawLayerExtra;
    public int nDrawLayer;
    public MessageEmptySpriteUV(int nGridPos) : base("emptySpriteUV") {
        nGridPosition = nGridPos;
        vVector2 = SpriteController.vCutGrassUV;
        // nDrawLayerExtra is still 0 here, so with nSize 10 cell 23 gets (3 + 4) * 10 = 70.
        nDrawLayer = (((nGridPos / GameData.nSize) + 1) + ((nGridPos % GameData.nSize) + 1)) * 10 + nDrawLayerExtra;
    }
}
