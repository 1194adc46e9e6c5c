/*
 * Drives the UI of the car game scene. At start it sets up music, a promo thumb and a banner ad,
 * waits for localization, then shows the menu or skips straight to play. Leaving the menu starts a
 * three-second countdown that starts the task timer. Each frame the remaining time is drawn from
 * the task controller. The end panel compares this run's time with the best score on success, or
 * with the time limit on failure. Home, restart and next all reload the same scene, passing a data
 * manager flag that says whether to skip the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TeltaNix.DiffuseX;
using TeltaNix.Localization;

public class RCG_UICanvas : MonoBehaviour, DiffuseResponse
{
    public static RCG_UICanvas ui;

    public bool isShowHelper;

    [Header("Game")]
    public GameObject gamePanel;
    public Text uesTimeText;
    public Image useTimeImage;

    [Header("Menu")]
    public GameObject menuPanel;
    public Toggle audioToggle;

    [Header("DownTime")]
    public GameObject downTimePanel;
    public GameObject downTimeNum3;
    public GameObject downTimeNum2;
    public GameObject downTimeNum1;

    [Header("Over")]
    public GameObject overPanel;
    public GameObject successPanel;
    public Text hightText;
    public Text successYouText;
    public GameObject failPanel;
    public Text targetText;
    public Text failYouText;
    public GameObject hightFlagObj;

    [Header("Pause")]
    public GameObject pausePanel;

    void Awake() {
        // Set on every Awake with no duplicate check, so the static reference points at the most
        // recently awakened canvas.
        ui = this;
    }

    IEnumerator Start()
    {
        WUU_AudioManager.instance.PlayBGM("game_music");
        WUU_AudioManager.instance.SetMusicVolume(0.5f);
        WUU_AudioManager.instance.SetSoundVolume(1.0f);

        DiffuseManager.instance.Diffuse(this, 5);
        DiffuseManager.instance.ShowThumb(ThumbPosition.BOTTOM_RIGHT);
        NativePlugin.ShowBannerAd();
        audioToggle.isOn = WUU_AudioManager.instance.GetMusicIsOpen();

        gamePanel.SetActive(false);

        // The menu stays hidden until localization is ready. With the skip flag set, play begins
        // as soon as this wait ends.
        while (!LocalizationManager.instance.IsReady())
        {
            yield return null;
        }
        menuPanel.SetActive(true);
        if (RCG_DataManager.instance.isSkipStart)
            HideMenuPanel();
    }

    void Update() {
        // Once used time passes the limit, the text turns red and the fill image keeps its last
        // value. Otherwise, with a 20 second limit and 5 used, it shows "15.00" and a fill of
        // 0.25.
        if (RCG_TaskController.controller.levelUseTime > RCG_TaskController.controller.currentTaskData.time)
            uesTimeText.text = "<color=red>00.00</color>";
        else {
            uesTimeText.text = (RCG_TaskController.controller.currentTaskData.time - RCG_TaskController.controller.levelUseTime).ToString("00.00");
            useTimeImage.fillAmount = RCG_TaskController.controller.levelUseTime / RCG_TaskController.controller.currentTaskData.time;
        }
    }

    public void HideMenuPanel() {
        WUU_AudioManager.instance.PlaySound("button_click");

        DiffuseManager.instance.HideThumb();

        menuPanel.SetActive(false);
        gamePanel.SetActive(true);
        // The time is cleared before the countdown, so the display reads the full limit while the
        // numbers count down.
        RCG_TaskController.controller.CleanTime();

        StartCoroutine(startDownTime());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so pausing with timeScale 0 holds the countdown. The task
    /// timer starts only after all three one-second steps.
    /// </summary>
    IEnumerator startDownTime() {
        downTimePanel.SetActive(true);
        downTimeNum3.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        WUU_AudioManager.instance.PlaySound("downtime_1");
        downTimeNum3.SetActive(false);
        downTimeNum2.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        downTimeNum2.SetActive(false);
        downTimeNum1.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        downTimeNum1.SetActive(false);
        downTimePanel.SetActive(false);
        RCG_TaskController.controller.StartTime();
        downTimePanel.SetActive(false);
        isShowHelper = true;
    }

    public void ShowOverPanel(bool isSuccess)
    {
        overPanel.SetActive(true);

        if (isSuccess) {
            successPanel.SetActive(true);
            failPanel.SetActive(false);
            float hight = RCG_DataManager.instance.GetHightScore(RCG_TaskController.controller.levelIndex, RCG_TaskController.controller.levelUseTime, RCG_TaskController.controller.currentTaskData.time);
            hightText.text = hight.ToString("0.00");
            successYouText.text = RCG_TaskController.controller.levelUseTime.ToString("0.00");

            // The best-score flag shows when the stored best is at or above this run's time.
            if(hight >= RCG_TaskController.controller.levelUseTime)
                hightFlagObj.SetActive(true);
            else
                hightFlagObj.SetActive(false);
        } else {
            successPanel.SetActive(false);
            failPanel.SetActive(true);
            targetText.text = RCG_TaskController.controller.currentTaskData.time.ToString("0.00");
            failYouText.text = RCG_TaskController.controller.levelUseTime.ToString("0.00");
        }

        // The ad check runs one second after the panel appears.
        Invoke("showInsertAd", 1.0f);
    }

    void showInsertAd()
    {
        // A full-screen native ad is shown only when the Diffuse call returns false.
        if (!DiffuseManager.instance.Diffuse(this, 5))
        {
            NativePlugin.ShowInsertAd();
        }
    }

    public void OnHomeClick()
    {
        WUU_AudioManager.instance.PlaySound("button_click");
        // Resets timeScale because the pause button sets it to 0, and the value carries over into
        // the reloaded scene.
        Time.timeScale = 1;
        // False makes the reloaded scene show the menu. Restart and next set it true so Start
        // calls HideMenuPanel and goes straight to the countdown.
        RCG_DataManager.instance.isSkipStart = false;
        SceneManager.LoadScene("CarGame");
        showInsertAd();
    }

    public void OnRestartClick() {
        Time.timeScale = 1;
        RCG_DataManager.instance.isSkipStart = true;
        SceneManager.LoadScene("CarGame");
    }

    public void OnNextClick() {
        WUU_AudioManager.instance.PlaySound("button_click");
        Time.timeScale = 1;
        RCG_DataManager.instance.isSkipStart = true;
        SceneManager.LoadScene("CarGame");
    }

    public void OnResumeClick() {
        WUU_AudioManager.instance.PlaySound("button_click");
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }

    public void OnPauseClick() {
        WUU_AudioManager.instance.PlaySound("button_click");
        // A timeScale of 0 stops scaled time, so the task timer and any running countdown freeze
        // until resume sets it back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);

        showInsertAd();
    }

    public void OnAudioToggle() {
        if (audioToggle.isOn) {
            WUU_AudioManager.instance.SetMusicState(true);
            WUU_AudioManager.instance.SetSoundState(true);
        }
        else {
            WUU_AudioManager.instance.SetMusicState(false);
            WUU_AudioManager.instance.SetSoundState(false);
        }

        // The single toggle always switches music and sound together before saving.
        WUU_AudioManager.instance.SaveAudioData();
    }

    public void OnDiffuseResponse(ResponseCode code)
    {
        // Responses are only logged.
        Debug.Log("[SampleButtonScript] diffuse response code is " + code);
    }
}
