/*
 * Exposes player options as properties over PlayerPrefs, so they persist between sessions; when
 * nothing is saved, sensitivity defaults to 0.33333 and both volumes to 1.
 */
using UnityEngine;

public static class GameSettings
{
    public static bool InvertMouse
    {
        get
        {
            // The flag is stored as an int; only 1 reads as true, so any other stored value means
            // not inverted.
            return PlayerPrefs.GetInt("InvertMouse", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("InvertMouse", value ? 1 : 0);
        }
    }

    public static float MouseSensitivity
    {
        get
        {
            return PlayerPrefs.GetFloat("MouseSensitivity", 0.33333f);
        }
        set
        {
            PlayerPrefs.SetFloat("MouseSensitivity", value);
        }
    }

    public static float MusicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("MusicVolume", 1f);
        }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
        }
    }

    public static float SFXVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("SFXVolume", 1f);
        }
        set
        {
            PlayerPrefs.SetFloat("SFXVolume", value);
        }
    }
}
