using UnityEngine;

public class Sounder : MonoBehaviour
{
    static Sounder _instance;

    /// <summary>
    /// Lazily finds the scene instance and gathers its sources on first access.
    /// </summary>
    public static Sounder Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Sounder)) as Sounder;
                _instance.Init();
            }

            return _instance;
        }
    }

    public AudioSource[] Souces;
    public AudioLibraryItem[] Library;

    public void Init()
    {
        Souces = GetComponentsInChildren<AudioSource>();
    }

    /// <summary>
    /// Plays the named clip of the library on the first source that is not playing.
    /// </summary>
    public void Play(string name, float volume = 1)
    {
        var item = System.Array.Find(Library, i => i.NameClip == name);
        var source = System.Array.Find(Souces, s => !s.isPlaying);
        if (item == null || source == null)
            return;
        source.clip = item.Clip;
        source.volume = volume;
        source.Play();
    }

    /// <summary>
    /// Stops the playing sources; looping ones only when stopLooped is set.
    /// </summary>
    public void StopAll(bool stopLooped)
    {
        foreach (var source in Souces)
        {
            if (stopLooped || !source.loop)
                source.Stop();
        }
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
