/*
 * Plays the menu sound clips through one shared source and switches the music and the registered
 * in-game sounds on or off. Start applies one saved player setting to both switches, and an
 * application pause or resume is passed to every registered in-game sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the menu sounds and holds the global music and sound switches, which reach every
/// registered cIngameSound.
/// </summary>
public class cAudioManager : MonoBehaviour
{
    public enum eSound
    {
        BUTTON_PRESS = 0,
        CHARACTER_SELECT_LEFT_RIGHT = 1,
        COUNT,
    }

    /// <summary>
    /// Indexed by (int)eSound, so entry 0 is the button press and entry 1 the left-right sound;
    /// COUNT sizes the array to 2.
    /// </summary>
    public AudioClip[] m_Sounds = new AudioClip[(int)eSound.COUNT];
    public AudioSource m_MusicSource;
    public AudioSource m_SoundSource;

    private static cAudioManager ms_Instance = null;

    private List<cIngameSound> m_InGameSounds = new List<cIngameSound>();
    private bool m_bSoundsEnabled = true;

    private void Awake()
    {
        ms_Instance = this;
    }

    private void Start()
    {
        // Music and sounds start from the saved setting.
        bool l_bEnabled = !cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC);
        // Both switches come from the same saved setting, so a player who disabled music also
        // starts with sounds off.
        ToggleMusicGlobal(l_bEnabled);
        ToggleSoundsGlobal(l_bEnabled);
    }

    private void OnApplicationPause(bool bPaused)
    {
        foreach (cIngameSound l_Sound in m_InGameSounds)
        {
            l_Sound.SetSoundPaused(bPaused);
        }
    }

    public static cAudioManager GetInstance()
    {
        return ms_Instance;
    }

    public void TryPlaySound(eSound sound)
    {
        if (m_bSoundsEnabled)
        {
            // Each menu sound replaces the clip on the one shared source, cutting off any sound
            // still playing.
            m_SoundSource.clip = m_Sounds[(int)sound];
            m_SoundSource.Play();
        }
    }

    public void RegisterInGameSound(cIngameSound sound)
    {
        // A second registration of the same sound is ignored, so it receives each switch only
        // once.
        if (!m_InGameSounds.Contains(sound))
        {
            m_InGameSounds.Add(sound);
        }
    }

    public bool IsAudioEnabled()
    {
        return m_bSoundsEnabled;
    }

    public void ToggleMusicGlobal(bool bEnabled)
    {
        if (bEnabled)
        {
            m_MusicSource.Play();
        }
        else
        {
            m_MusicSource.Stop();
        }
    }

    public void ToggleSoundsGlobal(bool bEnabled)
    {
        m_bSoundsEnabled = bEnabled;
        foreach (cIngameSound l_Sound in m_InGameSounds)
        {
            l_Sound.SetSoundEnabled(bEnabled);
        }
    }
}
