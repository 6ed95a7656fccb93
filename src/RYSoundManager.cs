/*
 * Plays game music and sound effects through pools of AudioSource children created under this
 * object. Clips are loaded from the audio asset bundle on first use and cached by their AudioClips
 * value. Effects use any idle pooled source, or an overflow source that is destroyed once its clip
 * length has passed. Music crossfades: the previous source fades out while the new one fades in
 * over m_fadeDuration, and the shared fade fields tell the DOTween callbacks which sources to
 * drive. The "sound_enabled" and "music_enabled" player preferences gate playback, and
 * SharedInstance lazily builds the single component that Awake registers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;

using Almevia;

public class RYSoundManager : MonoBehaviour
{
    /// <summary>
    /// Awake sets this as well as SharedInstance, so the instance that woke most recently is the
    /// one returned.
    /// </summary>
    private static RYSoundManager m_GlobalRef = null;

    /// <summary>
    /// Music source started by the latest PlayMusic; PlayBGMusic passes it as the source to fade
    /// out when the next track begins.
    /// </summary>
    AudioSource m_lastPlayedMusicSource = null;
    /// <summary>
    /// Source currently fading out. The fade-out tween callbacks read this field on every tick
    /// rather than capturing the source, so replacing it redirects a running tween.
    /// </summary>
    AudioSource m_audioSourceToFadeOut = null;
    /// <summary>
    /// Source currently fading in; FadeInTweenUpdate reads it on every tick in the same way.
    /// </summary>
    AudioSource m_audioSourceToFadeIn = null;

    /// <summary>
    /// Starting size of both the SFX pool and the music pool, and the count above which
    /// CleanUpAudioSources starts removing sources.
    /// </summary>
    private int m_maxAudioSources = 2;
    /// <summary>
    /// Length in seconds of each music fade-in and fade-out tween.
    /// </summary>
    private float m_fadeDuration = 1.2f;

    /// <summary>
    /// Music clips keyed by the integer value of AudioClips; a value is whatever LoadSound
    /// returned, which can be null.
    /// </summary>
    private Dictionary<int, System.Object> m_musicList = new Dictionary<int, System.Object>();
    /// <summary>
    /// Effect clips keyed the same way; only non-null loads are stored, and the signature tune is
    /// never stored.
    /// </summary>
    [SerializeField]
    private Dictionary<int, System.Object> m_SFXSoundList = new Dictionary<int, System.Object>();

    /// <summary>
    /// Pooled effect sources created in Awake; PlaySFX puts overflow sources in the extra list
    /// instead of here, so this list keeps its starting size.
    /// </summary>
    private List<System.Object> m_audioSoucesSFXList = new List<System.Object>();
    /// <summary>
    /// Pooled music sources; when all are busy, GetIdleAudioSource appends a new one here and it
    /// stays.
    /// </summary>
    private List<System.Object> m_audioSoucesMUSICList = new List<System.Object>();
    /// <summary>
    /// Overflow effect sources between their creation and PlaySFX starting them; PlaySFX removes
    /// each one at once and schedules its destruction.
    /// </summary>
    private List<System.Object> m_audioSoucesExtraSfxList = new List<System.Object>();

    #region AWAKE

    private void Awake()
    {
        m_GlobalRef = this;
        // With the default value each pool starts with two sources. The unmute calls below only
        // reach sources already in the lists, so the pools must be built first.
        InitializeAudioSource(m_maxAudioSources, m_maxAudioSources);
        // Asset names are the clip's enum name plus ".mp3", so AudioClips.sx_signaturetune_01 is
        // requested as "sx_signaturetune_01.mp3". Clip lookups rely on this being set, so they
        // need Awake to have run.
        audioPath = "{0}.mp3";
        UnMuteBGMusic();
        UnMuteSFXSound();
    }

    private string audioPath = string.Empty;


    /// <summary>
    /// Returns the clip for an AudioClips value, loading it from the asset bundle on a cache miss.
    /// Music is cached on first request even when the load returns null, so a missing music asset
    /// stays null. Effects are cached only when the load succeeds. The signature tune skips the
    /// cache and is loaded again on every call.
    /// </summary>
    AudioClip getAudioClip(AudioClips inAudioClip, bool isSFX)
    {
        AudioClip audioClip = null;

        if (!isSFX)
        {
            if (m_musicList.ContainsKey((int)inAudioClip) == false)
            {
                var loadedMusic = LoadSound(string.Format(audioPath,inAudioClip.ToString()));
                m_musicList.Add((int)inAudioClip, loadedMusic);
            }            

            audioClip = (AudioClip)m_musicList[(int)inAudioClip];
        }
        else
        {
            if (m_SFXSoundList != null && m_SFXSoundList.ContainsKey((int)inAudioClip))
            {
                audioClip = (AudioClip)m_SFXSoundList[(int)inAudioClip];
            }
            else
            {
                var loadedSound = LoadSound(string.Format(audioPath, inAudioClip.ToString()));

                if (m_SFXSoundList.ContainsKey((int)inAudioClip) == false && loadedSound != null && inAudioClip != AudioClips.sx_signaturetune_01)//SIGNATURE_TUNE
                    m_SFXSoundList.Add((int)inAudioClip, loadedSound);

                // Reads back from the cache when the clip was just stored; otherwise it returns
                // the fresh load, which is always the path the signature tune takes.
                if (m_SFXSoundList != null && (m_SFXSoundList.Count > 0 && m_SFXSoundList.ContainsKey((int)inAudioClip)) && inAudioClip != AudioClips.sx_signaturetune_01)
                    audioClip = (AudioClip)m_SFXSoundList[(int)inAudioClip];
                else if (loadedSound != null)
                    audioClip = (AudioClip)loadedSound;
            }
        }

        return audioClip;
    }

    /// <summary>
    /// Preloads into the same caches getAudioClip uses, under the same rules: music is cached even
    /// if null, and effects only when non-null and not the signature tune. For effects the asset is
    /// fetched even when it is already cached.
    /// </summary>
    void LoadAudioClipFromResource(AudioClips inAudioClip, bool isSFX)
    {
        if (!isSFX)
        {
            if (m_musicList.ContainsKey((int)inAudioClip) == false)
                m_musicList.Add((int)inAudioClip, LoadSound(string.Format(audioPath, inAudioClip.ToString())));
        }
        else
        {
            var loadedSound = LoadSound(string.Format(audioPath, inAudioClip.ToString()));

            if (m_SFXSoundList.ContainsKey((int)inAudioClip) == false && loadedSound != null && inAudioClip != AudioClips.sx_signaturetune_01)
                m_SFXSoundList.Add((int)inAudioClip, loadedSound);
        }
    }

    /// <summary>
    /// Asks RYAssetBundleManager for the named asset in the audio bundle and returns it untyped;
    /// callers cast it to AudioClip.
    /// </summary>
    System.Object LoadSound(string path)
    {
        var audioClip = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(RemyAssetBundleType.eAudioAssetBundle, path) as System.Object;
        return audioClip;
    }


    #endregion

    #region AUDIO_SOURCE_METHODS

    /// <summary>
    /// Creates each pool's sources as named children, e.g. AudioSourceSFX_0 and AudioSourceSFX_1
    /// for a count of two.
    /// </summary>
    void InitializeAudioSource(int initialSFXCount, int initialMusicCount)
    {
        for (int i = 0; i < initialSFXCount; i++)
            m_audioSoucesSFXList.Add(CreateAudioSource("AudioSourceSFX_" + i));

        for (int i = 0; i < initialMusicCount; i++)
            m_audioSoucesMUSICList.Add(CreateAudioSource("AudioSourceMUSIC_" + i));
    }

    /// <summary>
    /// Each source sits on its own child GameObject, so it can be destroyed on its own with
    /// Destroy(source.gameObject).
    /// </summary>
    AudioSource CreateAudioSource(string audioSourceName)
    {
        GameObject gameObject = new GameObject() { name = audioSourceName };
        gameObject.transform.SetParent(transform);

        return gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Matches by the clip's name against the enum name, not by reference. A source with no clip
    /// throws on clip.name, and the empty catch counts it as not playing.
    /// </summary>
    public bool IsBGMusicPlaying(AudioClips clip)
    {
        bool isPlaying = false;

        for (int i = 0; i < m_audioSoucesMUSICList.Count; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            try
            {
                if (audioSource.isPlaying == true && audioSource.clip.name == clip.ToString())
                {
                    isPlaying = true;
                    break;
                }
            }
            catch
            {

            }
        }

        return isPlaying;
    }

    /// <summary>
    /// Returns the first source in list order that is not playing. When every one is busy it makes
    /// a new "AudioSource_EXTRA" child. With shouldCleanUp it goes to the overflow list for PlaySFX
    /// to dispose of; otherwise it joins the given list for good.
    /// </summary>
    AudioSource GetIdleAudioSource(List<System.Object> audioSoucesList, bool shouldCleanUp = false)
    {
        AudioSource audioSource;

        int length = audioSoucesList.Count;
        for (int i = 0; i < length; i++)
        {
            audioSource = (AudioSource)audioSoucesList[i];
            if (audioSource.isPlaying == false)
                return audioSource;
        }

        //No empty audio source found. Create a new one
        audioSource = CreateAudioSource("AudioSource_EXTRA");
        if (shouldCleanUp)
            m_audioSoucesExtraSfxList.Add(audioSource);
        else
            audioSoucesList.Add(audioSource);

        return audioSource;
    }

    /// <summary>
    /// Destroys idle sources from the end of the list down to indexNumber, but only when the list
    /// is larger than m_maxAudioSources at the start. Going backward keeps lower indexes valid
    /// across RemoveAt. Example: five sources, max 2, indexNumber 2 checks indexes 4, 3 and 2 and
    /// removes the idle ones, keeping any that play.
    /// </summary>
    void CleanUpAudioSources(List<System.Object> audioSoucesList, int indexNumber)
    {
        //Cleanup all the extra audio sources that we had created
        int noOfAudioSources = audioSoucesList.Count;
        if (noOfAudioSources > m_maxAudioSources)
        {
            for (int i = noOfAudioSources - 1; i >= indexNumber; i--)
            {
                AudioSource source = (AudioSource)audioSoucesList[i];
                if (source.isPlaying == false)
                {
                    audioSoucesList.RemoveAt(i);
                    Destroy(source.gameObject);
                }
            }
        }
    }

    #endregion

    #region Play Music

    /// <summary>
    /// Starts currentClip looping on sourceToFadIn from silence and tweens it up to volume, after
    /// starting a fade-out of sourceToFadeOut if that source is playing. Records the new source in
    /// m_lastPlayedMusicSource.
    /// </summary>
    void PlayMusic(AudioClip currentClip, float volume, AudioSource sourceToFadIn, AudioSource sourceToFadeOut = null)
    {
        if (sourceToFadeOut != null && sourceToFadeOut.isPlaying == true)
            FadeOutMusic(sourceToFadeOut);

        if (sourceToFadIn.isPlaying == true)
            sourceToFadIn.Stop();

        sourceToFadIn.clip = currentClip;
        // Starts at zero because FadeInMusic takes the current volume as the tween's start value.
        sourceToFadIn.volume = 0;
        sourceToFadIn.pitch = 1f;
        sourceToFadIn.loop = true;
        m_lastPlayedMusicSource = sourceToFadIn;

        sourceToFadIn.Play();

        FadeInMusic(sourceToFadIn, volume);
    }

    /// <summary>
    /// Only one fade-out is tracked: a source still fading from an earlier switch is stopped at
    /// once before this one takes its place. The new tween runs from the current volume to zero
    /// over m_fadeDuration and stops the source when it finishes.
    /// </summary>
    void FadeOutMusic(AudioSource sourceToFadeOut)
    {
        if (m_audioSourceToFadeOut != null)
            m_audioSourceToFadeOut.Stop();

        m_audioSourceToFadeOut = sourceToFadeOut;

        // Kills tweens whose target is the source's transform; the returned count is not used.
        var myTween = m_audioSourceToFadeOut.gameObject.transform.DOKill();

        DOVirtual.Float(sourceToFadeOut.volume, 0, m_fadeDuration, FadeOutTweenUpdate).OnComplete(FadeOutTweenComplete);
    }

    void FadeOutTweenUpdate(float val)
    {
        m_audioSourceToFadeOut.volume = val;
    }

    void FadeOutTweenComplete()
    {
        m_audioSourceToFadeOut.Stop();
    }

    /// <summary>
    /// Tweens from the source's current volume, which is zero when called from PlayMusic, up to
    /// volume over m_fadeDuration. There is no completion callback because the source keeps
    /// playing.
    /// </summary>
    void FadeInMusic(AudioSource sourceToFadeIn, float volume)
    {
        m_audioSourceToFadeIn = sourceToFadeIn;
        DOVirtual.Float(sourceToFadeIn.volume, volume, m_fadeDuration, FadeInTweenUpdate);
    }

    void FadeInTweenUpdate(float val)
    {
        m_audioSourceToFadeIn.volume = val;
    }

    /// <summary>
    /// Coroutine that moves the volume linearly to toVal over lerpDuration seconds of frame time,
    /// then stops the source if asked. Example: going from 0.6 to 0 over 1 s gives 0.3 after 0.5 s,
    /// and the last step is clamped so the volume lands exactly on toVal. With lerpDuration zero or
    /// less the loop never runs, and only the stop applies.
    /// </summary>
    IEnumerator FadeInOut(AudioSource source, float toVal, bool shouldStop, float lerpDuration)
    {
        var curentLerpTime = 0f;
        var fromVal = source.volume;

        while (curentLerpTime < lerpDuration)
        {
            curentLerpTime += Time.deltaTime;
            if (curentLerpTime >= lerpDuration)
            {
                curentLerpTime = lerpDuration;
            }

            float perc = curentLerpTime / lerpDuration;
            source.volume = Mathf.Lerp(fromVal, toVal, perc);

            yield return null;
        }

        if (shouldStop)
            source.Stop();
    }



    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Returns the registered instance, creating a "SoundManager" child under the utility
    /// controller on first use. On an active object, AddComponent runs Awake at once, which also
    /// sets m_GlobalRef and builds the pools before this returns.
    /// </summary>
    public static RYSoundManager SharedInstance()
    {
        if (m_GlobalRef == null)
        {
            GameObject controller = RYUtilityManagerController.GetController();

            GameObject ob = new GameObject("SoundManager");

            ob.transform.SetParent(controller.transform);

            m_GlobalRef = ob.AddComponent<RYSoundManager>();
        }

        return m_GlobalRef;
    }

    #region SFX_METHODS

    /// <summary>
    /// True when any pooled or overflow effect source is playing the clip. Clips are compared by
    /// reference with what getAudioClip returns, and that call may load the clip as a side effect.
    /// </summary>
    public bool IsSFXPlaying(AudioClips inAudioClip)
    {
        var soundClip = getAudioClip(inAudioClip, true);

        bool isPlaying = false;

        if (m_audioSoucesSFXList != null)
        {
            for (int i = 0; i < m_audioSoucesSFXList.Count; i++)
            {
                AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];

                if (audioSource.isPlaying == true && (audioSource.clip == soundClip))
                {
                    isPlaying = true;
                    break;
                }
            }
        }

        if (isPlaying == false && m_audioSoucesExtraSfxList != null)
            for (int i = 0; i < m_audioSoucesExtraSfxList.Count; i++)
            {
                AudioSource audioSource = (AudioSource)m_audioSoucesExtraSfxList[i];

                if (audioSource.isPlaying == true && (audioSource.clip == soundClip))
                {
                    isPlaying = true;
                    break;
                }
            }

        return isPlaying;
    }

    /// <summary>
    /// Stops every source, pooled or overflow, that plays the given effect.
    /// </summary>
    public void StopSFX(AudioClips inAudioClip)
    {
        var soundClip = getAudioClip(inAudioClip, true);
        foreach (List<System.Object> sources in new[] { m_audioSoucesSFXList, m_audioSoucesExtraSfxList })
        {
            for (int i = 0; sources != null && i < sources.Count; i++)
            {
                AudioSource audioSource = (AudioSource)sources[i];
                if (audioSource.isPlaying && audioSource.clip == soundClip)
                    audioSource.Stop();
            }
        }
    }

    /// <summary>
    /// Does nothing when "sound_enabled" is 0; the default is 1. Overflow sources leave the
    /// overflow list right after starting and are destroyed after currentClip.length seconds. From
    /// then on no list holds them, so the stop, mute and pause methods do not reach them.
    /// </summary>
    public void PlaySFX(AudioClips inAudioClip, bool shouldRepeat = false, float delay = 0f, float volume = 1f, float pitch = 1)
    {
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 0)
            return;
        
        var currentClip = getAudioClip(inAudioClip, true);

        AudioSource availableSource = GetIdleAudioSource(m_audioSoucesSFXList, true);

        if (availableSource != null)
        {
            availableSource.loop = shouldRepeat;
            availableSource.clip = currentClip;
            availableSource.volume = volume;
            availableSource.pitch = pitch;
            // A volume of exactly 1, the default, means the configured volume is used. Any other
            // value plays as given: 0.5 stays 0.5, while 1 becomes the value from RYConfigManager.
            if (volume == 1f)
                availableSource.volume = RYConfigManager.SharedInstance().getVolumeFromConfig(inAudioClip);

            availableSource.PlayDelayed(delay);

            if (m_audioSoucesExtraSfxList.Contains(availableSource))
            {
                m_audioSoucesExtraSfxList.Remove(availableSource);
                Destroy(availableSource.gameObject, currentClip.length);
            }
        }
    }

    /// <summary>
    /// Stops pooled effect sources whose loop flag is set, whether or not they are playing. The
    /// flag stays set until the next PlaySFX on that source.
    /// </summary>
    public void StopLoopedSFX()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            if (audioSource.loop == true)
                audioSource.Stop();
        }
    }

    public void StopSFXSound()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];

            if (audioSource.isPlaying == true)
                audioSource.Stop();
        }
    }

    /// <summary>
    /// Mutes only pooled sources. PlaySFX does not reset mute, so a muted pooled source stays
    /// silent for later effects until UnMuteSFXSound.
    /// </summary>
    public void MuteSFXSound()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.mute = true;
        }
    }

    public void UnMuteSFXSound()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];

            audioSource.mute = false;
        }
    }

    public void PauseSFXSound()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.Pause();
        }
    }

    public void ResumeSFXSound()
    {
        int length = m_audioSoucesSFXList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesSFXList[i];
            audioSource.UnPause();
        }
    }

    #endregion

    #region Music_Methods

    /// <summary>
    /// Does nothing when "music_enabled" is 0. Otherwise it picks an idle music source, growing the
    /// pool if all are busy, and crossfades from the previous track. The fade target comes from
    /// RYConfigManager for this clip, and the track always loops. Example with two sources: the
    /// first call plays on source 0; the second fades 0 out while 1 fades in; a third call within
    /// the 1.2 s fade finds both playing and adds a third source.
    /// </summary>
    public void PlayBGMusic(AudioClips inAudioClip, bool shouldRepeat = false, float delay = 0, float volume = 0.6f)
    {
        if (PlayerPrefs.GetInt("music_enabled", 1) == 0)
            return;

        var currentClip = getAudioClip(inAudioClip, false);

        AudioSource availableSource = GetIdleAudioSource(m_audioSoucesMUSICList, false);

        float volumeFromConfig = RYConfigManager.SharedInstance().getVolumeFromConfig(inAudioClip);

        PlayMusic(currentClip, volumeFromConfig, availableSource, m_lastPlayedMusicSource);

        m_lastPlayedMusicSource = availableSource;

    }

    /// <summary>
    /// True when the latest music source holds currentClip, whether or not it is still playing.
    /// </summary>
    bool isClipPlaying(AudioClip currentClip)
    {
        bool returnValue = false;
        if (m_lastPlayedMusicSource != null && m_lastPlayedMusicSource.clip == currentClip)
        {
            returnValue = true;
        }

        return returnValue;
    }

    /// <summary>
    /// Stops every music source at once with no fade; a fade tween still running keeps writing
    /// volume to its stopped source.
    /// </summary>
    public void StopAllBGMusic()
    {
        int length = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];

            if (audioSource.isPlaying == true)
                audioSource.Stop();
        }
    }

    public void UnMuteBGMusic()
    {
        int length = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            audioSource.mute = false;
        }
    }

    public void PauseBGMusic()
    {
        int length = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            audioSource.Pause();
        }
    }

    public void ResumeBGMusic()
    {
        int length = m_audioSoucesMUSICList.Count;
        for (int i = 0; i < length; i++)
        {
            AudioSource audioSource = (AudioSource)m_audioSoucesMUSICList[i];
            audioSource.UnPause();
        }
    }

    #endregion

    /// <summary>
    /// Empties only the effect cache, so later effect requests load again from the asset bundle;
    /// the music cache is kept.
    /// </summary>
    public void CleareAllSFX()
    {
        this.m_SFXSoundList.Clear();
    }

    /// <summary>
    /// Reads the "sound_enabled" preference; the default of 1 counts as on.
    /// </summary>
    public bool IsMusicOn()
    {
        if (PlayerPrefs.GetInt("sound_enabled", 1) == 0)
            return false;
        return true;
    }

    /// <summary>
    /// Reads the "music_enabled" preference; the default of 1 counts as on.
    /// </summary>
    public bool IsSFXOn()
    {
        if (PlayerPrefs.GetInt("music_enabled", 1 ) == 0)
            return false;
        return true;
    }

    #endregion
}
