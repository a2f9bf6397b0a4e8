/*
 * Plays one-shot sound effects for egg taps, egg breaks, boosts and reward events, and checks a
 * stored on/off setting before each one. One instance lives across scenes and is reached through
 * Instance. Egg sounds use the first AudioSource and event sounds use the second, so the two kinds
 * never share a source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Stored as an int. 1 or a missing key means sounds are on; any other value mutes every play
    /// method.
    /// </summary>
    public readonly static string SOUNDS_TAG = "sounds";

    public AudioClip eggClickNormal;
    public AudioClip eggClickBoost;
    public AudioClip eggCrashPiece;
    public AudioClip eggCrashFinal;
    public AudioClip startBoost;
    public AudioClip showVideoOffer;
    public AudioClip taskComplete;
    public AudioClip gotPrize;

    private AudioSource _eggSource;
    private AudioSource _eventSource;

    private static AudioManager _instance;

    public static AudioManager Instance { get { return _instance; } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }
        else
            Destroy(this);

        // The GameObject needs at least two AudioSource components, or the indexing below throws.
        AudioSource[] sources = GetComponents<AudioSource>();
        _eggSource = sources[0];
        _eventSource = sources[1];

        // Both sources are set to play once at full volume; PlayOneShot clips do not depend on the
        // loop setting.
        _eggSource.loop = false;
        _eventSource.loop = false;
        _eggSource.volume = 1f;
        _eventSource.volume = 1f;
    }

    void Start()
    {
    }

    public void playClickNormal()
    {
        // The setting is read on every call, so turning it off mutes the very next sound.
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        // PlayOneShot lets quick repeated taps overlap rather than cut each other off.
        _eggSource.PlayOneShot(eggClickNormal);
    }

    public void playClickBoost()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eggSource.PlayOneShot(eggClickBoost);
    }

    public void playCrashPiece()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eggSource.PlayOneShot(eggCrashPiece);
    }

    public void playCrashFinal()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eggSource.PlayOneShot(eggCrashFinal);
    }

    public void playStartBoost()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        // Event sounds go to the second source, so they play next to egg sounds and do not replace
        // them.
        _eventSource.PlayOneShot(startBoost);
    }

    public void playShowVideoOffer()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eventSource.PlayOneShot(showVideoOffer);
    }

    public void playTaskComplete()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eventSource.PlayOneShot(taskComplete);
    }

    public void playGotPrize()
    {
        if (EncryptedPlayerPrefs.GetInt(SOUNDS_TAG, 1) != 1)
            return;

        _eventSource.PlayOneShot(gotPrize);
    }
}
