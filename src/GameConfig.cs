/*
 * Lists the scenes the game moves between; GameManager indexes Levels to find the current and next
 * level.
 */
using UnityEngine;

public class GameConfig : ScriptableObjectSingleton<GameConfig>
{
    public SceneReference TitleScreen;
    public SceneReference LevelEndScreen;
    public SceneReference VictoryLevel;
    public SceneReference EndGameScreen;

    public SceneReference[] Levels;
}
