using UnityEngine;

public class RCG_DataManager : MonoBehaviour {
    public static RCG_DataManager instance;
    public bool isSkipStart;
    public int level;

    void Awake() {
        if (instance == null) {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// A run faster than the level's best becomes the new best; with none saved, the limit stands.
    /// </summary>
    public float GetHightScore(int level, float useTime, float targetTime) {
        float hight = PlayerPrefs.GetFloat("hight" + level, targetTime);
        if (useTime < hight) {
            hight = useTime;
            PlayerPrefs.SetFloat("hight" + level, hight);
        }
        return hight;
    }
}
