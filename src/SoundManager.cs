/*
 * Central sound player reached through the static soundInstance. Each method plays or stops a
 * named AudioController entry. Music is parented to this manager, and spatial sounds follow the
 * transform passed in. The thunder, rumble and warp sounds borrow the shared thunderParent. The
 * engine loop is kept in cameraAudioObject so its pitch can be changed later.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour 
{
    public static SoundManager soundInstance;
    public Transform thunderParent;
    public AudioObject cameraAudioObject;

    void Awake()
    {
        // Set in Awake, before any Start runs. Menu music begins as soon as the manager exists.
        soundInstance = this;
        PlayAsBackGroundMusic();
    }
    void Start () 
    {
    }
    void LateUpdate()
    {
    }

    public void PlayAsBackGroundMusic()
    {
        // Stopping the ambient loop first means that returning to the menu from gameplay leaves
        // only the menu music playing.
        AudioController.Stop("DarkAmbient");
        AudioObject music = AudioController.PlayMusic("MenuMusic");
        // Parenting the music to this manager ties it to this object's transform and lifetime.
        music.transform.SetParent(this.transform);
    }

    public void PlayGamePlayMusic()
    {
        AudioObject music = AudioController.PlayMusic("GameplayMusic");
        music.transform.SetParent(this.transform);
        // The ambient loop plays alongside the gameplay music, attached to this manager, until
        // PlayAsBackGroundMusic stops it.
        AudioController.Play("DarkAmbient",this.transform); 
    }

    public void PlayUIWoosh()
    {
        AudioController.Play("Whip");
    }

    public AudioObject PlayWoosh(Transform position)
    {
        // Returns the played AudioObject so the caller can keep control of it.
        return AudioController.Play("Swoosh", position);
    }

    public void PlayThunderBoltStrike(Transform position)
    {
        // Thunder, warp and rumble sounds all share thunderParent. It is moved to the target's
        // position before playing, then the sound is let go of it, so the next call does not drag
        // it along.
        thunderParent.position = position.position;
        AudioObject sound = AudioController.Play("ThunderStrike", thunderParent);
        if (sound != null) sound.transform.SetParent(null);
    }

    public void PlayThunderRumble(Transform position)
    {
        thunderParent.position = position.position;
        AudioObject sound = AudioController.Play("ThundeRumble", thunderParent);
        if (sound != null) sound.transform.SetParent(null);
    }

    public void PlayEchoes()
    {
        AudioController.Play("EchoesSound");
    }

    public void PlayBeginOfEnd()
    {
        AudioController.Play("BeginOfEnd");
    }

    public void StopBeginOfEnd()
    {
        AudioController.Stop("BeginOfEnd",2);
    }

    public void PlayScoreRumble()
    {
        AudioController.Play("ScoreRumble");
    }

    public void PlayFuturisticBoom(Transform pos)
    {
        AudioController.Play("FuturisticBoom", pos);
    }

    public void PlayLoopEngineRumble()
    {
        cameraAudioObject = new AudioObject();
        // The sound follows the cinematic camera's transform and is stored so SetCameraLoopPitch
        // can reach it.
        cameraAudioObject =  AudioController.Play("RumbleEngine", CameraScenematic.instance.thisTransform);
    }

    public void SetCameraLoopPitch(float pitch)
    {
        if (cameraAudioObject != null)
        {
            // The input is read as a percent: 50 gives pitch 0.5, 5 is raised to 0.1, and 250 is
            // capped at 1. Nothing changes until PlayLoopEngineRumble has stored a sound.
            cameraAudioObject.audio.pitch = Mathf.Clamp(pitch / 100, 0.1f, 1);
        }
    }

    public void PlayDeepHit()
    {
        AudioController.Play("DeepHit");
    }

	public void PlayDeepHit2()
	{
		AudioController.Play("DeepCinematicHit");
	}

    public void PlaySciFiWrap(Transform position)
    {
        thunderParent.position = position.position;
        AudioObject sound = AudioController.Play("SciFiWarp", thunderParent);
        if (sound != null) sound.transform.SetParent(null);
    }

    public void SnakeHiss(Transform snakeTransform)
    {
        AudioController.Play("SnakeEntry", snakeTransform);
    }

    public void SnakeDrag(Transform snakeTransform)
    {
        AudioController.Play("SnakeDrag", snakeTransform);
    }

    public void LadderStartEndSpark(Transform ladder)
    {
        AudioController.Play("LadderSpark", ladder);
        // A ladder spark also plays the warp sound through the shared thunderParent.
        PlaySciFiWrap(ladder);
    }

    public void LadderSparkLoop(Transform ladder)
    {
        AudioController.Play("LadderSparkLoop", ladder);
    }

    public void StopLadderSpark()
    {
        // Pairs with LadderSparkLoop. TeleportLoop and TowerLoop below follow the same play and
        // stop pattern.
        AudioController.Stop("LadderSparkLoop");
    }

    public void TeleportLoop(Transform ladder)
    {
        AudioController.Play("TeleportLoop", ladder);
    }

    public void StopTelepotyLoop()
    {
        AudioController.Stop("TeleportLoop");
    }

    public void LadderMoveEffects(Transform ladder)
    {
        AudioController.Play("LadderExtremeZoom", ladder);
    }

    public void TowerEffectLoopable()
    {
        AudioController.Play("TowerLoop");
    }

    public void StopTowerEffectLoopable()
    {
        AudioController.Stop("TowerLoop");
    }

    public void DoorOpen(Transform door)
    {
        AudioController.Play("DoorOpen", door);
    }

    public void DoorClose(Transform door)
    {
        AudioController.Play("DoorClose", door);
    }

    public void LeftFoot(Transform follow)
    {
        // Footsteps play on the followed transform, with left and right as separate entries.
        AudioController.Play("LeftFoot", follow);
    }

	public void RightFoot(Transform follow)
	{
		AudioController.Play("RightFoot", follow);
	}

    public void Scared(Transform boy, bool isSmall)
    {
        // isSmall picks the short scream over the scared sound.
        if (isSmall)
            AudioController.Play("ScreamSmall", boy);
        else
            AudioController.Play("Scared", boy);
    }

    public void FallImpact()
    {
        AudioController.Play("FallImpact");
    }

    public void DiceImpact(Transform dice)
    {
        AudioController.Play("DiceImpact", dice);
        // Each dice impact also triggers PlayTorqueWhip on the same transform.
        PlayTorqueWhip(dice);
    }

    public void DiceSwipe()
    {
        AudioController.Play("Swipe");
    }

    public void PlayTorqueWhip(Transform dice)
    {
       // The whip's AudioObject is handed to Dice.Instance, so the dice code can keep control of
       // that sound.
       Dice.Instance.SetAudioObject ( AudioController.Play("PlayTorqueWhip", dice));
    }
}
