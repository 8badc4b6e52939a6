/*
 * Keeps a saved audio on/off choice and applies it by switching the sound source objects and
 * swapping which of two toggle buttons is visible. Start reads the stored flag and calls one of
 * the two public switch methods, which the buttons can also call; each switch writes the flag back
 * so the choice holds on the next launch.
 */
using UnityEngine;

public class AudioToggle : MonoBehaviour {
    public GameObject audioOnButton;
    public GameObject audioOffButton;
    public GameObject themeSongSource;
    public GameObject kickSource;
    public GameObject splitSource;
    public GameObject powerUpSource;
    public GameObject powerDownSource;
    public GameObject explosionSource;
    public GameObject buttonPressSource;
    public GameObject celebrationSource;
    public GameObject newBallBounceSource;

    /// <summary>
    /// 0 means audio on and 1 means off, the same value stored under the "Audio Off" key.
    /// </summary>
    private int audioOff;

    private void Start() {
        // The field is still 0 here, so with no stored value the game starts with audio on.
        audioOff = PlayerPrefs.GetInt("Audio Off", audioOff);

        if (audioOff == 0) {
            TurnAudioOn();
        }
        else {
            TurnAudioOff();
        }

    }

    public void TurnAudioOn() {
        audioOnButton.SetActive(true);
        audioOffButton.SetActive(false);
        // Deactivating a source object disables its components, which silences it.
        SourcesOn();
        audioOff = 0;
        PlayerPrefs.SetInt("Audio Off", audioOff);
    }

    public void TurnAudioOff() {
        audioOnButton.SetActive(false);
        audioOffButton.SetActive(true);
        SourcesOff();
        audioOff = 1;
        PlayerPrefs.SetInt("Audio Off", audioOff);
    }

    private void SourcesOn() {
        themeSongSource.SetActive(true);
        kickSource.SetActive(true);
        splitSource.SetActive(true);
        powerUpSource.SetActive(true);
        powerDownSource.SetActive(true);
        explosionSource.SetActive(true);
        buttonPressSource.SetActive(true);
        celebrationSource.SetActive(true);
        newBallBounceSource.SetActive(true);
    }

    /// <summary>
    /// Must switch the same nine objects as SourcesOn, or one source would stay stuck in a single
    /// state.
    /// </summary>
    void SourcesOff() {
        themeSongSource.SetActive(false);
        kickSource.SetActive(false);
        splitSource.SetActive(false);
        powerUpSource.SetActive(false);
        powerDownSource.SetActive(false);
        explosionSource.SetActive(false);
        buttonPressSource.SetActive(false);
        celebrationSource.SetActive(false);
        newBallBounceSource.SetActive(false);
    }
}
