using UnityEngine;

/// <summary>
/// The game's strings by id: 41 is the combo label's prefix, 60 to 88 are the tips shown during
/// play. IsChinese picks the title art from the system language.
/// </summary>
public class LangManager {

	private static LangManager _instance;

	private string[] _strings = new string[89];

	private LangManager(){
		_strings[41] = "Combo ";

		_strings[60] = "Swap two jewels next to each other to match three or more of a color.";
		_strings[61] = "Jewels can be moved to an empty grid.";
		_strings[62] = "Make all grid golden to finish a level.";
		_strings[63] = "Match jewels on a grid to make it golden.";
		_strings[64] = "Rocks block the way. Match next to them to destroy them.";
		_strings[65] = "A jewel covered with rock hides its color. Guess and match!";
		_strings[66] = "Ice spreads if you leave it. Destroy it as soon as you can!";
		_strings[67] = "A locked jewel opens when you move the key to its lock.";
		_strings[68] = "Move jewels into a case until it is full.";
		_strings[69] = "Move jewels into the black hole before its number reaches 0.";
		_strings[70] = "Match jewels next to a mine.";
		_strings[71] = "Skulls steal jewels. Match jewels next to them to clear them.";
		_strings[72] = "Match diamond fragments to make a bigger one, then a diamond.";
		_strings[73] = "Match again and you will get white jewels.";
		_strings[74] = "Match again within 3 seconds to keep your combo going.";
		_strings[75] = "The higher your score, the more stars you get. Three is the most.";
		_strings[76] = "Keep an eye on the moves and the time you have left.";
		_strings[77] = "The hammer smashes the jewel you choose.";
		_strings[78] = "Stuck? The reshuffle prop mixes up the board.";
		_strings[79] = "The bomb prop clears the jewels around the one you choose.";
		_strings[80] = "The time prop gives you back up to 60 seconds.";
		_strings[81] = "Tap an armed hammer or bomb again to put it back for free.";
		_strings[82] = "Every jewel of the coin color you clear gives you a coin.";
		_strings[83] = "Use coins to buy props or to continue.";
		_strings[84] = "You get a new life every 60 minutes, up to 5.";
		_strings[85] = "Failing a level costs a life.";
		_strings[86] = "The +2 and +5 minutes bonus gives you more time on every level.";
		_strings[87] = "Turn music and sound on or off in Settings.";
		_strings[88] = "Clear a level to unlock the next one on the map.";
	}

	public static LangManager GetInstance(){
		if(_instance == null){
			_instance = new LangManager();
		}
		return _instance;
	}

	public string GetString(int id){
		return _strings[id];
	}

	public bool IsChinese(){
		return Application.systemLanguage == SystemLanguage.Chinese
			|| Application.systemLanguage == SystemLanguage.ChineseSimplified
			|| Application.systemLanguage == SystemLanguage.ChineseTraditional;
	}
}
