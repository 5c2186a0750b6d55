/*
 * Holds shared layer masks and the run's scoring. Per-level kills and time are reset in Start,
 * while running totals sit in static fields that outlive scene loads. Start finds the active
 * scene's index in GameConfig.Levels, and the clock only advances in listed levels while the local
 * player is not dead. CompleteLevel adds the level's figures to the totals, then loads the level
 * end screen. LoadNextLevel moves on from the stored index, and LoadTitleScreen zeroes the totals
 * and stops the music, so a fresh run begins.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonBehaviour<GameManager>
{
    public static readonly LayerMask ThingsProjectilesCanHit = new LayerMask().With(11, 9, 8, 12, 16, 15);
    public static readonly LayerMask ThingsBloodSplatterCanHit = new LayerMask().With(8, 16);
    public static readonly LayerMask ThingsThatCanSpawnABulletHole = new LayerMask().With(8, 16);
    public static readonly LayerMask ThingsThatSpawnBloodWhenHit = new LayerMask().With(11, 12);
    public static readonly LayerMask ThingsThatSpawnDustWhenHit = new LayerMask().With(8, 16, 9, 15);
    public static readonly LayerMask ThingsThatBlockEnemyLOS = new LayerMask().With(8, 9, 16);
    public static readonly LayerMask ThingsMeleeWeaponsCanHit = new LayerMask().With(12);
    public static readonly LayerMask ThingsPlayerCanKick = new LayerMask().With(11, 9, 15);
    public static readonly LayerMask ThingsThatAreKnockedByProjectiles = new LayerMask().With(11, 9, 15);
    public static readonly LayerMask ThingsThatCanDamageEnemiesByColliding = new LayerMask().With(9, 15);

    [SerializeField]
    private GameObject[] _crucialPrefabs;

    /// <summary>
    /// These are static, so their values survive the Single-mode scene loads below; each scene's
    /// Start resets the per-level ones.
    /// </summary>
    private static float _levelTime;
    private static int _goonsKilled;
    private static int _maxGoons;
    private static int _levelIndex;

    private static int _totalGoons;
    private static int _totalMaxGoons;
    private static float _totalTime;

    public static float LevelTime => _levelTime;
    public static int GoonsKilled => _goonsKilled;
    public static int MaxGoons => _maxGoons;
    public static int TotalGoons => _totalGoons;
    public static int TotalMaxGoons => _totalMaxGoons;

    public static int LevelIndex => _levelIndex;
    /// <summary>
    /// Compares scene names, so this is true only while the victory scene is active.
    /// </summary>
    public static bool IsVictoryLevel => ScriptableObjectSingleton<GameConfig>.Instance.VictoryLevel.SceneName == SceneManager.GetActiveScene().name;

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < _crucialPrefabs.Length; i++)
        {
            // Each crucial prefab is created fresh at the origin whenever a GameManager wakes.
            Instantiate(_crucialPrefabs[i], Vector3.zero, Quaternion.identity);
        }
    }

    void Start()
    {
        _levelTime = 0f;
        _goonsKilled = 0;
        _maxGoons = EnemyManager.Instance.AllEnemies.Count;
        // -1 marks a scene that is not in Levels, such as a menu; Update then stops timing.
        _levelIndex = -1;

        for (int i = 0; i < ScriptableObjectSingleton<GameConfig>.Instance.Levels.Length; i++)
        {
            if(ScriptableObjectSingleton<GameConfig>.Instance.Levels[i].SceneName == SceneManager.GetActiveScene().name)
            {
                _levelIndex = i;
                break;
            }
        }
    }

    private void Update()
    {
        if(!PlayerManager.LocalPlayer.Health.IsDead && _levelIndex >= 0)
        {
            _levelTime += Time.deltaTime;
        }
    }

    public static string GetLevelTimeText()
    {
        TimeSpan t = TimeSpan.FromSeconds(_levelTime);

        // Milliseconds runs from 0 to 999, so dividing by 10 and flooring gives hundredths: 75.678
        // s formats as 01:15.67.
        int hundredths = Mathf.FloorToInt(t.Milliseconds / 10f);
        // Minutes is only the minutes part, so hours are dropped: 3725 s reads 02:05.00.
        return t.Minutes.ToString("D2") + ":" + t.Seconds.ToString("D2") + "." + hundredths.ToString("D2");
    }

    public static string GetTotalTimeText()
    {
        TimeSpan t = TimeSpan.FromSeconds(_totalTime);

        int hundredths = Mathf.FloorToInt(t.Milliseconds / 10f);
        return t.Minutes.ToString("D2") + ":" + t.Seconds.ToString("D2") + "." + hundredths.ToString("D2");
    }

    public void OnEnemyKilled()
    {
        _goonsKilled++;
    }

    public void CompleteLevel()
    {
        // Totals are added before the scene load, because the next scene's Start resets the
        // per-level fields.
        _totalMaxGoons += _maxGoons;
        _totalGoons += _goonsKilled;
        _totalTime += _levelTime;

        ScriptableObjectSingleton<GameConfig>.Instance.LevelEndScreen.Load(LoadSceneMode.Single);
    }

    public static void LoadFirstLevel()
    {
        ScriptableObjectSingleton<GameConfig>.Instance.Levels[0].Load(LoadSceneMode.Single);
    }

    public static void LoadVictoryLevel()
    {
        ScriptableObjectSingleton<GameConfig>.Instance.VictoryLevel.Load(LoadSceneMode.Single);
    }

    public static void LoadTitleScreen()
    {
        _totalGoons = 0;
        _totalMaxGoons = 0;
        _totalTime = 0f;
        Music.StopMusic();
        ScriptableObjectSingleton<GameConfig>.Instance.TitleScreen.Load(LoadSceneMode.Single);
    }

    public static void LoadGameEndScreen()
    {
        ScriptableObjectSingleton<GameConfig>.Instance.EndGameScreen.Load(LoadSceneMode.Single);
    }

    public static void LoadNextLevel()
    {
        // The victory level follows the last listed level; with an index of -1 this picks
        // Levels[0].
        if(_levelIndex == ScriptableObjectSingleton<GameConfig>.Instance.Levels.Length - 1)
        {
            ScriptableObjectSingleton<GameConfig>.Instance.VictoryLevel.Load(LoadSceneMode.Single);
        }
        else
        {
            ScriptableObjectSingleton<GameConfig>.Instance.Levels[_levelIndex + 1].Load(LoadSceneMode.Single);
        }
    }
}
