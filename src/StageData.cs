/*
 * Holds a shared StageData reference, a two-dimensional integer grid, and the integer codes for
 * what a stage cell's background can hold. The codes are plain int constants of the same type as
 * the grid's elements, so a cell value can be compared with them directly using ==. Being const,
 * each value is compiled into any code that uses it, so renumbering one means rebuilding
 * everything that reads it.
 */
using UnityEngine;

public partial class StageData
{
    /// <summary>
    /// Static, so one reference is shared by every StageData object; it stays null until something
    /// assigns it.
    /// </summary>
    private static StageData _instance;

    /// <summary>
    /// Grid of background codes; null until allocated, and every cell of a newly allocated int
    /// array starts at 0.
    /// </summary>
    private int[,] _data;

    /// <summary>
    /// Zero equals the int default, so any cell of a fresh grid that is never written reads as
    /// blank.
    /// </summary>
    public const int BACKGROUND_BLANK = 0;
    public const int BACKGROUND_WALL = 1;
    public const int BACKGROUND_GOLD = 2;
    public const int BACKGROUND_CHAIN = 3;
    public const int BACKGROUND_DCHAIN = 4;
    public const int BACKGROUND_TCHAIN = 5;
    public const int BACKGROUND_W_BLANK = 6;
    public const int BACKGROUND_GOLD_H = 7;
    public const int BACKGROUND_MUSHROOM = 8;
    public const int BACKGROUND_WALL_TYPE2 = 9;
    public const int BACKGROUND_MUD = 10;
    public const int BACKGROUND_BLANK_NO_FRUIT = 11;
    public const int BACKGROUND_BLANK_TRAPPED_FRUIT = 12;
    /// <summary>
    /// In this group the suffix runs opposite to the value: ENEMY_3 is 13 and ENEMY_1 is 15, unlike
    /// the other numbered groups, which ascend.
    /// </summary>
    public const int BACKGROUND_FRUIT_ENEMY_3 = 13;
    public const int BACKGROUND_FRUIT_ENEMY_2 = 14;
    public const int BACKGROUND_FRUIT_ENEMY_1 = 15;
    /// <summary>
    /// Each numbered variant is its own code (16, 17, 18), so checking for "any MUD" needs every
    /// variant tested, not only BACKGROUND_MUD.
    /// </summary>
    public const int BACKGROUND_MUD_1 = 16; // MUD 놓일 수 있던 자리
    public const int BACKGROUND_MUD_2 = 17; // MUD 놓일 수 있던 자리
    public const int BACKGROUND_MUD_3 = 18; // MUD 놓일 수 있던 자리
    public const int BACKGROUND_MUSHROOM_1 = 19; // Mushroom 놓일 수 있던 자리
    public const int BACKGROUND_MUSHROOM_2 = 20;  // Mushroom 놓일 수 있던 자리
    public const int BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT = 21;
    public const int BACKGROUND_BLANK_NO_FRUIT_MUD = 22;
    public const int BACKGROUND_BLANK_NO_FRUIT_MUD_1 = 23;
    public const int BACKGROUND_BLANK_NO_FRUIT_MUD_2 = 24;
    public const int BACKGROUND_BLANK_NO_FRUIT_MUD_3 = 25;
    public const int BACKGROUND_BUG = 26;
    public const int BACKGROUND_BUG_MUD = 27;
    public const int BACKGROUND_BUG_MUD_1 = 28;
    public const int BACKGROUND_BUG_MUD_2 = 29;
    public const int BACKGROUND_BUG_MUD_3 = 30;
    public const int BACKGROUND_EGG_1 = 31;
    public const int BACKGROUND_EGG_2 = 32;
    public const int BACKGROUND_EGG_3 = 33;
    public const int BACKGROUND_MUSHROOM_MUD = 34;
    public const int BACKGROUND_MUSHROOM_MUD_1 = 35;
    public const int BACKGROUND_MUSHROOM_MUD_2 = 36;
    public const int BACKGROUND_MUSHROOM_MUD_3 = 37;
    public const int BACKGROUND_MUSHROOM_1_MUD = 38;
    public const int BACKGROUND_MUSHROOM_1_MUD_1 = 39;
    public const int BACKGROUND_MUSHROOM_1_MUD_2 = 40;
    public const int BACKGROUND_MUSHROOM_1_MUD_3 = 41;
    public const int BACKGROUND_MUSHROOM_2_MUD = 42;
    public const int BACKGROUND_MUSHROOM_2_MUD_1 = 43;
    public const int BACKGROUND_MUSHROOM_2_MUD_2 = 44;
    public const int BACKGROUND_MUSHROOM_2_MUD_3 = 45;
    public const int BACKGROUND_FLOWER_1 = 46;
    public const int BACKGROUND_FLOWER_2 = 47;
    public const int BACKGROUND_FLOWER_3 = 48;
    public const int BACKGROUND_ICE_FRUIT_1 = 49;
    public const int BACKGROUND_ICE_FRUIT_2 = 50;
    public const int BACKGROUND_ICE_FRUIT_3 = 51;
    public const int BACKGROUND_PIG = 52;
    public const int BACKGROUND_GOLDEN = 53;
    public const int BACKGROUND_SPREAD_ICE = 54;
    public const int BACKGROUND_CASE_RED = 55;
    public const int BACKGROUND_CASE_BLUE = 56;
    public const int BACKGROUND_CASE_WHITE = 57;
    public const int BACKGROUND_CASE_GREEN = 58;
    public const int BACKGROUND_CASE_PURPLE = 59;
    public const int BACKGROUND_CASE_FULL = 60;
    public const int BACKGROUND_CHAIN_LOCK = 61;
    public const int BACKGROUND_CHAIN_KEY = 62;
    public const int BACKGROUND_BLACK_HOLE = 63;
    public const int BACKGROUND_BLACK_HOLE_CLOSE = 64;
    /// <summary>
    /// Numbering skips from 64 to 71, leaving 65 to 70 with no name here; holes 1 to 9 are
    /// consecutive, so hole n is 70 + n, e.g. 5 gives 75.
    /// </summary>
    public const int BACKGROUND_BLACK_HOLE_1 = 71;
    public const int BACKGROUND_BLACK_HOLE_2 = 72;
    public const int BACKGROUND_BLACK_HOLE_3 = 73;
    public const int BACKGROUND_BLACK_HOLE_4 = 74;
    public const int BACKGROUND_BLACK_HOLE_5 = 75;
    public const int BACKGROUND_BLACK_HOLE_6 = 76;
    public const int BACKGROUND_BLACK_HOLE_7 = 77;
    public const int BACKGROUND_BLACK_HOLE_8 = 78;
    public const int BACKGROUND_BLACK_HOLE_9 = 79;
    /// <summary>
    /// Continues right after 79, so mines 1 to 3 take 80 to 82.
    /// </summary>
    public const int BACKGROUND_WHITE_MINE_1 = 80;
    public const int BACKGROUND_WHITE_MINE_2 = 81;
    public const int BACKGROUND_WHITE_MINE_3 = 82;
}
