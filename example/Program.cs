// The start: opens the CarGame scene, then plays a frame and prints the screen after each typed line.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TeltaNix.DiffuseX;
using TeltaNix.Localization;

// CarGame.Open builds the scene and runs its first frame, so RCG_UICanvas.ui and the other static
// instances are set before any command is read.
CarGame.Open();
// Starting with an empty line makes the first pass run a frame and print the screen with no
// command; "".Split gives one empty word, so words[0] always exists.
string line = "";
// The loop ends at end of input or at a line reading "quit", which runs no frame.
do {
    string[] words = line.Split(' ');
    // "wait" parses with the invariant culture, so "2.5" reads the same under a comma locale; a
    // missing argument throws.
    if (words[0] == "wait")
        CarGame.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
    // "click" calls a public parameterless RCG_UICanvas method by name, e.g. "click OnPauseClick";
    // for an unknown name GetMethod gives null and ?. skips the call.
    if (words[0] == "click")
        typeof(RCG_UICanvas).GetMethod(words[1])?.Invoke(RCG_UICanvas.ui, null);
    // Setting isOn calls nothing by itself, so the handler is called by hand after the flip.
    if (words[0] == "toggle") {
        RCG_UICanvas.ui.audioToggle.isOn ^= true;
        RCG_UICanvas.ui.OnAudioToggle();
    }
    if (words[0] == "arrive")
        CarGame.Arrive();
    // Every line, even an unknown or empty one, adds one more 0.1 s frame, so "wait 1" moves the
    // game 1.1 s before the print.
    Player.Frame(0.1f);
    Console.WriteLine(CarGame.Screen());
} while ((line = Console.ReadLine()) != null && line != "quit");

// The CarGame scene's objects, with the fields that the inspector sets.
public static class CarGame {
    /// <summary>
    /// Build fills and Screen reads the same list: only the canvas's own public instance fields,
    /// not inherited ones.
    /// </summary>
    const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;

    public static void Open() {
        // LoadScene only marks the scene; the Frame call then runs Build and the new objects'
        // Awake and Start.
        Player.scenes["CarGame"] = Build;
        SceneManager.LoadScene("CarGame");
        Player.Frame(0.1f);
    }

    static void Build() {
        // The task list comes from tasks.xml beside the program; a missing file throws inside that
        // first frame.
        Add<RCG_TaskInfo>("TaskInfo").XmlFile = new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tasks.xml")) };
        Add<RCG_DataManager>("DataManager");
        WUU_AudioManager audio = Add<WUU_AudioManager>("AudioManager");
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.soundSource = audio.gameObject.AddComponent<AudioSource>();
        // The clips are bare named objects; WUU_AudioManager finds them by name only.
        audio.clips = new[] { new AudioClip { name = "game_music" }, new AudioClip { name = "button_click" }, new AudioClip { name = "downtime_1" } };
        RCG_TaskController controller = Add<RCG_TaskController>("Target");
        // The target is the controller's own transform, so placing the target moves the object
        // that receives OnTriggerEnter.
        controller.target = controller.transform;
        // Each car carries a Collider for Arrive to pass on; the array index is the task's car
        // number.
        controller.cars = new[] { Add<Collider>("Car0").gameObject, Add<Collider>("Car1").gameObject };
        // The canvas's panels are hidden, as the saved scene has them.
        RCG_UICanvas ui = Add<RCG_UICanvas>("Canvas");
        foreach (FieldInfo f in typeof(RCG_UICanvas).GetFields(fields)) {
            // Each GameObject field gets a new hidden object named after the field; any other type
            // (Text, Image, Toggle) is made with its parameterless constructor.
            object value = f.FieldType == typeof(GameObject) ? new GameObject(f.Name) : Activator.CreateInstance(f.FieldType);
            (value as GameObject)?.SetActive(false);
            f.SetValue(ui, value);
        }
        Add<DiffuseManager>("DiffuseManager");
        Add<LocalizationManager>("LocalizationManager");
    }

    static T Add<T>(string name) where T : Component, new() {
        return new GameObject(name).AddComponent<T>();
    }

    public static void Play(float seconds) {
        // Rounds to whole 0.1 s frames: Play(1.1f) runs 11, Play(0.04f) none, and a negative time
        // none.
        for (int i = (int)Math.Round(seconds * 10); i > 0; i--)
            Player.Frame(0.1f);
    }

    // The shown car enters the target's trigger.
    public static void Arrive() {
        // Finds the first active car; with none active, car is null and GetComponent throws.
        GameObject car = Array.Find(RCG_TaskController.controller.cars, c => c.activeSelf);
        // Player.Call reaches OnTriggerEnter even though it is private.
        Player.Call(RCG_TaskController.controller, "OnTriggerEnter", car.GetComponent<Collider>());
    }

    public static string Screen() {
        string screen = "";
        foreach (FieldInfo f in typeof(RCG_UICanvas).GetFields(fields)) {
            object value = f.GetValue(RCG_UICanvas.ui);
            if (value is GameObject panel && panel.activeSelf)
                screen += f.Name + " ";
            // Texts never set are left out, so only labels the game has written appear.
            if (value is Text text && text.text != null)
                screen += f.Name + "=" + text.text + " ";
        }
        return screen + "fill=" + RCG_UICanvas.ui.useTimeImage.fillAmount.ToString("0.00") + " audio=" + (RCG_UICanvas.ui.audioToggle.isOn ? "on" : "off");
    }
}
