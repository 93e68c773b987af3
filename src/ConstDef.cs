/// <summary>
/// Tile and piece codes as StageManager reads them. StageManager compares them with the cells it
/// copies from StageData, so each one is the StageData code of the same meaning.
/// </summary>
public static class ConstDef
{
	public const int CUBE_BGTILE_BLANK = StageData.BACKGROUND_BLANK;
	public const int CUBE_BGTILE_SINGLE_TILE = StageData.BACKGROUND_WALL;
	public const int CUBE_BGTILE_GOLD = StageData.BACKGROUND_GOLD;
	public const int CUBE_BGTILE_CHAIN_1 = StageData.BACKGROUND_CHAIN;
	public const int CUBE_BGTILE_CHAIN_2 = StageData.BACKGROUND_DCHAIN;
	public const int CUBE_BGTILE_BLANK_WALL = StageData.BACKGROUND_W_BLANK;
	public const int CUBE_BGTILE_GOLD_H = StageData.BACKGROUND_GOLD_H;
	public const int CUBE_BGTILE_MUSHROOM = StageData.BACKGROUND_MUSHROOM;
	public const int CUBE_BGTILE_WALL_SINGLE = StageData.BACKGROUND_WALL_TYPE2;
	public const int CUBE_BGTILE_ALL_MUD = StageData.BACKGROUND_MUD;
	public const int CUBE_BGTILE_BLANK_NORMAL_FLOWER = StageData.BACKGROUND_BLANK_NO_FRUIT;
	public const int CUBE_BGTILE_BLANK_NORMAL_PIG = StageData.BACKGROUND_BLANK_TRAPPED_FRUIT;
	public const int CUBE_BGTILE_ENEMY_2 = StageData.BACKGROUND_FRUIT_ENEMY_2;
	public const int CUBE_BGTILE_ALL_MUD_1 = StageData.BACKGROUND_MUD_1;
	public const int CUBE_BGTILE_ALL_MUD_2 = StageData.BACKGROUND_MUD_2;
	public const int CUBE_BGTILE_ALL_MUD_3 = StageData.BACKGROUND_MUD_3;
	public const int CUBE_BGTILE_MUSHROOM_1 = StageData.BACKGROUND_MUSHROOM_1;
	public const int CUBE_BGTILE_MUSHROOM_2 = StageData.BACKGROUND_MUSHROOM_2;
	public const int CUBE_BGTILE_BLANK_NORMAL_PIG_MUD = StageData.BACKGROUND_BLANK_TRAPPED_INMUD_FRUIT;
	public const int CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT = StageData.BACKGROUND_BLANK_NO_FRUIT_MUD;
	public const int CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_1 = StageData.BACKGROUND_BLANK_NO_FRUIT_MUD_1;
	public const int CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_2 = StageData.BACKGROUND_BLANK_NO_FRUIT_MUD_2;
	public const int CUBE_BGTILE_BLANK_NORMAL_MUD_NOFRUIT_3 = StageData.BACKGROUND_BLANK_NO_FRUIT_MUD_3;
	public const int CUBE_BGTILE_FRUIT_BUG = StageData.BACKGROUND_BUG;
	public const int CUBE_BGTILE_FRUIT_BUG_MUD = StageData.BACKGROUND_BUG_MUD;
	public const int CUBE_BGTILE_FRUIT_BUG_MUD_1 = StageData.BACKGROUND_BUG_MUD_1;
	public const int CUBE_BGTILE_FRUIT_BUG_MUD_2 = StageData.BACKGROUND_BUG_MUD_2;
	public const int CUBE_BGTILE_FRUIT_BUG_MUD_3 = StageData.BACKGROUND_BUG_MUD_3;
	public const int CUBE_BGTILE_COUBLE_EGG = StageData.BACKGROUND_EGG_2;
	public const int CUBE_BGTILE_MUSHROOM_MUD = StageData.BACKGROUND_MUSHROOM_MUD;
	public const int CUBE_BGTILE_MUSHROOM_MUD_1 = StageData.BACKGROUND_MUSHROOM_MUD_1;
	public const int CUBE_BGTILE_MUSHROOM_MUD_2 = StageData.BACKGROUND_MUSHROOM_MUD_2;
	public const int CUBE_BGTILE_MUSHROOM_MUD_3 = StageData.BACKGROUND_MUSHROOM_MUD_3;
	public const int CUBE_BGTILE_MUSHROOM1_MUD = StageData.BACKGROUND_MUSHROOM_1_MUD;
	public const int CUBE_BGTILE_MUSHROOM1_MUD_1 = StageData.BACKGROUND_MUSHROOM_1_MUD_1;
	public const int CUBE_BGTILE_MUSHROOM1_MUD_2 = StageData.BACKGROUND_MUSHROOM_1_MUD_2;
	public const int CUBE_BGTILE_MUSHROOM1_MUD_3 = StageData.BACKGROUND_MUSHROOM_1_MUD_3;
	public const int CUBE_BGTILE_MUSHROOM2_MUD = StageData.BACKGROUND_MUSHROOM_2_MUD;
	public const int CUBE_BGTILE_MUSHROOM2_MUD_1 = StageData.BACKGROUND_MUSHROOM_2_MUD_1;
	public const int CUBE_BGTILE_MUSHROOM2_MUD_2 = StageData.BACKGROUND_MUSHROOM_2_MUD_2;
	public const int CUBE_BGTILE_MUSHROOM2_MUD_3 = StageData.BACKGROUND_MUSHROOM_2_MUD_3;
	public const int CUBE_BGTILE_FLOWER_1 = StageData.BACKGROUND_FLOWER_1;
	public const int CUBE_BGTILE_FLOWER_2 = StageData.BACKGROUND_FLOWER_2;
	public const int CUBE_BGTILE_FLOWER_3 = StageData.BACKGROUND_FLOWER_3;
	public const int CUBE_BGTILE_SPREAD_ICE = StageData.BACKGROUND_SPREAD_ICE;
	public const int CUBE_BGTILE_CASE_JEWEL_RED = StageData.BACKGROUND_CASE_RED;
	public const int CUBE_BGTILE_CASE_JEWEL_BLUE = StageData.BACKGROUND_CASE_BLUE;
	public const int CUBE_BGTILE_CASE_JEWEL_WHITE = StageData.BACKGROUND_CASE_WHITE;
	public const int CUBE_BGTILE_CASE_JEWEL_GREEN = StageData.BACKGROUND_CASE_GREEN;
	public const int CUBE_BGTILE_CASE_JEWEL_PURPLE = StageData.BACKGROUND_CASE_PURPLE;
	public const int CUBE_BGTILE_CHAIN_LOCK = StageData.BACKGROUND_CHAIN_LOCK;
	public const int CUBE_BGTILE_CHAIN_KEY = StageData.BACKGROUND_CHAIN_KEY;
	public const int CUBE_BGTILE_ENEMY_BRON = StageData.BACKGROUND_BLACK_HOLE;
	public const int CUBE_BGTILE_BLACK_HOLD_1 = StageData.BACKGROUND_BLACK_HOLE_1;
	public const int CUBE_BGTILE_BLACK_HOLD_2 = StageData.BACKGROUND_BLACK_HOLE_2;
	public const int CUBE_BGTILE_BLACK_HOLD_3 = StageData.BACKGROUND_BLACK_HOLE_3;
	public const int CUBE_BGTILE_BLACK_HOLD_4 = StageData.BACKGROUND_BLACK_HOLE_4;
	public const int CUBE_BGTILE_BLACK_HOLD_5 = StageData.BACKGROUND_BLACK_HOLE_5;
	public const int CUBE_BGTILE_BLACK_HOLD_6 = StageData.BACKGROUND_BLACK_HOLE_6;
	public const int CUBE_BGTILE_BLACK_HOLD_7 = StageData.BACKGROUND_BLACK_HOLE_7;
	public const int CUBE_BGTILE_BLACK_HOLD_8 = StageData.BACKGROUND_BLACK_HOLE_8;
	public const int CUBE_BGTILE_BLACK_HOLD_9 = StageData.BACKGROUND_BLACK_HOLE_9;
	public const int CUBE_BGTILE_WHITE_MINE_1 = StageData.BACKGROUND_WHITE_MINE_1;
	public const int CUBE_BGTILE_WHITE_MINE_2 = StageData.BACKGROUND_WHITE_MINE_2;
	public const int CUBE_BGTILE_WHITE_MINE_3 = StageData.BACKGROUND_WHITE_MINE_3;

	// Gather types: the piece type a GatherBullet hands to StageManager.AddGatherType.
	public const int CUBE_JEWEL = StageData.BACKGROUND_GOLDEN;
	public const int CUBE_EGG = StageData.BACKGROUND_EGG_3;
	public const int CUBE_PIG = StageData.BACKGROUND_PIG;
	public const int CUBE_PLANT = StageData.BACKGROUND_FLOWER_3;
	public const int CUBE_TARGET_CASE = StageData.BACKGROUND_CASE_FULL;
}
