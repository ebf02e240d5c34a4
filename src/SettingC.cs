/*
 * Runs a settings panel for toggling sound and adjusting touch sensitivity, opened by the
 * "ShowSetting" message and driven by "SettingBtnResponse". ShowSetting records the current game
 * state, and closing returns to the store screen with that state. Sensitivity changes go to
 * GameData immediately but are saved only on close.
 */
using UnityEngine;

public class SettingC : MonoBehaviour
{
    public GameObject setting;
    public GameObject musicOff;
    public GameObject musicOn;
    public UISlider sensitivity;

    private GameState preState;

    // Use this for initialization
    void Start()
    {
        Messenger<string>.AddListener("SettingBtnResponse", SettingBtnResponse);
        Messenger.AddListener("ShowSetting", ShowSetting);
    }
    void Update()
    {

    }

    public void ShowSetting()
    {
        // Load the stored value into the slider so the panel opens showing it.
        sensitivity.sliderValue = GameData.sensitivityValue;

        preState = GameData.gameState;
        GameData.gameState = GameState.GAMESETTING;
        setting.SetActiveRecursively(true);

        if (GameData.isSound)
        {
            musicOff.SetActiveRecursively(false);
            musicOn.SetActiveRecursively(true);
        }
        else
        {
            musicOff.SetActiveRecursively(true);
            musicOn.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Writes the slider value live; it is not persisted until CloseBtn.
    /// </summary>
    public void OnSensitivity()
    {
        GameData.sensitivityValue = sensitivity.sliderValue;
    }

    public void SettingBtnResponse(string btnname)
    {
        if ("CloseBtn".Equals(btnname))
        {
            setting.SetActiveRecursively(false);
            GameData.saveSensitivityValue(GameData.sensitivityValue);
            Messenger<GameState>.Broadcast("ShowStore", preState);
        }
        else if ("MusicOnBtn".Equals(btnname))
        {
            // The on button is visible while sound is on, so pressing it switches sound off and
            // swaps the icons.
            musicOff.SetActiveRecursively(true);
            musicOn.SetActiveRecursively(false);
            GameData.isSound = false;
        }
        else if ("MusicOffBtn".Equals(btnname))
        {
            GameData.isSound = true;

            musicOff.SetActiveRecursively(false);
            musicOn.SetActiveRecursively(true);
        }
    }
}
