/*
 * Runs the CarGame scene frame by frame at 0.1 s and checks the canvas panels, texts, timer and
 * audio state. The helpers stack: Open resets shared statics and loads the scene, and Menu adds
 * the frame that shows the menu. StartLevel then hides the menu and waits out the 3 s countdown,
 * and Drive plays a run and lets the shown car reach the target. Tests call the canvas's handlers
 * directly.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// Each test opens the start's CarGame scene afresh, with nothing saved.
public class GameTests {
    static RCG_UICanvas ui { get { return RCG_UICanvas.ui; } }
    static RCG_TaskController controller { get { return RCG_TaskController.controller; } }

    static void Open() {
        // A scene load keeps objects marked by DontDestroyOnLoad, such as the old RCG_DataManager,
        // so the list is emptied by hand.
        Player.objects.Clear();
        RCG_TaskInfo.instance = null;
        // Without this, RCG_DataManager's Awake would destroy the new copy and keep the old one
        // with its level.
        RCG_DataManager.instance = null;
        // The in-memory store would otherwise carry bests and audio states from test to test.
        PlayerPrefs.DeleteAll();
        CarGame.Open();
    }

    static void Menu() {
        Open();
        Player.Frame(0.1f);
    }

    static void StartLevel() {
        Menu();
        ui.HideMenuPanel();
        CarGame.Play(3);
    }

    static void Drive(float seconds) {
        CarGame.Play(seconds);
        CarGame.Arrive();
    }

    [Fact]
    public void LevelListLoadsUnderACommaCulture() {
        // Open loads the level list under this comma culture, so 1.5 and 12.5 must still parse as
        // under the invariant one.
        CultureInfo.CurrentCulture = new CultureInfo("", false) { NumberFormat = { NumberDecimalSeparator = "," } };
        Open();
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal(3, RCG_TaskInfo.instance.GetTaskCount());
        Assert.Equal(new Vector3(1.5f, 0, 2), RCG_TaskInfo.instance.GetTaskData(1).initPosition);
        Assert.Equal(12.5f, RCG_TaskInfo.instance.GetTaskData(1).time);
    }

    [Fact]
    public void AVectorOfTwoNumbersThrows() {
        Open();
        // The component first gets its messages on the next frame, and Player.Call's
        // DoNotWrapExceptions lets the IndexOutOfRangeException leave Frame unwrapped.
        new GameObject("TaskInfo").AddComponent<RCG_TaskInfo>().XmlFile = new TextAsset { text = "<tasks><task><p>1,2</p><r>0,0,0</r><t>0,0,0</t><l>5</l><c>0</c></task></tasks>" };
        Assert.Throws<IndexOutOfRangeException>(() => Player.Frame(0.1f));
    }

    [Fact]
    public void MenuOpensOnceLocalizationIsReady() {
        Open();
        // LocalizationManager turns ready only in the first frame's Start, and the menu shows one
        // frame later.
        Assert.False(ui.menuPanel.activeSelf);
        Player.Frame(0.1f);
        Assert.True(ui.menuPanel.activeSelf);
        Assert.True(ui.audioToggle.isOn);
    }

    [Fact]
    public void PlayCountsDownThenRunsTheTimer() {
        Menu();
        ui.HideMenuPanel();
        CarGame.Play(1.1f);
        Assert.True(ui.downTimeNum2.activeSelf);
        // Arriving during the countdown finds isTiming false, so no over panel shows.
        CarGame.Arrive();
        Assert.False(ui.overPanel.activeSelf);
        // At 5.5 s the 3 s countdown is over and 2.5 s of level 0's 10 s are used: 7.5 left, fill
        // 0.25.
        CarGame.Play(4.4f);
        Assert.False(ui.downTimePanel.activeSelf);
        Assert.Equal("07.50", ui.uesTimeText.text);
        Assert.Equal(0.25f, ui.useTimeImage.fillAmount, 3);
        // At 10.5 s used, past the limit, the remaining time shows as red zeros.
        CarGame.Play(8);
        Assert.Equal("<color=red>00.00</color>", ui.uesTimeText.text);
    }

    [Fact]
    public void FinishInTimeShowsTheBestAndNextPlaysTheNextLevel() {
        StartLevel();
        // With no saved best, GetHightScore falls back to the 10 s limit, and 4 < 10, so 4.00
        // becomes the best.
        Drive(4);
        Assert.True(ui.successPanel.activeSelf);
        Assert.Equal("4.00", ui.hightText.text);
        Assert.True(ui.hightFlagObj.activeSelf);
        ui.OnNextClick();
        CarGame.Play(0.3f);
        // The success set the saved level to 1, so the rebuilt scene shows car 1 at level 1's
        // positions.
        Assert.True(ui.downTimeNum3.activeSelf);
        Assert.True(controller.cars[1].activeSelf);
        Assert.False(controller.cars[0].activeSelf);
        Assert.Equal(new Vector3(1.5f, 0, 2), controller.cars[1].transform.position);
        Assert.Equal(new Vector3(50.5f, 0, 2), controller.target.position);
    }

    [Fact]
    public void ASlowerRunKeepsTheBestAndTheLastLevelWrapsToTheFirst() {
        StartLevel();
        Drive(2);
        RCG_DataManager.instance.level = 2;
        ui.OnRestartClick();
        CarGame.Play(3.2f);
        Drive(2);
        ui.OnRestartClick();
        CarGame.Play(3.2f);
        // The win on level 2 set the level to (2 + 1) % 3 = 0; this 3 s run is slower than level
        // 0's saved 2 s, so the best stays.
        Drive(3);
        Assert.Equal(0, controller.levelIndex);
        Assert.Equal("2.00", ui.hightText.text);
        Assert.False(ui.hightFlagObj.activeSelf);
    }

    [Fact]
    public void LateFinishShowsTheFailPanelAndRestartReplaysTheLevel() {
        StartLevel();
        // 10.5 s exceeds level 0's 10 s, so the run fails and the level stays 0.
        Drive(10.5f);
        Assert.True(ui.failPanel.activeSelf);
        Assert.Equal("10.00", ui.targetText.text);
        Assert.Equal("10.50", ui.failYouText.text);
        ui.OnRestartClick();
        CarGame.Play(0.3f);
        Assert.Equal(0, controller.levelIndex);
        Assert.True(ui.downTimeNum3.activeSelf);
    }

    [Fact]
    public void PauseHaltsTheCountdownAndTheTimerAndResumeGoesOn() {
        Menu();
        ui.HideMenuPanel();
        ui.OnPauseClick();
        // deltaTime and the coroutine clock both follow Time.timeScale, so the countdown still
        // showing 3 after 5 s means no scaled time passed.
        CarGame.Play(5);
        Assert.True(ui.pausePanel.activeSelf);
        Assert.True(ui.downTimeNum3.activeSelf);
        ui.OnResumeClick();
        CarGame.Play(4);
        ui.OnPauseClick();
        CarGame.Play(5);
        // Of the 4 s resumed, the countdown took 3 and the timer 1; the paused 5 s added nothing.
        Assert.Equal(1, controller.levelUseTime, 3);
        ui.OnResumeClick();
        CarGame.Play(1);
        Assert.Equal(2, controller.levelUseTime, 3);
    }

    [Fact]
    public void HomeReturnsToTheMenuAfterARestartAndAPause() {
        StartLevel();
        ui.OnRestartClick();
        CarGame.Play(0.3f);
        ui.OnPauseClick();
        ui.OnHomeClick();
        CarGame.Play(0.2f);
        Assert.True(ui.menuPanel.activeSelf);
        // timeScale is a static that outlives scene loads, so the test expects leaving from pause
        // to restore 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AudioToggleSwitchesMusicAndSoundAndHoldsAcrossALoad() {
        Menu();
        ui.HideMenuPanel();
        // Hiding the menu played the click sound.
        Assert.Equal("button_click", WUU_AudioManager.instance.soundSource.clip.name);
        ui.audioToggle.isOn = false;
        ui.OnAudioToggle();
        ui.OnHomeClick();
        CarGame.Play(0.2f);
        Assert.False(ui.audioToggle.isOn);
        Assert.True(WUU_AudioManager.instance.musicSource.mute);
        ui.HideMenuPanel();
        // With sound off, PlaySound sets no clip, so the rebuilt source's clip stays null.
        Assert.Null(WUU_AudioManager.instance.soundSource.clip);
    }
}
