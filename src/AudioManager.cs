/*
 * Plays the two serialized clips as one-shots through an AudioSource that Awake adds, so neither
 * play call works before Awake has run.
 */
using UnityEngine;

public class AudioManager : ElneDor<AudioManager>
{
    [SerializeField]
    private AudioClip m_BtnClickClip;
    [SerializeField]
    private AudioClip m_GiftClip;
    private AudioSource m_AudioSource;

    void Awake()
    {
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBtnClickEffect()
    {
        m_AudioSource.PlayOneShot(m_BtnClickClip);
    }

    public void PlayGiftEffect()
    {
        m_AudioSource.PlayOneShot(m_GiftClip);
    }
}
