/*
 * Checks that Play on the title opens the map (view 1) with stage 1 shown open, and that clicking
 * stage 1 opens its description window with a Play button.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TitlePlayLeadsToTheMapWithTheFirstStageOpen()
	{
		Assert.Contains("Title", Show());
		Do("click Title/Play");
		Assert.Equal(1, UIManager.GetInstance().CurrentView());
		Assert.Contains("stageBg [StageOn]", Show("Map/MapPanel/AAATempO/Stage1"));
		Do("click Map/MapPanel/AAATempO/Stage1");
		// Clicking a stage opens its description window rather than the game.
		Assert.Contains("Play", Show("MessageWindow/StageDesc(Clone)"));
	}
}
