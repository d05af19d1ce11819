/*
 * Toggles pause with Escape. Pausing stops the music, shows the menu, freezes scaled time and
 * fades the mixer to the muted snapshot over 0.1 seconds. Unpausing reverses each of these steps.
 */
using UnityEngine;

public class PauseLogic : MonoBehaviour
{

    public AudioSource music;

    public GameObject menu;

    public UnityEngine.Audio.AudioMixerSnapshot muted, normal;

    // Use this for initialization
    void Start()
    {

    }

    private bool paused = false;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
            if (paused)
            {
                Pause();
            }
            else
            {
                Unpause();
            }
        }
    }

    private void Pause()
    {
        music.Pause();
        menu.SetActive(true);
        // At time scale 0, Time.deltaTime is zero, which halts movement and timers in scripts such
        // as MoveWASD and ObjectGUI.
        Time.timeScale = 0f;
        muted.TransitionTo(0.1f);
    }

    /// <summary>
    /// Public and resets the flag itself, so a menu button can resume the game and the next Escape
    /// press pauses again.
    /// </summary>
    public void Unpause()
    {
        paused = false;
        music.UnPause();
        menu.SetActive(false);
        Time.timeScale = 1;
        normal.TransitionTo(0.1f);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
