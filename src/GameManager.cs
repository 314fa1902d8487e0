using UnityEngine;

public class GameManager
{
    // One instance for the whole game, so it outlives scene loads.
    public static readonly GameManager Instance = new GameManager();

    // null while playing, "Loose" after a failure.
    public string GameStatus;
    // 1-based.
    public int    CurrentLevel = 1;
    public int    Objectives;

    public void LevelCheck()
    {
        Object.FindObjectOfType<LevelManager>().OnLevelCheck();
    }
}
