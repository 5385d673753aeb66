using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Builds and tears down level tiles. Cell state lives in static arrays indexed row-major by row *
/// GameData.nSize + column, so all Spawner instances share one grid.
/// </summary>
[System.Serializable]
public class Spawner : MonoBehaviour {
    [System.NonSerialized] public static int nMaxRows;
    [System.NonSerialized] public static int nMaxColumns;
    /// <summary>
    /// Set by _SpawnArcade once spawning ends and cleared by DestroyAll; DestroyAll skips all
    /// cleanup while it is false.
    /// </summary>
    [System.NonSerialized] public static bool bSpawningCompleted;
    public GameObject goPlayerObject;
    public GameObject goLawnmowerObject;
    public Transform tPlayer;
    public Transform tLawnmower;
    public GameObject tIsoCutGrass;
    public GameObject tIsoGrass;
    public GameObject tIsoTree;
    public GameObject tIsoKey;
    public GameObject tIsoMud;
    public GameObject tIsoTallGrass;
    public GameObject tIsoSeed;
    public GameObject tIsoFenceWest;
    public GameObject tIsoFenceEast;
    public GameObject tIsoGateLocked;
    public GameObject tIsoGateDirectional;
    public GameObject tIsoRock;
    public GameObject tIsoAxe;
    public GameObject tIsoBabyGrass;
    public GameObject tLawnMower;
    public GameObject tPlayerController;
    public TextAsset levelXML;
    /// <summary>
    /// Each grid array holds GameData.nSize squared cells; Mathf.Pow works in float, so the result
    /// is cast back to int.
    /// </summary>
    [NonSerialized] public static GameObject[] tInstance = new GameObject[(int) Mathf.Pow((float) GameData.nSize,(float) 2)];
    [NonSerialized] public static Sprite[] tInstanceSprites = new Sprite[(int) Mathf.Pow((float) GameData.nSize,(float) 2)];
    [NonSerialized] public static GameObject[] tObject = new GameObject[(int) Mathf.Pow((float) GameData.nSize,(float) 2)];
    [NonSerialized] public static Sprite[] tObjectSprites = new Sprite[(int) Mathf.Pow((float) GameData.nSize,(float) 2)];
    public int nIsoGridSize;
    /// <summary>
    /// One entry per Level element read by ReadFile, so at most 60 levels fit.
    /// </summary>
    [NonSerialized] public static String[] sText = new String[60];
    [NonSerialized] public static SpriteManager SM;
    [NonSerialized] public static bool bAlreadyRun;
    public Spawner() {
        nIsoGridSize = GameData.nIsoGridSize;
    }
    public virtual void Awake() {
        // GameObject.Find returns null when no "_SpriteManager" object exists, and the
        // GetComponent call on it then throws.
        GameObject smGameObject = GameObject.Find("_SpriteManager");
        SM = ((SpriteManager) smGameObject.GetComponent("SpriteManager"));
        // Player and mower are instantiated once at the origin; their sprites are placed later by
        // SpawnTiles.
        goPlayerObject = ((GameObject) ((Transform) UnityEngine.Object.Instantiate(tPlayer,new Vector3(0,0,0),Quaternion.identity)).gameObject);
        goLawnmowerObject = ((GameObject) ((Transform) UnityEngine.Object.Instantiate(tLawnmower,new Vector3(0,0,0),Quaternion.identity)).gameObject);
    }
    public virtual void Start() {
        // Message builds handler names as "_" plus the class name after "Message", so
        // "spawnArcade" messages map to _SpawnArcade.
        Messenger.instance.Listen("spawnArcade",this);
        Messenger.instance.Listen("spawnGrass",this);
        // ReadFile fills sText and the per-level goals that SpawnTiles and others read.
        ReadFile();
        GameData.LoadPlayerPrefs();
    }
    public virtual void Update() {
    }
    /// <summary>
    /// Clears every spawned cell in both layers and resets per-level counters, but only after a
    /// completed spawn. Returning null makes the yield in _SpawnArcade resume on the next frame.
    /// </summary>
    public static IEnumerator DestroyAll() {
        if (bSpawningCompleted) {
            for (var nRow = 0; nRow < nMaxRows; nRow++) {
                for (var nColumn = 0; nColumn <= nMaxColumns; nColumn++) {
                    // Row-major index: with nSize 10, row 2 and column 3 give cell 23.
                    var nGridPosition = (nRow * GameData.nSize) + nColumn;
                    if (tInstance[nGridPosition]) {
                        var tIsoDestroy = tInstance[nGridPosition];
                        UnityEngine.Object.Destroy(tIsoDestroy.gameObject);
                        // -9 marks an empty cell; SpawnTiles writes the same value before placing
                        // a tile.
                        GameData.nGrid[nGridPosition] = -9;
                        tInstance[nGridPosition] = null;
                    }
                    if (tInstanceSprites[nGridPosition] != null) {
                        tInstanceSprites[nGridPosition].hidden = true;
                        SM.RemoveSprite(tInstanceSprites[nGridPosition]);
                        tInstanceSprites[nGridPosition] = null;
                    }
                    if (tObject[nGridPosition]) {
                        var tIsoDestroy1 = tObject[nGridPosition];
                        UnityEngine.Object.Destroy(tIsoDestroy1.gameObject);
                        tObject[nGridPosition] = null;
                    }
                    if (tObjectSprites[nGridPosition] != null) {
                        tObjectSprites[nGridPosition].hidden = true;
                        SM.RemoveSprite(tObjectSprites[nGridPosition]);
                        tObjectSprites[nGridPosition] = null;
                    }
                }
            }
            // Player and mower sprites are only hidden here; SpawnTiles shows and repositions them
            // again. Facing resets to 1.
            if (GameData.goPlayerSprite != null) {
                GameData.goPlayerSprite.hidden = true;
                Movement.nFacingDirection = 1;
            }
            if (GameData.goLawnmowerSprite != null) {
                GameData.goLawnmowerSprite.hidden = true;
                Follow.nFacingDirection = 1;
            }
            GameData.nGrassRemaining = 0;
            GameData.nKeys = 0;
            GameData.nSeeds = 0;
            GameData.bAxe = false;
            LawnMowerStats.nTotalMoves = 0;
            // Constructing a message sends it, so the object need not be kept.
            new MessagePlaySound("StopAll");
            GameData.nLevelComplete = -1;
        }
        // Cleared even when nothing was destroyed, so further calls do nothing until the next
        // spawn completes.
        bSpawningCompleted = false;
        return null;
    }
    /// <summary>
    /// Parses LevelData.sLevelString. Each Level element gets one index nI: its Row texts
    /// accumulate in sText[nI], and its goals and start cells are stored under the same index.
    /// </summary>
    public virtual void ReadFile() {
        object fic = null;
        int nI = 0;
        fic = LevelData.sLevelString;
        TinyXMLReader xmlReader = new TinyXMLReader(((String) (fic is String ? fic : Boo.Lang.Runtime.RuntimeServices.Coerce(fic,typeof(String)))));
        while (xmlReader.Read())
        if (xmlReader.tagName == "Level" && xmlReader.isOpeningTag) {
            // Reads children until the matching closing Level tag; only opening tags are acted on.
            while (xmlReader.Read("Level"))
            if (xmlReader.isOpeningTag) {
                switch (xmlReader.tagName) {
                    case "Row":
                        sText[nI] = Boo.Lang.Runtime.RuntimeServices.op_Addition(sText[nI],Boo.Lang.Runtime.RuntimeServices.op_Addition(xmlReader.content,"n"));
                        break;
                    case "Gold":
                        // Gold, Silver and Bronze fill nMovesGoal rows 2, 1 and 0. Non-numeric
                        // content makes Convert.ToInt32 throw FormatException.
                        GameData.nMovesGoal[2,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "Silver":
                        GameData.nMovesGoal[1,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "Bronze":
                        GameData.nMovesGoal[0,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "LC":
                        // LC stores the bare column; LR must come after it, because LR rewrites
                        // the same slot using that stored column.
                        GameData.nLGridPos[nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "LR":
                        // Rows are 1-based here. Position = column * 2 + (row - 1) * 2 * nSize;
                        // with nSize 10, column 3 and row 2 give 6 + 20 = 26.
                        GameData.nLGridPos[nI] = (GameData.nLGridPos[nI] * 2) + ((Convert.ToInt32(xmlReader.content) - 1) * 2 * GameData.nSize);
                        break;
                    case "PC":
                        GameData.nPGridPos[nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "PR":
                        // Same ordering rule as LC and LR: PC must precede PR.
                        GameData.nPGridPos[nI] = (GameData.nPGridPos[nI] * 2) + ((Convert.ToInt32(xmlReader.content) - 1) * 2 * GameData.nSize);
                        break;
                    default:
                    break;
                }
            }
            // Advances once per Level element, after all its children are read.
            nI++;
        }
    }
    /// <summary>
    /// Order matters: the old level is torn down first, then tiles are built, then a 0.2 s pause,
    /// then the drop. bSpawningCompleted is set last, so DestroyAll only tears down a fully spawned
    /// level.
    /// </summary>
    public virtual IEnumerator _SpawnArcade(MessageSpawnArcade msg) {
        yield return DestroyAll();
        // Starting the coroutine by name and yielding it waits until SpawnTiles finishes.
        yield return StartCoroutine("SpawnTiles");
        yield return new WaitForSeconds(0.2f);
        new MessageDropTiles(0);
        bSpawningCompleted = true;
    }
    /// <summary>
    /// Treats each sText entry as one row of nMaxColumns cells, one character per cell. nGridPos
    /// advances once per cell across the whole walk.
    /// </summary>
    public virtual IEnumerator SpawnTiles() {
        var nRow = 0;
        var nColumn = 0;
        var nGridPos = 0;
        var nObject = 0;
        var bFlip = false;
        var sTile = string.Empty;
        var nTile = 0;
        var nSpriteTile = 0;
        var nObjectTile = 0;
        var Pos = new Vector3(0,0,0);
        foreach (var sString in sText) {
            for (nColumn = 0; nColumn < nMaxColumns; nColumn++) {
                sTile = Convert.ToString(Convert.ToString(sString[nColumn]));
                Pos = new Vector3(0,0,0);
                nSpriteTile = 0;
                nObjectTile = 0;
                // Every cell starts as -9 before its tile is placed.
                GameData.nGrid[nGridPos] = -9;
                switch (sTile) {
                    // Grass kinds go into the tInstance layer and items into tObject; DestroyAll
                    // clears both.
                    case "O":
                        // Screen position is 64 units right per column and 32 down per row; column
                        // 2, row 3 gives (128, -96).
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vEmptyUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoMud,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Mud_" + nRow) + "_") + nColumn;
                        break;
                    case "X":
                        // Each grass cell adds one to GameData.nGridMax.
                        GameData.nGridMax++;
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tInstanceSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tInstanceSprites[nGridPos].SetPosition(Pos);
                        tInstanceSprites[nGridPos].SetUV(SpriteController.vFullGrassUV);
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Grass_" + nRow) + "_") + nColumn;
                        break;
                    case "x":
                        GameData.nGridMax++;
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tInstanceSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tInstanceSprites[nGridPos].SetPosition(Pos);
                        tInstanceSprites[nGridPos].SetUV(SpriteController.vTallGrassUV);
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoTallGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("TallGrass_" + nRow) + "_") + nColumn;
                        break;
                    case "baby":
                        // Baby grass also adds to nGrassRemaining, which DestroyAll resets to 0.
                        GameData.nGrassRemaining++;
                        GameData.nGridMax++;
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tInstanceSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tInstanceSprites[nGridPos].SetPosition(Pos);
                        tInstanceSprites[nGridPos].SetUV(SpriteController.vBabyGrassUV);
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoBabyGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("BabyGrass_" + nRow) + "_") + nColumn;
                        break;
                    case "T":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vTreeUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoTree,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Tree_" + nRow) + "_") + nColumn;
                        break;
                    case "K":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vKeyUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoKey,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Key_" + nRow) + "_") + nColumn;
                        break;
                    case "AX":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vAxeUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoAxe,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Axe_" + nRow) + "_") + nColumn;
                        break;
                    case "rock":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vRockUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoRock,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Rock_" + nRow) + "_") + nColumn;
                        break;
                    // F and f share the fence UV and differ only in prefab, west or east.
                    case "F":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vFenceUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoFenceWest,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Fence_" + nRow) + "_") + nColumn;
                        break;
                    case "f":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vFenceUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoFenceEast,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Fence_" + nRow) + "_") + nColumn;
                        break;
                    case "S":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vSeedUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoSeed,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Seed_" + nRow) + "_") + nColumn;
                        break;
                    // Gl and Gr use the locked-gate prefab, while gL and gR use the directional
                    // one. Left and right variants share the same name prefixes.
                    case "Gl":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vGateKeyLeftUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateLocked,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("GateLeft_" + nRow) + "_") + nColumn;
                        break;
                    case "gL":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vGateLeftUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateDirectional,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("GateLeft_" + nRow) + "_") + nColumn;
                        break;
                    case "Gr":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vGateKeyRightUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateLocked,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("GateRight_" + nRow) + "_") + nColumn;
                        break;
                    case "gR":
                        Pos = new Vector3((((float) nColumn) * 64f),(((float) nRow) * -32f),0);
                        tObjectSprites[nGridPos] = SM.AddSprite(SpriteController.sSpriteTag,Vector3.zero,(int) Mud.vMudScale,0,new Color32(255,255,255,(byte) 255));
                        tObjectSprites[nGridPos].SetPosition(Pos);
                        tObjectSprites[nGridPos].SetUV(SpriteController.vGateRightUV);
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateDirectional,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("GateRight_" + nRow) + "_") + nColumn;
                        break;
                    // Any unmatched character destroys the tLawnMower object. The Find fallback
                    // runs when the reference compares equal to null.
                    default:
                    {
                        var tLawnMower1 = ((GameObject) tLawnMower.gameObject);
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tLawnMower1,null)) {
                            tLawnMower = ((GameObject) GameObject.Find("_LawnmowerController"));
                        }
                        UnityEngine.Object.Destroy(tLawnMower.gameObject);
                        break;
                    }
                }
                nGridPos++;
            }
            nRow++;
        }
        // Shows the player and mower sprites hidden by DestroyAll at the start cells given by
        // GameData.nPCol/nPRow and nLCol/nLRow.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(GameData.goPlayerSprite,null)) {
            GameData.goPlayerSprite.hidden = false;
            GameData.goPlayerSprite.SetPosition(new Vector3((((float) GameData.nPCol) * 64f),(((float) GameData.nPRow) * -32f),0));
        }
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(GameData.goLawnmowerSprite,null)) {
            GameData.goLawnmowerSprite.hidden = false;
            GameData.goLawnmowerSprite.SetPosition(new Vector3((((float) GameData.nLCol) * 64f),(((float) GameData.nLRow) * -32f),0));
        }
        if (GameData.bPlayerController) {
            // Clears the last swipe direction so the new level starts stopped.
            SwipeControls.sLastDirection = SwipeControls.sStopped;
        }
        new MessageCenterCameraOnPlayer(global::Main.vPlayerPos);
        yield break;
    }
    public virtual void _SpawnGrass(MessageSpawnGrass msg) {
    }
    public virtual void Main() {
    }
}
