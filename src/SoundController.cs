using UnityEngine;

public class SoundController : MonoBehaviour
{
    
    public AudioSource[] Souces;

    public void Init()
    {
        Souces = GetComponentsInChildren<AudioSource>();
    }

}
[System.Serializable]
public class AudioLibraryItem
{
    public AudioClip Clip;
    public string NameClip;

    public AudioLibraryItem(AudioClip clip, string name)
    {
        Clip = clip;
        NameClip = name;
    }
}
