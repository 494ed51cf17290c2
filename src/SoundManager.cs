/*
 * Holds the game's audio sources so other scripts can reach them through Instance, which finds the
 * scene's SoundManager on first use and caches it; it is null if none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    public AudioSource Explosion;
    public AudioSource ClockTickingSound;
    public AudioSource HeartBeatSound;
    public AudioSource GameplaySound;
    public AudioSource LevelCompleteSound;
    public AudioSource LevelFailedSound;
     public AudioSource PickUpSound;
     public AudioSource ButtonClickSound;
    public AudioSource[] CarMusicSound;
    public AudioSource DeathSound;
    public AudioSource AlarmSound;
    /// <summary>
    /// MeleeShooterController plays rifleShoot once for each rifle shot.
    /// </summary>
    public AudioSource rifleShoot;
    public AudioSource pistolShoot;
    public AudioSource batSwing;
    public AudioSource punchSound;

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<SoundManager>();
            }
            return _instance;
        }
    }
}
