/*
 * Builds arcade levels from level text and tears them down again. Start listens for "spawnArcade"
 * and parses LevelData.sLevelString with ReadFile into per-level rows, move goals and start cells.
 * Each MessageSpawnArcade runs _SpawnArcade, which clears the last level with DestroyAll, builds
 * the new one with SpawnTiles, waits 0.2 seconds, sends MessageDropTiles(0) and marks spawning
 * done. The level lives in static arrays shared by cell index row * GameData.nSize + column:
 * prefab instances in tInstance and tObject and their sprites in tInstanceSprites and
 * tObjectSprites, alongside GameData.nGrid.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Spawner : MonoBehaviour {
    /// <summary>
    /// Size of the last built level, set by SpawnTiles; DestroyAll clears only this rectangle of
    /// cells.
    /// </summary>
    [System.NonSerialized] public static int nMaxRows;
    [System.NonSerialized] public static int nMaxColumns;
    /// <summary>
    /// True from the end of _SpawnArcade until DestroyAll runs; DestroyAll does its clearing only
    /// while it is true.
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
    /// Sized once, when the class is first used, to GameData.nSize squared cells, 100 for nSize 10;
    /// Mathf.Pow gives a float, hence the cast.
    /// </summary>
    [NonSerialized] public static GameObject[] tInstance = new GameObject[(int) Mathf.Pow(GameData.nSize,2)];
    [NonSerialized] public static Sprite[] tInstanceSprites = new Sprite[(int) Mathf.Pow(GameData.nSize,2)];
    [NonSerialized] public static GameObject[] tObject = new GameObject[(int) Mathf.Pow(GameData.nSize,2)];
    [NonSerialized] public static Sprite[] tObjectSprites = new Sprite[(int) Mathf.Pow(GameData.nSize,2)];
    public int nIsoGridSize;
    /// <summary>
    /// One entry per Level element in file order, so level n reads entry n - 1; a 61st Level
    /// element would throw IndexOutOfRangeException.
    /// </summary>
    [NonSerialized] public static String[] sText = new String[60];
    /// <summary>
    /// Set in Awake from the "_SpriteManager" object; DestroyAll removes sprites through it.
    /// </summary>
    [NonSerialized] public static SpriteManager SM;
    [NonSerialized] public static bool bAlreadyRun;
    public Spawner() {
        nIsoGridSize = GameData.nIsoGridSize;
    }
    /// <summary>
    /// Awake runs before Start, so SM and the player and mower instances exist before this object
    /// starts listening for spawns.
    /// </summary>
    public virtual void Awake() {
        GameObject smGameObject = GameObject.Find("_SpriteManager");
        SM = ((SpriteManager) smGameObject.GetComponent("SpriteManager"));
        goPlayerObject = ((Transform) UnityEngine.Object.Instantiate(tPlayer,new Vector3(0,0,0),Quaternion.identity)).gameObject;
        goLawnmowerObject = ((Transform) UnityEngine.Object.Instantiate(tLawnmower,new Vector3(0,0,0),Quaternion.identity)).gameObject;
    }
    public virtual void Start() {
        Messenger.instance.Listen("spawnArcade",this);
        Messenger.instance.Listen("spawnGrass",this);
        // ReadFile has to run before any spawn, since SpawnTiles reads the sText rows and start
        // cells it fills.
        ReadFile();
        GameData.LoadPlayerPrefs();
    }
    public virtual void Update() {
    }
    /// <summary>
    /// DestroyAll contains no yield, so it is an ordinary method: the whole clear happens when it
    /// is called, and its null result, yielded by _SpawnArcade, makes Unity wait one frame.
    /// </summary>
    public static IEnumerator DestroyAll() {
        if (bSpawningCompleted) {
            for (var nRow = 0; nRow < nMaxRows; nRow++) {
                for (var nColumn = 0; nColumn < nMaxColumns; nColumn++) {
                    // Same index formula as SpawnTiles, so each built cell is visited once.
                    var nGridPosition = (nRow * GameData.nSize) + nColumn;
                    if (tInstance[nGridPosition]) {
                        UnityEngine.Object.Destroy(tInstance[nGridPosition]);
                        // Only cells that held an instance are marked empty (-9); other cells keep
                        // their grid value.
                        GameData.nGrid[nGridPosition] = -9;
                        tInstance[nGridPosition] = null;
                    }
                    if (tInstanceSprites[nGridPosition] != null) {
                        // Each sprite is hidden, removed from SM and dropped from its array, so a
                        // later pass finds null and skips it.
                        tInstanceSprites[nGridPosition].hidden = true;
                        SM.RemoveSprite(tInstanceSprites[nGridPosition]);
                        tInstanceSprites[nGridPosition] = null;
                    }
                    if (tObject[nGridPosition]) {
                        UnityEngine.Object.Destroy(tObject[nGridPosition]);
                        tObject[nGridPosition] = null;
                    }
                    if (tObjectSprites[nGridPosition] != null) {
                        tObjectSprites[nGridPosition].hidden = true;
                        SM.RemoveSprite(tObjectSprites[nGridPosition]);
                        tObjectSprites[nGridPosition] = null;
                    }
                }
            }
            // Player and mower sprites are kept, only hidden, and both facing directions go back
            // to 1.
            if (GameData.spPlayerSprite != null) {
                GameData.spPlayerSprite.hidden = true;
                Movement.nFacingDirection = 1;
            }
            if (GameData.spLawnmowerSprite != null) {
                GameData.spLawnmowerSprite.hidden = true;
                Follow.nFacingDirection = 1;
            }
            GameData.nGrassRemaining = 0;
            GameData.nKeys = 0;
            GameData.nSeeds = 0;
            GameData.bAxe = false;
            LawnMowerStats.nTotalMoves = 0;
            // All sounds are stopped through a playSound message carrying "StopAll".
            new MessagePlaySound("StopAll");
            GameData.nLevelComplete = -1;
        }
        // Cleared even when nothing was built, so a second call in a row does nothing.
        bSpawningCompleted = false;
        return null;
    }
    /// <summary>
    /// Reads LevelData.sLevelString, not the levelXML field, counting Level elements in nI; each
    /// child tag's content is stored in the slot for that level.
    /// </summary>
    public virtual void ReadFile() {
        int nI = 0;
        TinyXMLReader xmlReader = new TinyXMLReader(LevelData.sLevelString);
        while (xmlReader.Read())
        if (xmlReader.tagName == "Level" && xmlReader.isOpeningTag) {
            // Reads child tags until the matching closing Level tag or the end of the text.
            while (xmlReader.Read("Level"))
            if (xmlReader.isOpeningTag) {
                switch (xmlReader.tagName) {
                    case "Row":
                        // Rows are joined with the letter n, which SpawnTiles splits on, so no
                        // tile token may contain an n; += on an entry that starts null acts as on
                        // an empty string.
                        sText[nI] += xmlReader.content + "n";
                        break;
                    case "Gold":
                        // Gold, Silver and Bronze fill goal slots 2, 1 and 0; Convert.ToInt32
                        // throws FormatException on empty or non-numeric content.
                        GameData.nMovesGoal[2,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "Silver":
                        GameData.nMovesGoal[1,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "Bronze":
                        GameData.nMovesGoal[0,nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "LC":
                        GameData.nLGridPos[nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "LR":
                        // LR must follow LC, since it doubles the LC value already stored: with
                        // nSize 10, LC 3 and LR 2 give 3 * 2 + 1 * 2 * 10 = 26, row 2, column 6 of
                        // the doubled grid.
                        GameData.nLGridPos[nI] = (GameData.nLGridPos[nI] * 2) + ((Convert.ToInt32(xmlReader.content) - 1) * 2 * GameData.nSize);
                        break;
                    case "PC":
                        GameData.nPGridPos[nI] = Convert.ToInt32(xmlReader.content);
                        break;
                    case "PR":
                        // PR applies the same formula to the stored PC, so PC must come first too.
                        GameData.nPGridPos[nI] = (GameData.nPGridPos[nI] * 2) + ((Convert.ToInt32(xmlReader.content) - 1) * 2 * GameData.nSize);
                        break;
                    default:
                    break;
                }
            }
            // nI advances once per Level element, whatever children it had.
            nI++;
        }
    }
    public virtual IEnumerator _SpawnArcade(MessageSpawnArcade msg) {
        // The old level is cleared before any new tile is made, since both use the same cell
        // slots.
        yield return DestroyAll();
        // Waits until SpawnTiles has finished building the level.
        yield return StartCoroutine("SpawnTiles");
        // The 0.2 second pause comes after building and before the drop message is sent.
        yield return new WaitForSeconds(0.2f);
        new MessageDropTiles(0);
        // Set last, so a DestroyAll during the spawn finds it false and clears nothing.
        bSpawningCompleted = true;
    }
    /// <summary>
    /// Builds level GameData.nArcadeLevel from its sText entry: one line per row of the doubled
    /// grid, each ended by "n", of comma-separated tokens. Cell (row, column) is row *
    /// GameData.nSize + column, and nMaxRows and nMaxColumns become the level's size.
    /// </summary>
    public virtual IEnumerator SpawnTiles() {
        var nRow = 0;
        var nColumn = 0;
        var nGridPos = 0;
        var sTile = string.Empty;
        var Pos = new Vector3(0,0,0);
        // Reset so that the widest row of this level sets it below.
        nMaxColumns = 0;
        // TrimEnd drops the trailing n so no empty last row is made: "X,XnO,Tn" yields rows "X,X"
        // and "O,T". The entry at nArcadeLevel - 1 must have been filled by ReadFile.
        foreach (var sString in sText[GameData.nArcadeLevel - 1].TrimEnd('n').Split('n')) {
            var sCells = sString.Split(',');
            for (nColumn = 0; nColumn < sCells.Length; nColumn++) {
                sTile = sCells[nColumn];
                // Rows and columns must stay below GameData.nSize, or indexes wrap into the next
                // row or run past the arrays; with nSize 10, row 2 column 3 is cell 23.
                nGridPos = (nRow * GameData.nSize) + nColumn;
                // Tiles start nDropDistance above their cell and drop onto it.
                Pos = new Vector3(Functions.FindXPosition(nGridPos),Functions.FindYPosition(nGridPos) + GameData.nDropDistance,0);
                // Every cell starts as -9; tokens that hold only an item leave it there until the
                // item step below sets 0.
                GameData.nGrid[nGridPos] = -9;
                // Grid codes set here: 3 mud, 1 grass and baby grass, 2 tall grass, -1 tree, -2
                // rock, -3 fence, -4 locked gate, -5 directional gate.
                switch (sTile) {
                    // Ground and obstacles go into the tInstance layer and items into tObject;
                    // DestroyAll clears both.
                    case "O":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoMud,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Mud_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = 3;
                        break;
                    case "X":
                        // Each grass cell adds one to GameData.nGrassRemaining.
                        GameData.nGrassRemaining++;
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Grass_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = 1;
                        break;
                    case "x":
                        GameData.nGrassRemaining++;
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoTallGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("TallGrass_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = 2;
                        break;
                    case "baby":
                        // Baby grass counts once too; DestroyAll resets the count to 0.
                        GameData.nGrassRemaining++;
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoBabyGrass,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("BabyGrass_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = 1;
                        break;
                    case "T":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoTree,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Tree_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = -1;
                        break;
                    case "K":
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoKey,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Key_" + nRow) + "_") + nColumn;
                        break;
                    case "AX":
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoAxe,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Axe_" + nRow) + "_") + nColumn;
                        break;
                    case "rock":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoRock,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Rock_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = -2;
                        break;
                    // F and f differ only in prefab, west or east; both block a step across them.
                    case "F":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoFenceWest,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Fence_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = -3;
                        break;
                    case "f":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoFenceEast,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("Fence_" + nRow) + "_") + nColumn;
                        GameData.nGrid[nGridPos] = -3;
                        break;
                    case "S":
                        tObject[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoSeed,Pos,Quaternion.identity));
                        tObject[nGridPos].name = (("Seed_" + nRow) + "_") + nColumn;
                        break;
                    // Gl and Gr use the locked-gate prefab, while gL and gR use the directional
                    // one. Left and right variants share the same name prefixes. A one-way gate
                    // opens for a step in direction (nDirection + 2) % 4: gL from its left, gR
                    // from its right.
                    case "Gl":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateLocked,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("GateLeft_" + nRow) + "_") + nColumn;
                        // Gate prefabs must carry a BehaviorGrass component, or this lookup
                        // returns null and the assignment throws.
                        tInstance[nGridPos].GetComponent<BehaviorGrass>().nDirection = 0;
                        GameData.nGrid[nGridPos] = -4;
                        break;
                    case "gL":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateDirectional,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("GateLeft_" + nRow) + "_") + nColumn;
                        tInstance[nGridPos].GetComponent<BehaviorGrass>().nDirection = 3;
                        GameData.nGrid[nGridPos] = -5;
                        break;
                    case "Gr":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateLocked,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("GateRight_" + nRow) + "_") + nColumn;
                        tInstance[nGridPos].GetComponent<BehaviorGrass>().nDirection = 1;
                        GameData.nGrid[nGridPos] = -4;
                        break;
                    case "gR":
                        tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoGateDirectional,Pos,Quaternion.identity));
                        tInstance[nGridPos].name = (("GateRight_" + nRow) + "_") + nColumn;
                        tInstance[nGridPos].GetComponent<BehaviorGrass>().nDirection = 1;
                        GameData.nGrid[nGridPos] = -5;
                        break;
                    // Any other token, as an empty one, leaves the cell empty (-9).
                    default:
                        break;
                }
                // K, S and AX lie on a cut-grass tile, hidden until the item is taken.
                if (tObject[nGridPos]) {
                    // Every item cell gets this cut-grass tile here, after the switch, and its
                    // grid value becomes 0.
                    tInstance[nGridPos] = ((GameObject) UnityEngine.Object.Instantiate(tIsoCutGrass,Pos,Quaternion.identity));
                    GameData.nGrid[nGridPos] = 0;
                    SpriteController.CreateSprites(tInstance[nGridPos],nGridPos);
                    // Relies on CreateSprites having just stored this tile's sprite in
                    // tInstanceSprites[nGridPos].
                    tInstanceSprites[nGridPos].hidden = true;
                    SpriteController.CreateSprites(tObject[nGridPos],nGridPos);
                } else if (tInstance[nGridPos]) {
                    SpriteController.CreateSprites(tInstance[nGridPos],nGridPos);
                }
            }
            // After the loop nColumn equals the row's token count, so rows of 5 and 7 tokens leave
            // nMaxColumns at 7.
            nMaxColumns = Math.Max(nMaxColumns,nColumn);
            nRow++;
        }
        // nMaxRows is the number of rows read.
        nMaxRows = nRow;
        // Puts the player and mower on the level's start cells and shows them: CreatePlayerSprites
        // makes their sprites on the first spawn and shows the ones DestroyAll hid after that.
        GameData.ResetPlayerPosition(GameData.nPGridPos[GameData.nArcadeLevel - 1]);
        GameData.ResetLawnmowerPosition(GameData.nLGridPos[GameData.nArcadeLevel - 1]);
        SpriteController.CreatePlayerSprites();
        if (GameData.bPlayerController) {
            // With bPlayerController set, the last swipe direction is reset to stopped for the new
            // level.
            SwipeControls.sLastDirection = SwipeControls.sStopped;
        }
        // The camera message casts this position to whole-number x and y.
        new MessageCenterCameraOnPlayer(GameData.goPlayerObject.transform.position);
        // Listeners get the size just measured: the widest row's token count and the row count.
        new MessageSpawningComplete(nMaxColumns,nMaxRows);
        // Nothing before this yields, so the whole level is built within one frame.
        yield break;
    }
    public virtual void _SpawnGrass(MessageSpawnGrass msg) {
    }
    public virtual void Main() {
    }
}
