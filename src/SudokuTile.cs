/*
 * Holds one grid cell's number and whether it is flagged removed.
 */
using UnityEngine;

public class SudokuTile
{
    public int number;
    public bool bRemove;

    public SudokuTile(int num, bool isRemove)
    {
        number = num;
        bRemove = isRemove;
    }
}
