/*
 * Plays the game's sound through three sources: a lawnmower engine channel, a one-shot effects
 * channel and a music channel. Start subscribes to the "attachLawnmower", "playSound" and
 * "volumeChanged" message names through Messenger and starts the music source. The
 * underscore-prefixed handlers each take the matching message type. _PlaySound maps sound names to
 * clips, and its two music names route into ChangeMusic. The static volumeState decides which
 * channels _VolumeChanged mutes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// audioSource carries the mower clips LMOn, LMLoop and LMOff and is scaled by LMVolume,
    /// effectSource takes overlapping PlayOneShot effects, and MusicSource holds the single
    /// background track.
    /// </summary>
    public AudioSource audioSource;
    public AudioSource effectSource;
    public AudioSource MusicSource;

    public AudioClip titleMusic;
    public AudioClip summerMusic;
    public AudioClip LMOn;
    public AudioClip LMLoop;
    public AudioClip LMOff;
    public AudioClip keySound;
    public AudioClip openLockedGateSound;
    public AudioClip openLockedGateSwingSound;
    public AudioClip menuClick;
    public AudioClip levelClear;
    public AudioClip chimes;
    public AudioClip LMChoke;
    public AudioClip LMChoke2;
    public AudioClip menuSwipe;

    public bool bPlaying = false;
    /// <summary>
    /// Name of the track on MusicSource; ChangeMusic compares against it to skip restarting the
    /// same track.
    /// </summary>
    public string sCurrentlyPlaying = "";
    public float LMVolume = 0.5f;
    [System.NonSerialized]
    public static int volumeState = 0;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Messenger.instance.Listen("attachLawnmower", this);
        Messenger.instance.Listen("playSound", this);
        Messenger.instance.Listen("volumeChanged", this);
        MusicSource.Play();
        // Recording "titleMusic" makes a later ChangeMusic("titleMusic") return early instead of
        // restarting the track.
        sCurrentlyPlaying = "titleMusic";
        new MessageVolumeChanged();
    }

    public virtual void _VolumeChanged(MessageVolumeChanged msg)
    {
        // With LMVolume 0.5, states 0 and 1 give the mower source 0.5 and state 2 gives 0; any
        // other value leaves every volume as it was.
        switch (volumeState)
        {
            case 0:
                audioSource.volume = (LMVolume * 1);
                MusicSource.volume = (1f);
                effectSource.volume = (1f);
                break;
            case 1:
                audioSource.volume = (LMVolume * 1);
                MusicSource.volume = (0f);
                effectSource.volume = (1f);
                break;
            case 2:
                audioSource.volume = (LMVolume * 0);
                MusicSource.volume = (0f);
                effectSource.volume = (0f);
                break;
            default:
                break;
        }
    }

    public virtual System.Collections.IEnumerator _AttachLawnmower(MessageAttachLawnmower msg)
    {
        if (Movement.bMoveMower)
        {
            // True unless LMLoop is already looping, so a repeat message while the loop runs does
            // not restart the start-up clip.
            if (audioSource.clip != LMLoop || (audioSource.clip == LMLoop && !audioSource.isPlaying))
            {
                audioSource.clip = LMOn;
                audioSource.loop = false;
                audioSource.Play();
                // Waits the full start-up clip before switching to the loop; the flag is checked
                // again because movement may stop during the wait.
                yield return new WaitForSeconds(LMOn.length);
                if (Movement.bMoveMower)
                {
                    audioSource.clip = LMLoop;
                    audioSource.loop = true;
                    audioSource.Play();
                }
            }
        }
        else if (audioSource.isPlaying)
        {
            // Only reached when the mower is not moving but something is still playing; it
            // replaces that with the single LMOff clip.
            audioSource.Stop();
            audioSource.loop = false;
            audioSource.clip = LMOff;
            audioSource.Play();
        }
    }

    public virtual void ChangeMusic(string sMusicName)
    {
        if (sMusicName == sCurrentlyPlaying)
        {
            return;
        }
        // An unknown name stops and then replays the current clip from its start, and
        // sCurrentlyPlaying is left unchanged.
        MusicSource.Stop();
        switch (sMusicName)
        {
            case "summerMusic":
                MusicSource.clip = summerMusic;
                sCurrentlyPlaying = sMusicName;
                break;
            case "titleMusic":
                MusicSource.clip = titleMusic;
                sCurrentlyPlaying = sMusicName;
                break;
            default:
                break;
        }
        MusicSource.Play();
    }

    public virtual void FadeInFadeOut()
    {
    }

    public virtual System.Collections.IEnumerator _PlaySound(MessagePlaySound msg)
    {
        switch (msg.sSoundName)
        {
            case "Key":
                // Only this case checks effectSource; the others call it directly.
                if (effectSource)
                {
                    effectSource.PlayOneShot(keySound);
                }
                else
                {
                    print("No audio source");
                }
                break;
            case "Gate":
            // "Gate" and "LockedGate" play the gate clip, and "LockedGateSwing" plays the swing
            // clip; each case label maps to the clip named there.
            case "LockedGate":
                effectSource.PlayOneShot(openLockedGateSound);
                break;
            case "LockedGateSwing":
                effectSource.PlayOneShot(openLockedGateSwingSound);
                break;
            case "MenuClick":
                effectSource.PlayOneShot(menuClick);
                break;
            case "3Chime":
                effectSource.PlayOneShot(chimes);
                // Chimes are 0.3 s apart, so "3Chime" spans 0.6 s; the coroutine must be run with
                // StartCoroutine for these waits to take effect.
                yield return new WaitForSeconds(0.3f);
                effectSource.PlayOneShot(chimes);
                yield return new WaitForSeconds(0.3f);
                effectSource.PlayOneShot(chimes);
                break;
            case "2Chime":
                effectSource.PlayOneShot(chimes);
                yield return new WaitForSeconds(0.3f);
                effectSource.PlayOneShot(chimes);
                break;
            case "1Chime":
            case "Chime":
                effectSource.PlayOneShot(chimes);
                break;
            case "LevelClear":
                effectSource.PlayOneShot(levelClear);
                break;
            case "LMChoke":
                // The int overload of Random.Range excludes its maximum and returns 0 or 1, so
                // each choke clip has an even chance.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    effectSource.PlayOneShot(LMChoke);
                }
                else
                {
                    effectSource.PlayOneShot(LMChoke2);
                }
                break;
            case "MenuSwipe":
                effectSource.PlayOneShot(menuSwipe);
                break;
            // Stops the mower and effect channels but leaves MusicSource playing.
            case "StopAll":
                audioSource.loop = false;
                audioSource.Stop();
                effectSource.Stop();
                break;
            // Message names are capitalised differently from the ChangeMusic keys, which must
            // match the lowercase field-style names.
            case "SummerMusic":
                ChangeMusic("summerMusic");
                break;
            case "MenuMusic":
                ChangeMusic("titleMusic");
                break;
            default:
                break;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
