/*
 * Plays clips from audioClips through the AudioSource taken from the same object in Awake. Both
 * play methods ignore an out-of-range index or the index last requested. Otherwise they record the
 * index, then play only while the data manager reports sound on. PlayOneShot is the non-looping
 * case.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioClip[] audioClips;
    private AudioSource audioSource;
    //当前播放音乐的索引
    private int curIndex = -1;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }


    //播放一次音乐
    public void PlayOneShot(int index)
    {
        if (index < 0 || index >= audioClips.Length || index == curIndex)
            return;

        // The index is recorded whether or not sound is on, so a repeat request for it stays
        // ignored either way.
        curIndex = index;
        if (UnitZ.dataManager && UnitZ.dataManager.AudioOn)
        {
            audioSource.loop = false;
            audioSource.clip = audioClips[index];
            audioSource.Play();
        }
    }

    //通过索引播放音乐
    public void PlayAudioByIndex(int index, bool loop = false)
    {
        if (index < 0 || index >= audioClips.Length || index == curIndex)
            return;

        curIndex = index;
        if (UnitZ.dataManager && UnitZ.dataManager.AudioOn)
        {
            audioSource.loop = loop;
            audioSource.clip = audioClips[index];
            audioSource.Play();
        }
    }
}
