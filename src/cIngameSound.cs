/*
 * Plays character sounds through this object's AudioSource under the audio manager singleton,
 * which this component registers with in Start. Start also caches the AudioSource, and each method
 * here except PlaySound does nothing until it is found.
 */
using UnityEngine;

public class cIngameSound : MonoBehaviour {


    /// <summary>
    /// Sized by COUNT and indexed by casting an eSound value, so clip slots follow the enum order.
    /// </summary>
    public AudioClip[] m_AvailableSounds = new AudioClip[(int)eSound.COUNT];

    public enum eSound {
        FOOTSTEP_RIGHT = 0,
        FOOTSTEP_LEFT = 1,
        COUNT ,
    };

    private AudioSource m_AudioSource;

    public bool m_bAutoPlay = true;

    private cAudioManager m_AudioManager;

    private void Start() {

        m_AudioManager = cAudioManager.GetInstance();
        m_AudioManager.RegisterInGameSound(this);

        m_AudioSource = (AudioSource)gameObject.GetComponent(typeof(AudioSource));
    }

    private void OnEnable() {

        // Unity runs OnEnable before Start, so on the first enable this source is still unset and
        // nothing plays.
        if (m_AudioSource) {

            if (m_AudioManager.IsAudioEnabled()) {
                if (!m_AudioSource.isPlaying && m_bAutoPlay) {
                    m_AudioSource.Play();
                }
            } else {
                m_AudioSource.Stop();
            }
        }
    }

    public void SetSoundPaused(bool bPaused) {

        if (m_AudioSource) {

            if (bPaused) {
                m_AudioSource.Pause();
            } else {
                m_AudioSource.UnPause();
            }
        }
    }

    public void SetSoundEnabled(bool bEnabled) {

        if (m_AudioSource) {

            if (bEnabled) {

                if (m_bAutoPlay) {
                    m_AudioSource.Play();
                }

            } else {
                m_AudioSource.Stop();
            }

        }
    }

    public void PlaySound( eSound sound, float fMinPitch = 0f, float fMaxPitch = 0f ) {

        if (m_AudioManager.IsAudioEnabled() && m_AudioSource.enabled ) {

            m_AudioSource.clip = m_AvailableSounds[ (int)sound ];
            // Pitch changes only when fMaxPitch is positive; for example, 0.1 and 0.2 give a pitch
            // between 0.8 and 0.9.
            if (fMaxPitch > 0) {
                m_AudioSource.pitch = 1f - Random.Range(fMinPitch, fMaxPitch );
            }
            m_AudioSource.Play();
        }
    }
}
