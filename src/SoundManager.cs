/*
 * Holds one shared SoundManager, reached through the static instance, that plays looping music on
 * musicSource and short effects on soundSource. Each named effect method only passes its clip and
 * volume to playSound, which swaps the clip on the single effect source and restarts it. Music is
 * set with changeTrack and stopped with stopMusic, apart from the effects.
 */
using UnityEngine;

/// <summary>
/// Plays the music track and the sound effects; every effect goes through the one soundSource, so a
/// new effect cuts off the one before.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first SoundManager to run Awake; until then the static field is null, so an
    /// earlier call through SoundManager.instance has no object to reach.
    /// </summary>
    public static SoundManager instance;

    [Header("Audio Sources")]
    public AudioSource musicSource;
    public AudioSource soundSource;

    [Header("Music")]
    public AudioClip[] gamePlay;

    [Header("Sounds")]
    public AudioClip buttonClip;
    public AudioClip itemPickClip;
    public AudioClip itemPlacementClip;
    public AudioClip wrongMoveClip;
    public AudioClip customerInClip;
    public AudioClip customerOutClip;
    public AudioClip femaleWaitingClip;
    public AudioClip maleWaitingClip;
    public AudioClip femaleHappyClip;
    public AudioClip maleHappyClip;
    public AudioClip femaleAngryClip;
    public AudioClip maleAngryClip;
    public AudioClip eggBoilingClip;
    public AudioClip grillClip;
    public AudioClip cookClip;
    public AudioClip burntClip;
    public AudioClip saucePouringClip;
    public AudioClip coffeePouringClip;
    public AudioClip characterPopClip;
    public AudioClip coinsCountClip;
    public AudioClip itemUnlockClip;
    public AudioClip levelCompleteClip;
    public AudioClip levelFailClip;

    private void Awake()
    {
        // A later SoundManager leaves instance as it is, so calls through instance keep reaching
        // the first one.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void changeTrack(AudioClip clip)
    {
        musicSource.clip = clip;
        // Looping keeps the track playing until stopMusic or another changeTrack; Play starts the
        // clip from its beginning even if the same clip was already playing.
        musicSource.loop = true;
        musicSource.Play();
    }

    public void stopMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// Each method plays its own clip at the given volume, which an AudioSource takes in the range
    /// 0 to 1; the callers shown all pass 1f.
    /// </summary>
    public void buttonSound(float volume) { playSound(buttonClip, volume); }
    public void itemPickSound(float volume) { playSound(itemPickClip, volume); }
    public void itemPlacementSound(float volume) { playSound(itemPlacementClip, volume); }
    public void wrongMoveSound(float volume) { playSound(wrongMoveClip, volume); }
    public void customerInSound(float volume) { playSound(customerInClip, volume); }
    public void customerOutSound(float volume) { playSound(customerOutClip, volume); }
    public void femaleWaitingSound(float volume) { playSound(femaleWaitingClip, volume); }
    public void maleWaitingSound(float volume) { playSound(maleWaitingClip, volume); }
    public void femaleHappySound(float volume) { playSound(femaleHappyClip, volume); }
    public void maleHappySound(float volume) { playSound(maleHappyClip, volume); }
    public void femaleAngrySound(float volume) { playSound(femaleAngryClip, volume); }
    public void maleAngrySound(float volume) { playSound(maleAngryClip, volume); }
    public void EggBoilingSound(float volume) { playSound(eggBoilingClip, volume); }
    public void grillSound(float volume) { playSound(grillClip, volume); }
    public void cookSound(float volume) { playSound(cookClip, volume); }
    public void burntSound(float volume) { playSound(burntClip, volume); }
    public void saucePouringSound(float volume) { playSound(saucePouringClip, volume); }
    public void coffeePouringSound(float volume) { playSound(coffeePouringClip, volume); }
    public void characterPopSound(float volume) { playSound(characterPopClip, volume); }
    public void coinsCountSound(float volume) { playSound(coinsCountClip, volume); }
    public void itemUnlockSound(float volume) { playSound(itemUnlockClip, volume); }
    public void levelCompleteSound(float volume) { playSound(levelCompleteClip, volume); }
    public void levelFailSound(float volume) { playSound(levelFailClip, volume); }

    private void playSound(AudioClip clip, float volume)
    {
        soundSource.clip = clip;
        // The volume stays on soundSource after the clip ends, which is why every effect sets its
        // own before playing.
        soundSource.volume = volume;
        soundSource.Play();
    }
}
