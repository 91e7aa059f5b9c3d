using System.Collections.Generic;
using UnityEngine;

public class EffectSound : MonoBehaviour
{
    public static EffectSound instance;

    public AudioSource BGM;
    public AudioSource Effect;
    // 5 clips: SystemSound is called with 0 to 4.
    public List<AudioClip> SystemClips;
    // 24 clips: GameSound is called with 0 to 23.
    public List<AudioClip> GameClips;

    void Awake()
    {
        instance = this;
    }

    // In Start, so that the scene has handed the AudioSources over by then.
    void Start()
    {
        BGM.volume = Entity.IsBGMSave;
        BGM.loop = true;
        BGM.Play();
    }

    public void SystemSound(int index)
    {
        Effect.PlayOneShot(SystemClips[index], Entity.IsSoundSave);
    }

    public void GameSound(int index)
    {
        Effect.PlayOneShot(GameClips[index], Entity.IsSoundSave);
    }

    // The volume sliders of PopSetting and PopPause: keeps, saves and applies both levels.
    public void SaveVolume(float bgm, float sound)
    {
        Entity.IsBGMSave = bgm;
        Entity.IsSoundSave = sound;
        PlayerPrefs.SetFloat("IsBGMSave", bgm);
        PlayerPrefs.SetFloat("IsSoundSave", sound);
        BGM.volume = bgm;
    }
}
