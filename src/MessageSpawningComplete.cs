/// <summary>
/// Sent under "spawningComplete" with the level's column and row counts and a centering offset
/// derived from them.
/// </summary>
[System.Serializable]
public class MessageSpawningComplete : Message {
    public int nColumns;
    public int nRows;
    public int nCenterWidth;
    public int nCenterHeight;
    public MessageSpawningComplete(int columns, int rows) : base("spawningComplete") {
        nColumns = columns;
        nRows = rows;
        // With an example nIsoGridSize of 64, 8 columns and 6 rows give 2 * 64 / 2 = 64 and 7 * 64
        // / -2 = -224.
        nCenterWidth = (((nColumns - nRows) * GameData.nIsoGridSize) / 2);
        nCenterHeight = (((nColumns + nRows) - 7) * GameData.nIsoGridSize) / -2;
    }
}
