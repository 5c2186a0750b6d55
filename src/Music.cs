/*
 * Crossfades two looping, persistent tracks, combat and idle, which are held in static fields so
 * they carry across scenes. OnRoomOpened cuts straight to combat and tracks the room. Update
 * pushes the saved volume settings into the mixer and moves the blend toward its target. Once
 * every tracked room reports cleared, Update waits 2 s and then fades back to idle. A missing or
 * dead local player forces full idle. StopMusic destroys both tracks so that StartPlaying can
 * create new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Music : SingletonBehaviour<Music>
{
    [SerializeField]
    private EffectSoundBank _musicBank;
    [SerializeField]
    private EffectSoundBank _idleMusicBank;
    [SerializeField]
    private AudioMixer _mixer;

    private static EffectSoundInstance _music;
    private static EffectSoundInstance _idleMusic;

    private List<Room> _nonClearedRooms = new List<Room>();

    private float _calmDownTimer;
    private float _targetVolumeBlend;

    private void Start()
    {
        StartPlaying();
        // The victory scene starts silent; the tracks can be started again later through
        // StartPlaying.
        if (GameManager.IsVictoryLevel)
        {
            StopMusic();
        }
    }

    public void StartPlaying()
    {
        // The null check stops a Music in a later scene, or a repeat call, from starting duplicate
        // tracks.
        if (!Cheats.Instance.NoMusic && _music == null)
        {
            _music = _musicBank.Play();
            _music.SetLooping(true);
            _music.SetPersistant(true);

            _idleMusic = _idleMusicBank.Play();
            _idleMusic.SetLooping(true);
            _idleMusic.SetPersistant(true);
        }

        // With NoMusic on there may be no tracks, so there are no volumes to reset.
        if (_music == null)
        {
            return;
        }

        _music.VolumeMultiplier = 0f;
        _idleMusic.VolumeMultiplier = 1f;
    }

    private void Update()
    {
        if(_music == null)
        {
            return;
        }

        _mixer.SetFloat("SFXVolume", MathUtils.LinearToDecibel(GameSettings.SFXVolume));
        _mixer.SetFloat("MusicVolume", MathUtils.LinearToDecibel(GameSettings.MusicVolume));

        if (PlayerManager.LocalPlayer == null || PlayerManager.LocalPlayer.Health.IsDead)
        {
            _idleMusic.VolumeMultiplier = 1f;
            _music.VolumeMultiplier = 0f;

            _targetVolumeBlend = 0f;
            return;
        }
        // At 0.5 per second, a full swing between 0 and 1 takes 2 s.
        _music.VolumeMultiplier = Mathf.MoveTowards(_music.VolumeMultiplier, _targetVolumeBlend, Time.deltaTime * 0.5f);
        _idleMusic.VolumeMultiplier = Mathf.MoveTowards(_idleMusic.VolumeMultiplier, (1f - _targetVolumeBlend), Time.deltaTime * 0.5f);

        if (_calmDownTimer > 0f)
        {
            _calmDownTimer -= Time.deltaTime;
            if(_calmDownTimer <= 0f)
            {
                _targetVolumeBlend = 0f;
            }
        }

        for (int i = 0; i < _nonClearedRooms.Count; i++)
        {
            if (_nonClearedRooms[i].IsCleared)
            {
                _nonClearedRooms.RemoveAt(i);
                // Stepping back after RemoveAt keeps the next room from being skipped.
                i--;
                if(_nonClearedRooms.Count == 0)
                {
                    _calmDownTimer = 2f;
                }
            }
        }
    }

    public static void StopMusic()
    {
        if(_music != null)
        {
            _music.StopAndDestroy();
            _idleMusic.StopAndDestroy();
        }
        _music = null;
        _idleMusic = null;
    }

    public void OnRoomOpened(Room room)
    {
        _nonClearedRooms.Add(room);
        // With NoMusic on there may be no tracks to cut over.
        if (_music != null)
        {
            _music.VolumeMultiplier = 1f;
            _idleMusic.VolumeMultiplier = 0f;
        }

        // Resetting the calm-down timer cancels any pending fade back to idle.
        _targetVolumeBlend = 1f;

        _calmDownTimer = 0f;
    }
}
