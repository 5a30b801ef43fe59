/*
 * Holds the shared run state as statics (counters, pause flags, sound settings), draws the fly
 * count and pause button, and handles pausing. Resuming is deferred to Update once justUnpaused is
 * set. On disable it saves the count and any new best.
 */
using UnityEngine;
 

public class reference : MonoBehaviour {
    public static string musicToggle;
    public static string effectsToggle;
    public GUISkin fontSkin;

    public static bool gamePaused;
    public static bool justUnpaused;
    public static int areStuck;
    public static int flyCount;
    public GameObject pausedScreenObj;

    private int highFly;


	// Use this for initialization
	void Start () {
        Chartboost.CBBinding.cacheInterstitial(null);
        // Reset time and counters, since statics keep their values across a scene reload.
        Time.timeScale = 1f;
        flyCount = 0;
        areStuck = 0;
        gamePaused = false;
        justUnpaused = false;
        musicToggle = PlayerPrefs.GetString("musicToggle");
        // Music plays only when saved as "on", and any other value becomes "off". Effects below
        // are on unless saved as "off".
        if (musicToggle == "on") {
            audio.PlayDelayed(0.5f);
        }
        else {
            musicToggle = "off";
        }
        effectsToggle = PlayerPrefs.GetString("effectsToggle");
        if (effectsToggle != "off") {
            effectsToggle = "on";
        }
	}

    void OnDisable() {
        PlayerPrefs.SetInt("Flies", flyCount);
        highFly = PlayerPrefs.GetInt("FlyHigh");
        if (flyCount > highFly) {
            PlayerPrefs.SetInt("FlyHigh", flyCount);
            Social.ReportScore (flyCount, "LEADERBOARD_ID_FLIES", (bool success) => {  });
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Escape, which is the Android back key, also pauses.
        if (Input.GetKeyDown(KeyCode.Escape) && !gamePaused)
            tappedPause();
        if (justUnpaused) {
            Time.timeScale = 1f;
            gamePaused = false;
            justUnpaused = false;
            if (musicToggle != "off")
                audio.Play();
        }
	}

    void OnGUI() {
        int width = Screen.width/3;
        // Sizes scale with Screen.width using integer division. At 1080 px the label is 360x135
        // with font size 77, and the button sits at x 918 and is 216 wide.
        int height = Screen.width/8;
        GUI.skin = fontSkin;
        GUI.skin.label.fontSize = Screen.width/14;
        GUI.Label (new Rect (0, 5, width, height), "Flies: " + flyCount);
        if (gamePaused == false) {
            if (GUI.Button (new Rect(Screen.width/20*17, 5, Screen.width/10*2, height), "I I")) {
                tappedPause();
            }
        }
    }

    void tappedPause() {
        Instantiate(pausedScreenObj, new Vector2(0f,-0.3f), Quaternion.identity);
        gamePaused = true;
        // A timeScale of 0 stops FixedUpdate, while Update and OnGUI keep running so the game can
        // resume.
        Time.timeScale = 0f;
        if (musicToggle != "off")
            audio.Pause();
    }
}
