using UnityEngine;

public class Cheats : SingletonBehaviour<Cheats>
{
    public bool GodMode;
    public bool InfiniteAmmo;
    public bool NoMusic;
    
    /// <summary>
    /// Cheats persist only in the editor. Builds reset every flag at startup.
    /// </summary>
    private void Start()
    {
        if (!Runtime.IsEditor)
        {
            GodMode = false;
            InfiniteAmmo = false;
            NoMusic = false;
        }
    }
    
    private void Update()
    {
        if (Keyboard.GetCombinationDown(ModifierKey.None, KeyCode.G))
        {
            GodMode = !GodMode;
        }
        if (Keyboard.GetCombinationDown(ModifierKey.None, KeyCode.I))
        {
            InfiniteAmmo = !InfiniteAmmo;
        }
        if (Keyboard.GetCombinationDown(ModifierKey.None, KeyCode.M))
        {
            NoMusic = !NoMusic;
        }
    }
}
