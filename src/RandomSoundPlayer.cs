/*
 * Plays random clips from the list endlessly, each next one scheduled by Invoke after a random
 * delay.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class RandomSoundPlayer : MonoBehaviour
{
    public AudioClip[] randomAudioClips;
    public float maxPlaybackInterval;
    public float minPlaybackInterval;
    public virtual void Start()
    {
        Invoke("PlayRandomClip",UnityEngine.Random.Range(minPlaybackInterval,maxPlaybackInterval));
    }
    public virtual void PlayRandomClip()
    {
        int randomNumber = UnityEngine.Random.Range(0,randomAudioClips.Length);
        audio.clip = randomAudioClips[randomNumber];
        audio.Play();
        // The delay counts from the start of this clip, so adding its length keeps clips apart;
        // e.g. a 3 s clip with min 2 and max 10 starts the next 5 to 10 s later.
        float earliest = audio.clip.length + minPlaybackInterval;
        Invoke("PlayRandomClip",UnityEngine.Random.Range(earliest,Mathf.Max(earliest,maxPlaybackInterval)));
    }
    public RandomSoundPlayer()
    {
    }
}
