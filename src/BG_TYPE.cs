/// <summary>
/// What StageManager.GetBackgroundBlockType reports for a cell off the board. It is no cell code.
/// </summary>
public enum BG_TYPE
{
	OUTSIDE = -1
}
