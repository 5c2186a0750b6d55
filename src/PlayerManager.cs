using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages player state at a higher level.
/// This does not control individual character logic;
/// Health, weapons, movement, etc are all handled by their respective components on the Player prefab.
/// This is purely a command &amp; control class.
/// </summary>
public class PlayerManager : SingletonBehaviour<PlayerManager>
{
    [SerializeField] private GameObject _characterPrefab;

    private Player _localPlayer;
    private List<Player> _characters = new List<Player>();

    public static Player LocalPlayer => Instance._localPlayer;
    /// <summary>
    /// Returns a copy, so callers may iterate while players register or deregister.
    /// </summary>
    public static Player[] AllCharacters => Instance._characters.ToArray();
    public static int NumCharacters => Instance._characters.Count;

    protected override void Awake()
    {
        base.Awake();

        // The local player is whichever Player is found in the scene at Awake, or null if none
        // exists.
        _localPlayer = FindObjectOfType<Player>();
    }

    public void RegisterCharacter(Player player)
    {
        _characters.Add(player);
    }

    public void DeregisterCharacter(Player player)
    {
        _characters.Remove(player);
    }

    /// <summary>
    /// Returns null when there are no players; on a tie the earlier registered one wins.
    /// </summary>
    public static Player GetNearestCharacter(Vector3 point)
    {
        Player nearestCharacter = null;
        float sqrDistance = float.PositiveInfinity;

        for (int i = 0; i < Instance._characters.Count; i++)
        {
            float sqr = (_instance._characters[i].transform.position - point).sqrMagnitude;
            if (sqr < sqrDistance)
            {
                sqrDistance = sqr;
                nearestCharacter = _instance._characters[i];
            }
        }

        return nearestCharacter;
    }

    public static Player GetCharacter(int playerIndex)
    {
        if (playerIndex < 0 || playerIndex >= Instance._characters.Count)
        {
            throw new UnityException("No Player for index: " + playerIndex);
        }

        return Instance._characters[playerIndex];
    }
}
