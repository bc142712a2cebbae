/*
 * Routes all game audio through three separate sources, one each for effects, voice and music,
 * reached through the static Instance that Awake sets. Pause records whether effects and voice
 * were playing, so that Resume restarts only those two, while music always resumes.
 * FadeAudioFunction is a coroutine, so the caller must start it with StartCoroutine for the volume
 * ramp to happen.
 */
using UnityEngine;
using System.Collections;

public enum FadeAudio
{
    In,
    Out
};

public class SoundController : MonoBehaviour
{
    #region Controller

    /// <summary>
    /// Every Awake overwrites this, so if a scene has several of these components, the last one to
    /// wake wins; it stays null until the first Awake runs.
    /// </summary>
    private static SoundController instance = null;
    public static SoundController Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    #endregion

    #region Atributes

    public AudioSource       soundAudioSource;
    public AudioSource       musicAudioSource;
    public AudioSource       voiceAudioSource;

    /// <summary>
    /// Pause fills these in and Resume reads them; calling Resume without a Pause before it leaves
    /// them at their default false.
    /// </summary>
    private bool soundIsPlaying;
    private bool voiceIsPlaying;

    #endregion



    #region Sound

    public void PlaySound(AudioClip audioClip)
    {
        soundAudioSource.clip = audioClip;
        soundAudioSource.Play();
    }

    public void StopSound()
    {
        soundAudioSource.Stop();
    }

    public bool IsPlayingSound()
    {
        return soundAudioSource.isPlaying;
    }

    public void RestoreSoundSetup()
    {
        soundAudioSource.volume = 0.5f;
        soundAudioSource.loop = false;
    }

    #endregion



    #region Voice

    public void PlayVoice(AudioClip audioClip)
    {
        voiceAudioSource.clip = audioClip;
        voiceAudioSource.Play();
    }

    public void StopVoice()
    {
        voiceAudioSource.Stop();
    }

    public bool IsPlayingVoice()
    {
        return voiceAudioSource.isPlaying;
    }

    #endregion



    #region Music

    public void PlayMusic(AudioClip audioClip)
    {
        // The clip only restarts when its name differs, so asking for the track that is already
        // playing keeps it going rather than starting it over. Because the check compares names,
        // two different clips that share a name count as the same.
        if (musicAudioSource.clip == null || audioClip.name != musicAudioSource.clip.name)
        {
            musicAudioSource.clip = audioClip;
            musicAudioSource.Play() ;
        }
    }

    #endregion



    #region Common

    public void Pause()
    {
        if(soundAudioSource)
        {
            soundIsPlaying = IsPlayingSound();
            soundAudioSource.Pause();
        }

        if (voiceAudioSource)
        {
            voiceIsPlaying = IsPlayingVoice();
            voiceAudioSource.Pause();
        }

        if (musicAudioSource)
            musicAudioSource.Pause();
    }

    public void Resume()
    {
        if (soundAudioSource && soundIsPlaying)
            soundAudioSource.Play();

        if (voiceAudioSource && voiceIsPlaying)
            voiceAudioSource.Play();

        if (musicAudioSource)
            musicAudioSource.Play();
    }

    public IEnumerator FadeAudioFunction(float timer, FadeAudio fadeType, AudioSource source)
    {
        float   i         = 0.0f;
        // Each frame, i grows by step times deltaTime, and the loop ends once i passes timer. For
        // example, timer 2 gives step 0.5, so i grows by 0.5 per second of deltaTime and reaches 2
        // after about 4 seconds. Lerp starts from the current volume each time, so the change
        // eases off, and once i reaches 1 the volume sits on the target.
        float   step      = 1.0f / timer;
        float   volumeIn  = 0.3f;
        float   volumeOut = 0.0f;

        while (i <= timer)
        {
            i += step * Time.deltaTime;

            switch (fadeType)
            {
                case FadeAudio.In:
                    source.volume = Mathf.Lerp(source.volume, volumeIn, i);
                    break;

                case FadeAudio.Out:
                    source.volume = Mathf.Lerp(source.volume, volumeOut, i);
                    break;
            }

            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    #endregion
}
