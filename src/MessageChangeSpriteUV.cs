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
    /// <summary>
    /// The new look of a cell that becomes grid type 0 (cut grass: mowed, chopped or planted),
    /// -6 (cut baby grass) or -9 (an opened gate, now empty). The draw layer is
    /// MessageEmptySpriteUV's.
    /// </summary>
    public MessageChangeSpriteUV(int nGridPos, int nType) : base("changeSpriteUV") {
        nGridPosition = nGridPos;
        nGridType = nType;
        if (nType == -9) {
            vVector2 = SpriteController.vEmptyUV;
            sTag = "Empty";
        } else {
            vVector2 = (nType == -6) ? SpriteController.vCutBabyGrassUV : SpriteController.vCutGrassUV;
            sTag = "CutGrass";
        }
        nDrawLayer = (((nGridPos / GameData.nSize) + 1) + ((nGridPos % GameData.nSize) + 1)) * 10 + nDrawLayerExtra;
    }
}
