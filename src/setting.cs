/*
 * Restores and changes the control scheme and sound setting, keeping tick marks, PlayerPrefs and
 * engine settings in step. Start replays the saved choices through the same click handlers the
 * buttons use, and those handlers write the key back and set the RCC_Settings steering flags or
 * AudioListener.volume.
 */
using UnityEngine;

public class setting : MonoBehaviour
{
    public GameObject SoundOn;
    public GameObject SoundOf;
    public GameObject OnClickUI;
    public GameObject OnClickSteering;
    public GameObject OnClickTilt;
    public GameObject UITick;
    public GameObject SteeringTick;
    public GameObject TiltTick;

    // Use this for initialization
    void Start()
    {
        // Control 0, 1 and 2 select on-screen buttons, steering wheel and tilt; a missing key
        // reads as 0, and any other value leaves the ticks and flags untouched.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            OnClickUiButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            OnClickSteeringButton();
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            OnClickTiltButton();
        }

        // Sound 0 means on and 1 off; a missing key turns sound on.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            OnClickSoundon();
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            OnClickSoundof();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each control handler shows one tick, hides the other two and leaves at most one RCC steering
    /// flag true; this one clears both.
    /// </summary>
    public void OnClickUiButton()
    {
        UITick.SetActive(true);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 0);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSteeringButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(true);
        TiltTick.SetActive(false);
        PlayerPrefs.SetInt("Control", 1);
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }

    public void OnClickTiltButton()
    {
        UITick.SetActive(false);
        SteeringTick.SetActive(false);
        TiltTick.SetActive(true);
        PlayerPrefs.SetInt("Control", 2);
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    public void OnClickSoundon()
    {
        // Turning sound on shows the SoundOf object and hides SoundOn; OnClickSoundof does the
        // reverse.
        SoundOf.SetActive(true);
        SoundOn.SetActive(false);
        AudioListener.volume = 1f;
        PlayerPrefs.SetInt("Sound", 0);
    }

    public void OnClickSoundof()
    {
        SoundOf.SetActive(false);
        SoundOn.SetActive(true);
        // AudioListener.volume is global, so this mutes all audio; the saved 1 makes Start mute
        // again on the next load.
        AudioListener.volume = 0f;
        PlayerPrefs.SetInt("Sound", 1);
    }

}
