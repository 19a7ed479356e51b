// Stand-ins for three plug-ins that can't be had: AudioController and AudioObject (the sound device; each
// call prints what would sound, category volumes are kept), OVRManager (the Oculus headset; none here, so
// nothing raises its event) and MeleeWeaponTrail (a trail renderer; the flag only).
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    internal static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

    public static AudioObject Play(string audioID)
    {
        Debug.Log("[audio] play " + audioID);
        return new AudioObject(audioID);
    }
    public static void PlayMusic(string audioID) => Debug.Log("[audio] music " + audioID);
    public static float GetCategoryVolume(string category) => volumes.TryGetValue(category, out var v) ? v : 1f;
    public static void SetCategoryVolume(string category, float volume)
    {
        volumes[category] = volume;
        Debug.Log($"[audio] {category} volume {volume}");
    }
}

public class AudioObject
{
    readonly string audioID;
    public AudioObject(string audioID) => this.audioID = audioID;
    public void Stop() => Debug.Log("[audio] stop " + audioID);
}

public static class OVRManager
{
#pragma warning disable 67
    public static event System.Action HSWDismissed;
#pragma warning restore 67
}

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
}
