using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by their Resources path through AudioSource components on its object: one looping
/// source for the BGM and one source for each effect path.
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
    AudioSource _bgm;
    Dictionary<string, AudioSource> _sfx = new Dictionary<string, AudioSource>();

    protected override void Initialize()
    {
        _bgm = gameObject.AddComponent<AudioSource>();
        _bgm.loop = true;
    }

    /// <summary>
    /// Follows the BGM setting: switched off, the BGM stops; switched on again, it resumes.
    /// </summary>
    void Update()
    {
        bool isOn = MonoSingleton<MainManager>.Instance.GetAudioBgm();
        if (!isOn && _bgm.isPlaying)
            _bgm.Stop();
        else if (isOn && !_bgm.isPlaying && _bgm.clip != null)
            _bgm.Play();
    }

    /// <summary>
    /// The BGM already playing goes on without a restart.
    /// </summary>
    public void PlayBGM(string path)
    {
        AudioClip clip = MonoSingleton<ResourceManager>.Instance.Load<AudioClip>(path, true);
        if (_bgm.clip == clip && _bgm.isPlaying)
            return;
        _bgm.clip = clip;
        if (MonoSingleton<MainManager>.Instance.GetAudioBgm())
            _bgm.Play();
    }

    public void PlaySFX(string path)
    {
        PlaySFX(path, 0f, 0f, false);
    }

    /// <summary>
    /// Starts the effect after delay seconds, from startTime into the clip, looping if asked.
    /// Nothing plays while effects are switched off.
    /// </summary>
    public void PlaySFX(string path, float delay, float startTime, bool loop)
    {
        if (!MonoSingleton<MainManager>.Instance.GetAudioEff())
            return;

        AudioSource source;
        if (!_sfx.TryGetValue(path, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            _sfx.Add(path, source);
        }
        source.clip = MonoSingleton<ResourceManager>.Instance.Load<AudioClip>(path, true);
        source.loop = loop;
        source.time = startTime;
        source.PlayDelayed(delay);
    }

    public void StopSFX(string path)
    {
        AudioSource source;
        if (_sfx.TryGetValue(path, out source))
            source.Stop();
    }

    public bool IsPlayingSFX(string path)
    {
        AudioSource source;
        return _sfx.TryGetValue(path, out source) && source.isPlaying;
    }
}
