/*
 * Static integer chance weights; TotalChance adds only MagicChance, CleanChance and UndoChance,
 * which gives 2 + 3 + 5 = 10 with these values.
 */
using UnityEngine;

public static class Constants {
    public static int LowItemsChance = 3;
    public static int HighItemsChance = 2;
    public static int MediumItemsChance = 5;

    public static int MagicChance = 2;
    public static int CleanChance = 3;
    public static int UndoChance = 5;

    public static int TotalChance
    {
        get { return MagicChance + CleanChance + UndoChance; } 
    }
}
