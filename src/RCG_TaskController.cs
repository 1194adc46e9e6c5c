/*
 * Places the current level's car and target from its task data, counts scaled time from StartTime,
 * and on the first trigger entry afterwards reports success or failure to the canvas. Start reads
 * RCG_DataManager.instance and RCG_TaskInfo.instance, so both must be set by the Awake calls of
 * the same frame. A success also moves the saved level on.
 */
using UnityEngine;

public class RCG_TaskController : MonoBehaviour {
    public static RCG_TaskController controller;

    public GameObject[] cars;
    public Transform target;

    public int levelIndex;
    public RCG_TaskInfo.TaskData currentTaskData;
    public float levelUseTime;
    private bool isTiming;

    void Awake() {
        controller = this;
    }

    void Start() {
        levelIndex = RCG_DataManager.instance.level;
        currentTaskData = RCG_TaskInfo.instance.GetTaskData(levelIndex);
        // Only the task's car stays active; a car number outside the array throws at the next
        // line.
        for (int i = 0; i < cars.Length; i++)
            cars[i].SetActive(i == currentTaskData.car);
        cars[currentTaskData.car].transform.position = currentTaskData.initPosition;
        cars[currentTaskData.car].transform.eulerAngles = currentTaskData.initRotate;
        target.position = currentTaskData.targetPosition;
    }

    void Update() {
        if (isTiming)
            levelUseTime += Time.deltaTime;
    }

    public void CleanTime() {
        levelUseTime = 0;
        isTiming = false;
    }

    public void StartTime() {
        isTiming = true;
    }

    /// <summary>
    /// A run within the limit succeeds, and the next level, wrapping, becomes the one to play.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        // Stopping the timer first means a second entry, or one during the countdown, returns
        // here.
        if (!isTiming)
            return;
        isTiming = false;
        bool isSuccess = levelUseTime <= currentTaskData.time;
        if (isSuccess)
            RCG_DataManager.instance.level = (levelIndex + 1) % RCG_TaskInfo.instance.GetTaskCount();
        RCG_UICanvas.ui.ShowOverPanel(isSuccess);
    }
}
