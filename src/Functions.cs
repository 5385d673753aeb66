/*
 * Converts between isometric grid cell indices and world pixel positions. A cell index is column +
 * row × GameData.nSize, and each cell is GameData.nIsoGridSize wide. The facing helpers map
 * between facing values and direction indices through GameData.nDirectionalValue.
 */
using UnityEngine;

[System.Serializable]
public class Functions : MonoBehaviour
{
    public Functions()
    {
    }

    public static int FindGridPosition(int nCurrentX, int nCurrentY)
    {
        // Algebraically this yields column + row × nSize from the X and Y produced below; with
        // nSize 4 and grid size 16, (32, -32) gives -96/32 = -3 minus -160/16 = -10, which is
        // index 7.
        return ((nCurrentX * (1 - (GameData.nSize))) / (2 * GameData.nIsoGridSize)) - ((nCurrentY * (1 + (GameData.nSize))) / GameData.nIsoGridSize);
    }

    public static int FindXPosition(int nGridPos)
    {
        // X is (column − row) × grid size; index 7 with nSize 4 is column 3, row 1, giving 2 × 16
        // = 32.
        return ((nGridPos % (GameData.nSize) - (nGridPos / GameData.nSize)) * GameData.nIsoGridSize);
    }

    public static int FindYPosition(int nGridPos)
    {
        // Y descends by half a cell per step of column + row; index 7 gives (4 × -1 / 2) × 16 =
        // -32.
        return (((nGridPos % (GameData.nSize) + (nGridPos / GameData.nSize)) * (-1) / 2) * GameData.nIsoGridSize);
    }

    public static int FindColumn(int nGridPos)
    {
        return (nGridPos % (GameData.nSize));
    }

    public static int FindRow(int nGridPos)
    {
        return (nGridPos / GameData.nSize);
    }

    public static int FacingToDirection(int nFacing)
    {
        int nDir = 0;
        // Returns the position of the first matching entry among the four; an unmatched facing
        // also returns 0, the same as a match on entry 0.
        if (nFacing == GameData.nDirectionalValue[0])
        {
            nDir = 0;
        }
        else if (nFacing == GameData.nDirectionalValue[1])
        {
            nDir = 1;
        }
        else if (nFacing == GameData.nDirectionalValue[2])
        {
            nDir = 2;
        }
        else if (nFacing == GameData.nDirectionalValue[3])
        {
            nDir = 3;
        }
        return nDir;
    }

    public static int DirectionToFacing(int nDirection)
    {
        int nFacing = 0;
        // Directions outside 0–3 fall through and return 0.
        switch (nDirection)
        {
            case 0:
                nFacing = GameData.nDirectionalValue[0];
                break;
            case 1:
                nFacing = GameData.nDirectionalValue[1];
                break;
            case 2:
                nFacing = GameData.nDirectionalValue[2];
                break;
            case 3:
                nFacing = GameData.nDirectionalValue[3];
                break;
        }
        return nFacing;
    }

    public virtual void Main()
    {
    }
}
