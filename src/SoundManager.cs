/*
 * Loads a fixed set of clips keyed by SoundType in Awake and plays them through AudioSources added
 * to this object. Background music uses one looping source that is not restarted while the same
 * clip is still playing. Each effect play adds a new AudioSource in a coroutine, which destroys it
 * when playback ends. dicAudios lets StopPlayEffect destroy one source per type early, and
 * repeatGuard blocks a second play of a type until the first 0.1 second wait has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : FLEventDispatcherMono
{

    /// <summary>
    /// Set in Awake, so Instance is null until a SoundManager has woken, and a later instance
    /// overwrites it.
    /// </summary>
    public static SoundManager _instance;
    /// <summary>
    /// When false, playBGM and PlayEffect return at once; Awake sets it true on every platform but
    /// the Windows editor, where the serialized value stands.
    /// </summary>
    public bool playSound;

    private AudioSource bgmAudio;
    private AudioClip lastClip;
    private Dictionary<SoundType, AudioClip> audiosDic = new Dictionary<SoundType, AudioClip>();
    /// <summary>
    /// True from the start of an effect until its first 0.1 second tick; during that time Play and
    /// StopPlayEffect ignore the type.
    /// </summary>
    private Dictionary<SoundType, bool> repeatGuard = new Dictionary<SoundType, bool>();
    private Dictionary<string, AudioClip> dicPSClips = new Dictionary<string, AudioClip>();
    private List<AudioSource> listAudios = new List<AudioSource>();
    /// <summary>
    /// Holds only the first live source for a type, because Play adds later overlapping sources of
    /// that type to nothing.
    /// </summary>
    private Dictionary<SoundType, AudioSource> dicAudios = new Dictionary<SoundType, AudioSource>();

    public static SoundManager Instance
    {
        get
        {

            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        bgmAudio = gameObject.AddComponent<AudioSource>();
        InitSounds();

        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            playSound = true;
        }
    }

    ///初始化声音
    public void InitSounds()
    {
        // LoadEffect uses Dictionary.Add, so calling InitSounds a second time throws on the first
        // type.
        this.LoadEffect(SoundType.Click, SoundConfig.Click);
        this.LoadEffect(SoundType.BGMForUI, SoundConfig.BGMForUI);
        this.LoadEffect(SoundType.GetStar, SoundConfig.GetStar);
        this.LoadEffect(SoundType.TypeWords, SoundConfig.TypeWords);
        this.LoadEffect(SoundType.Victory, SoundConfig.Victory);
        this.LoadEffect(SoundType.Swap, SoundConfig.Swap);
        this.LoadEffect(SoundType.Suck, SoundConfig.Suck);
        this.LoadEffect(SoundType.Grow, SoundConfig.Grow);
        this.LoadEffect(SoundType.GrowForBomb, SoundConfig.GrowForBomb);
        this.LoadEffect(SoundType.Bomb, SoundConfig.Bomb);
        this.LoadEffect(SoundType.Generate, SoundConfig.Generate);
        this.LoadEffect(SoundType.ClickOne, SoundConfig.ClickOne);
        this.LoadEffect(SoundType.BossMove, SoundConfig.BossMove);
        this.LoadEffect(SoundType.BossHurt, SoundConfig.BossHurt);
        this.LoadEffect(SoundType.IceBreak, SoundConfig.IceBreak);
        this.LoadEffect(SoundType.IceBreakTwo, SoundConfig.IceBreakTwo);
        this.LoadEffect(SoundType.ReachTarget, SoundConfig.ReachTarget);
        this.LoadEffect(SoundType.NoMove, SoundConfig.NoMove);
        this.LoadEffect(SoundType.MoveBeLight, SoundConfig.MoveBeLight);
        this.LoadEffect(SoundType.Cool, SoundConfig.Cool);
        this.LoadEffect(SoundType.Great, SoundConfig.Great);
        this.LoadEffect(SoundType.Perfect, SoundConfig.Perfect);
        this.LoadEffect(SoundType.Amazing, SoundConfig.Amazing);
        this.LoadEffect(SoundType.BgForGame, SoundConfig.BgForGame);
        this.LoadEffect(SoundType.ReachOneTarget, SoundConfig.ReachOneTarget);

        AudioClip[] psClips = Resources.LoadAll<AudioClip>("PassConditionSounds");
        foreach (var item in psClips)
        {
            // Keyed by clip name, so two clips with the same name in the folder make Add throw.
            dicPSClips.Add(item.name, item);
        }
    }

    ///播放声音
    public void playBGM(SoundType type, float volume = 1f)
    {
        if (!playSound)
        {
            return;
        }
        if (!audiosDic.ContainsKey(type))
        {
            Debug.LogError("no such sound!");
            return;
        }
        // A call for the clip that is already playing returns without restarting it, so the music
        // stays continuous.
        if (audiosDic[type] == lastClip && bgmAudio.isPlaying)
        {
            return;
        }
        bgmAudio.clip = audiosDic[type];
        bgmAudio.loop = true;
        bgmAudio.volume = volume;
        bgmAudio.Play();
        lastClip = audiosDic[type];
    }

    public void StopPlayBGM()
    {
        if (bgmAudio == null)
        {
            return;
        }
        lastClip = null;
        bgmAudio.Stop();
    }

    ///加载声音
    public void LoadEffect(SoundType type, string soundName, float volume = 1f)
    {
        audiosDic.Add(type, Resources.Load(soundName) as AudioClip);
        repeatGuard[type] = false;
    }

    public void PlayEffect(SoundType type)
    {
        if (!playSound)
        {
            return;
        }
        StartCoroutine(Play(type));
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    /// <param name="type">Type.</param>
    public void StopPlayEffect(SoundType type)
    {
        // Does nothing while the guard is set. Once the source is destroyed, the coroutine's null
        // check ends its loop.
        if (dicAudios.ContainsKey(type) && !repeatGuard[type])
        {
            Destroy(dicAudios[type]);
            dicAudios.Remove(type);
        }
    }


    ///播放音效.
    IEnumerator Play(SoundType type)
    {
        if (audiosDic.ContainsKey(type) && !repeatGuard[type])
        {
            AudioSource audioSrc = gameObject.AddComponent<AudioSource>();
            audioSrc.clip = audiosDic[type];
            if (!dicAudios.ContainsKey(type))
            {
                dicAudios.Add(type, audioSrc);
            }
            audioSrc.Play();
            repeatGuard[type] = true;
            // Example: a 0.35 second clip is polled at 0.1, 0.2, 0.3 and 0.4 seconds. The guard
            // clears after the first poll, so the same type may overlap from 0.1 seconds on.
            while (audioSrc != null && audioSrc.isPlaying)
            {
                yield return new WaitForSeconds(0.1f);
                repeatGuard[type] = false;
            }
            if (audioSrc != null)
            {
                AudioSource stored;
                // The entry is removed only when this source is the one stored, so an entry for a
                // different source stays.
                if (dicAudios.TryGetValue(type, out stored) && stored == audioSrc)
                {
                    dicAudios.Remove(type);
                }
                Destroy(audioSrc);
            }

        }
    }
}
