/*
 * One component shared by the music slider, the sound slider and the full-screen toggle of the
 * options dialog. It chooses its action from the name of the GameObject it sits on. Each handler
 * runs when the pointer is released, and Start must first find all three controls under
 * UIManager's option dialog.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PointerUp : MonoBehaviour, IPointerUpHandler
{
    Slider sliderMusic;
    Slider sliderSound;
    Toggle toggleIsFullScreen;

    // Use this for initialization
    void Start()
    {
        sliderMusic = UIManager.Instance.dialogOption.transform.Find("Option_SliderMusic").GetComponent<Slider>();
        sliderSound = UIManager.Instance.dialogOption.transform.Find("Option_SliderSound").GetComponent<Slider>();
        toggleIsFullScreen = UIManager.Instance.dialogOption.transform.Find("Option_ToggleIsFullScreen").GetComponent<Toggle>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(gameObject.name == "Option_SliderMusic")
        {
            MusicSliderRelease();
        }
        if (gameObject.name == "Option_SliderSound")
        {
            SoundSliderRelease();
        }
        if (gameObject.name == "Option_ToggleIsFullScreen")
        {
            IsFullScreenToggleClick();
        }
    }

    public void MusicSliderRelease()
    {
        // Volume is applied and the config saved only when the slider value differs from the
        // stored one, so a release without any change writes nothing.
        if(sliderMusic.value != ConfigManager.Instance.musicVolume)
        {
            ConfigManager.Instance.musicVolume = sliderMusic.value;
            SoundManager.Instance.SetMusicVolume(ConfigManager.Instance.musicVolume);
            ConfigManager.Instance.SaveConfigData();
        }
    }

    public void SoundSliderRelease()
    {
        if (sliderSound.value != ConfigManager.Instance.soundVolume)
        {
            ConfigManager.Instance.soundVolume = sliderSound.value;
            SoundManager.Instance.SetSoundVolume(ConfigManager.Instance.soundVolume);
            ConfigManager.Instance.SaveConfigData();
        }

        // The click sound plays on every release, even when the volume was not changed.
        SoundManager.Instance.PlayUIOptionVolumeClick();
    }

    public void IsFullScreenToggleClick()
    {
        // The setting stored is the inverse of isOn as read at pointer release.
        ConfigManager.Instance.isFullScreen = !toggleIsFullScreen.isOn;
        ConfigManager.Instance.SaveConfigData();
        if (ConfigManager.Instance.isFullScreen)
        {
            Resolution tempResolution = Screen.currentResolution;
            Screen.SetResolution(tempResolution.width, tempResolution.height, true);
            // Half the screen height as orthographic size gives one world unit per pixel; for
            // example, a 1080-pixel-high display gives a size of 540.
            ConfigManager.Instance.normalCameraSize = tempResolution.height / 2.0f;
            Camera.main.orthographicSize = ConfigManager.Instance.normalCameraSize;
            SoundManager.Instance.PlayUIOptionFullScreen();
        }
        else
        {
            Screen.SetResolution(1024, 768, false);
            // The windowed mode is fixed at 1024 by 768, so the camera size is 384.
            ConfigManager.Instance.normalCameraSize = 768 / 2;
            Camera.main.orthographicSize = ConfigManager.Instance.normalCameraSize;
            SoundManager.Instance.PlayUIOptionWindow();
        }
    }
}
