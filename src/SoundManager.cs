/*
 * Holds the scene's AudioSources and plays them only when the saved PLAYER_PREF_SOUND value is 1.
 * PlayerPrefs.GetInt returns 0 for a missing key, so without a saved setting everything stays
 * silent. The one-shot sounds are skipped rather than restarted while they are already playing.
 * OnEnable and OnDisable pair subscriptions to EventBroadcaster's static events.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{

    public AudioSource BackgroundMusic;
    public AudioSource ClickSounds;
    public AudioSource CameraSounds;
    public AudioSource addingSounds;
    AudioSource[] allAudioSources;
    bool playingFirstTime = false;
    void Start()
    {
        // Start plays without checking isPlaying; a later PlayBackgroundMusic call, as both
        // controllers make, sees the music playing and does not restart it.
        if (PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1)
        {
            BackgroundMusic.Play();
        }
    }

    void Update()
    {
    }

    void OnEnable()
    {
        // The matching -= in OnDisable stops each static event from calling this component after
        // it is disabled, since a static event holds a reference to its handlers.
        EventBroadcaster.TouchDown_Click_Event += ButtonPressed;
        //subscribe on game over event
        EventBroadcaster.GameOver_Event += GameOver;

        //Subscribe on The Game Paused listener
        EventBroadcaster.GamePaused_Event += GamePaused;

        //Subscribe on the Game Level Complete event
        EventBroadcaster.LevelCompleted_Event += LevelCompleted;

    }
    void OnDisable()
    {
        EventBroadcaster.TouchDown_Click_Event -= ButtonPressed;
        EventBroadcaster.GameOver_Event -= GameOver;

        EventBroadcaster.GamePaused_Event -= GamePaused;

        EventBroadcaster.LevelCompleted_Event -= LevelCompleted;
    }

    public void LevelCompleted()
    {

    }
    public void GameOver()
    {
        Debug.Log("On Game Over Sound Manager");

    }

    public void GamePaused()
    {
        Debug.Log("On Game Paused Sound Manager");
    }
    public void PlayBackgroundMusic()
    {
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1) && (!BackgroundMusic.isPlaying))
        {
            BackgroundMusic.Play();
        }
    }
    public void StopBackgroundMusic()
    {
        BackgroundMusic.Stop();

    }
    public void ButtonPressed()
    {

        // Touch-down events share ClickSounds with PlayClickSound, so when both fire for one tap,
        // whichever call comes second is skipped while the first still plays.
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1) && (!ClickSounds.isPlaying))
        {
            ClickSounds.Play();

        }

    }


    public void PlayReloadSound()
    {
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1))
        {
            StartCoroutine(ReloadGun());
        }
    }


    public void PlayClickSound()
    {
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1) && (!ClickSounds.isPlaying))
        {
            ClickSounds.Play();

        }

    }
    public void PlayAddingSound()
    {
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1) && (!addingSounds.isPlaying))
        {
            addingSounds.Play();

        }

    }
    public void PlayCamersSound()
    {
        if ((PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND) == 1) && (!CameraSounds.isPlaying))
        {
            CameraSounds.Play();

        }
    }
    IEnumerator ReloadGun()
    {
        yield return new WaitForSeconds(0.5f);

    }
}
