/*
 * Loads task definitions from an XML text asset and keeps one instance alive across scene loads as
 * a shared singleton. Each child element of the root "tasks" node becomes one TaskData, read by
 * child position. Callers fetch entries by index and get the total from GetTaskCount.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

public class RCG_TaskInfo : MonoBehaviour {
    public static RCG_TaskInfo instance;
    private List<TaskData> taskDatas;
    public TextAsset XmlFile;

	void Awake () {
        taskDatas = loadTaskXml();

        if (instance == null) {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }
	}

    void Start() {
        taskDatas = loadTaskXml();
    }

    public TaskData GetTaskData(int index) {
        return taskDatas[index];
    }

    public int GetTaskCount() {
        return taskDatas.Count;
    }

    private List<TaskData> loadTaskXml() {
        List<TaskData> tasks = new List<TaskData>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(XmlFile.text);
        XmlNodeList nodeList = doc.SelectSingleNode("tasks").ChildNodes;

        // Child order is fixed: start position, start rotation, target position, time limit, then
        // car number. Invariant culture keeps "1.5" parsing as a decimal on any locale, and a
        // missing child throws.
        foreach (XmlElement xe in nodeList)
        {
            TaskData t = new TaskData();
            XmlNodeList childNodeList = xe.ChildNodes;
            t.initPosition = formatVec3(childNodeList[0].InnerText);
            t.initRotate = formatVec3(childNodeList[1].InnerText);
            t.targetPosition = formatVec3(childNodeList[2].InnerText);
            t.time = float.Parse(childNodeList[3].InnerText, CultureInfo.InvariantCulture);
            t.car = int.Parse(childNodeList[4].InnerText, CultureInfo.InvariantCulture);
            tasks.Add(t);
        }

        return tasks;
    }

    /// <summary>
    /// Expects "x,y,z". For example, "1.5,0,-3" gives (1.5, 0, -3), and fewer than three parts
    /// throws.
    /// </summary>
    private Vector3 formatVec3(string pos) {
        string[] nums = pos.Split(',');
        return new Vector3(float.Parse(nums[0], CultureInfo.InvariantCulture), float.Parse(nums[1], CultureInfo.InvariantCulture), float.Parse(nums[2], CultureInfo.InvariantCulture));
    }

    [System.Serializable]
    public class TaskData {
        public Vector3 initPosition;
        public Vector3 initRotate;
        public Vector3 targetPosition;
        public float time;
        public int car;
    }
}
