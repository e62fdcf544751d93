/*
 * Runs the main menu: shows the home banner, fills level and score labels from the data manager
 * when it exists, and forwards button, audio toggle and back-key input. The audio toggle is
 * inverted relative to the stored setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Text coinTxt;
    public Text LevelLabel;
    public Toggle AudioToggle;
    void Start()
    {
        NativeClass.ShowBanner(BannerLocation.HomeBanner);
    }

    private void OnEnable()
    {
        if (UnitZ.dataManager)
        {
            // Toggle on means audio off, mirroring OnAudioToggleValueChanged.
            AudioToggle.isOn = !UnitZ.dataManager.AudioOn;
            //update current level info   
            LevelData levelData = UnitZ.dataManager.GetLeveDataById(UnitZ.dataManager.playerInfo.CurLevelId);
            // The coin label shows the current level's pass score, not a coin balance.
            coinTxt.text = levelData.PassScore.ToString();

            // Level ids are zero-based, so id 0 shows as "1".
            LevelLabel.text = (UnitZ.dataManager.playerInfo.CurLevelId + 1).ToString();
        }
    }

    private void OnDestroy()
    {
        NativeClass.HideBanner(BannerLocation.HomeBanner);
    }

    public void OnBtnClick(string btnName)
    {
        // Only "Start" does anything; any other name is ignored.
        switch (btnName)
        {
            case "Start":
                SceneManager.LoadScene("Game");
                Debuger.Log("Start");
                break;
            default:
                break;
        }
    }

    public void OnAudioToggleValueChanged(Toggle toggle)
    {
        if (toggle != null)
        {
            if (UnitZ.dataManager)
            {
                UnitZ.dataManager.AudioOn = !toggle.isOn;
            }
        }
    }

    private void Update()
    {
        // Escape, which is also the Android back button, exits through the native bridge.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            NativeClass.GameExit();
        }
    }
}
