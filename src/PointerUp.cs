using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shared pointer-up handler for the option controls; it picks an action by the GameObject name.
/// </summary>
public class PointerUp : MonoBehaviour, IPointerUpHandler
{
    Slider sliderMusic;
    Slider sliderSound;
    Toggle toggleIsFullScreen;

    // Use this for initialization
    void Start()
    {
        // Assumes the option dialog and these named children exist when Start runs.
        sliderMusic = UnitySingletonPersistent<UIManager>.Instance.dialogOption.transform.Find("Option_SliderMusic").GetComponent<Slider>();
        sliderSound = UnitySingletonPersistent<UIManager>.Instance.dialogOption.transform.Find("Option_SliderSound").GetComponent<Slider>();
        toggleIsFullScreen = UnitySingletonPersistent<UIManager>.Instance.dialogOption.transform.Find("Option_ToggleIsFullScreen").GetComponent<Toggle>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The names must match the child names exactly, or the release is ignored.
    /// </summary>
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
        // Saving only on a real change avoids rewriting the config on every release.
        if(sliderMusic.value != UnitySingletonPersistent<ConfigManager>.Instance.musicVolume)
        {
            UnitySingletonPersistent<ConfigManager>.Instance.musicVolume = sliderMusic.value;
            UnitySingletonPersistent<SoundManager>.Instance.SetMusicVolume(UnitySingletonPersistent<ConfigManager>.Instance.musicVolume);
            UnitySingletonPersistent<ConfigManager>.Instance.SaveConfigData();
        }
    }

    public void SoundSliderRelease()
    {
        if (sliderSound.value != UnitySingletonPersistent<ConfigManager>.Instance.soundVolume)
        {
            UnitySingletonPersistent<ConfigManager>.Instance.soundVolume = sliderSound.value;
            UnitySingletonPersistent<SoundManager>.Instance.SetSoundVolume(UnitySingletonPersistent<ConfigManager>.Instance.soundVolume);
            UnitySingletonPersistent<ConfigManager>.Instance.SaveConfigData();
        }

        // The click sound plays on every release, changed or not, so it reflects the volume just
        // set.
        UnitySingletonPersistent<SoundManager>.Instance.PlayUIOptionVolumeClick();
    }

    public void IsFullScreenToggleClick()
    {
        // Negated because pointer-up runs before the toggle flips its isOn, so the new state is
        // the opposite of the current value.
        UnitySingletonPersistent<ConfigManager>.Instance.isFullScreen = !toggleIsFullScreen.isOn;
        UnitySingletonPersistent<ConfigManager>.Instance.SaveConfigData();
        if (UnitySingletonPersistent<ConfigManager>.Instance.isFullScreen)
        {
            Resolution tempResolution = Screen.currentResolution;
            Screen.SetResolution(tempResolution.width, tempResolution.height, true);
            // Half the screen height gives one world unit per pixel; at 1080 tall the size is 540.
            UnitySingletonPersistent<ConfigManager>.Instance.normalCameraSize = tempResolution.height / 2.0f;
            Camera.main.orthographicSize = UnitySingletonPersistent<ConfigManager>.Instance.normalCameraSize;
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIOptionFullScreen();
        }
        else
        {
            // Windowed mode is always 1024x768, giving a camera size of 384.
            Screen.SetResolution(1024, 768, false);
            UnitySingletonPersistent<ConfigManager>.Instance.normalCameraSize = 768 / 2;
            Camera.main.orthographicSize = UnitySingletonPersistent<ConfigManager>.Instance.normalCameraSize;
            UnitySingletonPersistent<SoundManager>.Instance.PlayUIOptionWindow();
        }
    }
}
