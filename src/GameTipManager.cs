/*
 * A lazily created plain singleton that picks a random tip string.
 */
using UnityEngine;

public class GameTipManager {
    private static GameTipManager _instance;

    private GameTipManager() { }

    public static GameTipManager GetInstance() {
        if (_instance == null) {
            _instance = new GameTipManager();
        }
        return _instance;
    }

    public string GetRandomTip() {
        // The integer Random.Range excludes 89, so tip ids run from 60 to 88. Each is looked up
        // through LangManager and trimmed.
        int tipId = Random.Range(60, 89);
        return LangManager.GetInstance().GetString(tipId).Trim();
    }
}
