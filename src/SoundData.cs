using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// Sound asset: PlaySound plays one of Clips, picked at random, on a new AudioSource object at the
/// position (child of the parent if given), destroyed when the clip ends.
/// </summary>
[CreateAssetMenu(fileName = "SoundData", menuName = "GARMEROFrame/Sound/SoundData", order = 1)]
public class SoundData : ScriptDataBase
{
    public AudioClip[] Clips;
    [Range(0, 1)] public float Volume = 1;

    protected virtual AudioClip GetClip() =>
        Clips == null || Clips.Length == 0 ? null : Clips[Random.Range(0, Clips.Length)];

    public AudioSource PlaySound(Vector3 position = default, float volume = 1, GameObject parent = null)
    {
        var clip = GetClip();
        if (clip == null)
        {
            return null;
        }
        var go = new GameObject("Sound_" + name);
        go.transform.position = position;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, true);
        }
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = Volume * volume;
        source.Play();
        Object.Destroy(go, clip.length);
        return source;
    }
}

public static class SoundDataExtension
{
    public static void PlaySounds(this SoundData[] sounds, Vector3 position = default, float volume = 1, GameObject parent = null)
    {
        if (sounds == null)
        {
            return;
        }
        foreach (var sound in sounds)
        {
            sound?.PlaySound(position, volume, parent);
        }
    }
}
