using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Ins;
    public AudioSource music;
    public AudioSource sound;
    public AudioClip[] musicClips;
    /// <summary>
    /// One clip for each TypeClip, in its order.
    /// </summary>
    public AudioClip[] clips;

    void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }
    }

    /// <summary>
    /// Fades the music out on unscaled time, so it also runs while the game is stopped.
    /// </summary>
    public void FadeMusic(UnityAction callback, float time)
    {
        music.DOKill();
        music.DOFade(0, time).SetUpdate(true).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    public void PlayMusicRandom(float volume)
    {
        PlayMusic(musicClips[Random.Range(0, musicClips.Length)], volume);
    }

    public void PlayMusic(TypeClip type, float volume)
    {
        PlayMusic(clips[(int)type], volume);
    }

    void PlayMusic(AudioClip clip, float volume)
    {
        music.DOKill();
        music.clip = clip;
        music.volume = volume;
        music.loop = true;
        music.Play();
    }

    public void PlayClipSingle(TypeClip type, float volume)
    {
        sound.PlayOneShot(clips[(int)type], volume);
    }
}
