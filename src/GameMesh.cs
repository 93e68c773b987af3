/// <summary>
/// Holds the piece types that GameEngine tests next to a match. Each equals the type of the piece
/// it stands for, the same number as its StageData code.
/// </summary>
public class GameMesh
{
	public enum CubeColor
	{
		// Enemies lose one part per hit, 13 to 14 to 15, and the 15 is destroyed.
		CubeColor_ThousandBird_Part3 = StageData.BACKGROUND_FRUIT_ENEMY_3,
		CubeColor_ThousandBird_Part2 = StageData.BACKGROUND_FRUIT_ENEMY_2,
		CubeColor_ThousandBird_Part1 = StageData.BACKGROUND_FRUIT_ENEMY_1,
		CubeColor_Bug_Normal = StageData.BACKGROUND_BUG,
		// The pig (skull): a match beside it destroys it, as stage 251's tutorial asks.
		CubeColor_Chili_Normal = StageData.BACKGROUND_PIG,
		CubeColor_Flower_Black = StageData.BACKGROUND_FLOWER_1,
		CubeColor_Flower_Red = StageData.BACKGROUND_FLOWER_2,
		CubeColor_Flower_White = StageData.BACKGROUND_FLOWER_3,
		CubeColor_Mushroom_Black = StageData.BACKGROUND_WHITE_MINE_1,
		CubeColor_Mushroom_White = StageData.BACKGROUND_WHITE_MINE_2,
		CubeColor_Mushroom_Red = StageData.BACKGROUND_WHITE_MINE_3
	}
}
