/*
 * Keeps player settings in PlayerPrefs under SNL_ keys; every get reads the stored value with a
 * default, and every set writes it, with nothing cached in fields. The volume setters also push
 * the value into AudioController categories, where sfxVolume covers six categories at once, and
 * the fxSpeed setter changes Time.timeScale.
 */
using UnityEngine;

public class DataManagaer : Singleton<DataManagaer>
{
    public int currentCharacter
    {
        get
        {
            // The index-style settings and the games count default to 0 when no value is stored.
            return PlayerPrefs.GetInt("SNL_CURRENT_CHARACTER", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SNL_CURRENT_CHARACTER", value);
        }
    }

    public int currentCloth
    {
        get
        {
            return PlayerPrefs.GetInt("SNL_CURRENT_CLOTH", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SNL_CURRENT_CLOTH", value);
        }
    }

    public int currentDice
    {
        get
        {
            return PlayerPrefs.GetInt("SNL_CURRENT_DICE", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SNL_CURRENT_DICE", value);
        }
    }

    public int gamesCount
    {
        get
        {
            return PlayerPrefs.GetInt("SNL_GAMES_PLAYED", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SNL_GAMES_PLAYED", value);
        }
    }

    public float musicVolume
    {
        get
        {
            // Defaults to full volume 1; reading alone never updates the audio category, only the
            // setter does.
            return PlayerPrefs.GetFloat("SNL_MUSIC_VOL", 1);
        }
        set
        {
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Music").Volume = value;
            PlayerPrefs.SetFloat("SNL_MUSIC_VOL", value);
        }
    }

    public float sfxVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("SNL_SFX_VOL", 1);
        }
        set
        {
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("SFX").Volume = value;
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Snake").Volume = value;
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Ladder").Volume = value;
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Door").Volume = value;
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Character").Volume = value;
            SingletonMonoBehaviour<AudioController>.Instance._GetCategory("Dice").Volume = value;
            PlayerPrefs.SetFloat("SNL_SFX_VOL", value);
        }
    }

    public float fxSpeed
    {
        get
        {
            // Defaults to 0; the setter makes timeScale 1 + value, so 0.5 gives 1.5× speed, and
            // the getter does not touch timeScale.
            return PlayerPrefs.GetFloat("SNL_FX_SPEED", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("SNL_FX_SPEED", value);
            Time.timeScale = 1 + value;
        }
    }

    // Swipe or shake to throw the dice; the game takes it when it starts.
    public bool shake
    {
        get
        {
            // Stored as an int where only 1 reads as true.
            return PlayerPrefs.GetInt("SNL_SHAKE", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SNL_SHAKE", value ? 1 : 0);
        }
    }
}
