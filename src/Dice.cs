using UnityEngine;

/// <summary>
/// The thrown die. It sounds an impact when it hits something, and keeps the torque whip that
/// the impact starts.
/// </summary>
public class Dice : MonoBehaviour
{
	public static Dice Instance;

	internal AudioObject torqueWhip;

	void Awake ()
	{
		Instance = this;
	}

	void OnCollisionEnter ()
	{
		SoundManager.soundInstance.DiceImpact (transform);
	}

	public void SetAudioObject (AudioObject audioObject)
	{
		torqueWhip = audioObject;
	}
}
