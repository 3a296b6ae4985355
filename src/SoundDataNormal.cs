using UnityEngine;

/// <summary>
/// Sound asset with a single clip.
/// </summary>
[CreateAssetMenu(fileName = "SoundDataNormal", menuName = "GARMEROFrame/Sound/SoundDataNormal", order = 1)]
public class SoundDataNormal : SoundData
{
    public AudioClip Clip;

    protected override AudioClip GetClip() => Clip;
}
