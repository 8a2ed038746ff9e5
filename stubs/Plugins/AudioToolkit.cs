// Stand-in for the audio toolkit: AudioController plays named sounds as AudioObjects and records what plays.
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (!instance) instance = Object.FindObjectOfType<T>();
            if (!instance) instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
            return instance;
        }
    }
}

public class AudioCategory
{
    internal string Name;
    public float Volume { get; set; } = 1f;
}

public class AudioObject : MonoBehaviour
{
    public string audioID;
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public static List<string> Played = new List<string>();
    public static string CurrentMusic;
    static readonly List<AudioObject> playing = new List<AudioObject>();
    readonly List<AudioCategory> categories = new List<AudioCategory>();

    public AudioCategory AddCategory(string name)
    {
        AudioCategory c = new AudioCategory { Name = name };
        categories.Add(c);
        return c;
    }

    public AudioCategory _GetCategory(string name) => categories.Find(c => c.Name == name);

    public static AudioObject Play(string audioID) => Play(audioID, null);

    public static AudioObject Play(string audioID, Transform parentObj)
    {
        GameObject go = new GameObject("AudioObject " + audioID);
        if (parentObj != null)
        {
            go.transform.parent = parentObj;
            go.transform.localPosition = Vector3.zero;
        }
        go.AddComponent(typeof(AudioSource));
        AudioObject o = (AudioObject)go.AddComponent(typeof(AudioObject));
        o.audioID = audioID;
        playing.Add(o);
        Played.Add(audioID);
        return o;
    }

    public static AudioObject PlayMusic(string audioID)
    {
        if (CurrentMusic != null) Stop(CurrentMusic);
        CurrentMusic = audioID;
        return Play(audioID);
    }

    public static bool Stop(string audioID) => Stop(audioID, 0f);

    /// <summary>
    /// fadeOutLength is ignored and every matching AudioObject is destroyed at once, whereas the
    /// real toolkit fades the sound out over that many seconds.
    /// </summary>
    public static bool Stop(string audioID, float fadeOutLength)
    {
        bool any = false;
        playing.RemoveAll(o => !o);
        foreach (AudioObject o in playing.FindAll(o => o.audioID == audioID))
        {
            Destroy(o.gameObject);
            playing.Remove(o);
            any = true;
        }
        return any;
    }
}
