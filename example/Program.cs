// Does the engine's part, driven by commands typed one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    /// <summary>
    /// The stub AudioSource prints the clip's name when it plays, so these names are what the
    /// output shows, as in "play crunch".
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Send(string message) {
        // Iterates over a snapshot, so handlers may add or remove scene objects during the
        // broadcast; objects added then get a message only from the next Send.
        foreach (var gameObject in GameObject.scene.ToArray()) gameObject.SendMessage(message);
    }

    public static void Main() {
        var enemy = new GameObject("enemy");
        var pausedScreen = new GameObject("pausedScreen");
        // The enemy and paused-screen objects are kept as templates outside the scene. Clearing
        // also drops objects left in the static scene by an earlier run in the same process.
        GameObject.scene.Clear();
        var willie = new GameObject("Willie");
        var body = willie.AddComponent<Rigidbody2D>();
        var anim = willie.AddComponent<Animator>();
        willie.AddComponent<AudioSource>();
        willie.AddComponent<ParticleSystem>();
        var player = willie.AddComponent<playerControl>();
        player.crunch = Clip("crunch");
        player.dying = Clip("dying");
        player.enemyObject = enemy;
        var game = new GameObject("game");
        game.AddComponent<AudioSource>().clip = Clip("music");
        var gameReference = game.AddComponent<reference>();
        gameReference.fontSkin = new GUISkin();
        gameReference.pausedScreenObj = pausedScreen;
        // Start reaches only the objects created so far; a fly made later is sent its own Start
        // below.
        Send("Start");

        string line;
        while ((line = Console.ReadLine()) != null && line != "quit") {
            string[] words = line.Split(' ');
            // Each command advances one frame. "frames n" advances n frames, and "frames 0" only
            // prints the status.
            int frames = 1;
            switch (words[0]) {
                case "touch":
                    var at = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    // Coordinates are screen pixels, and a new touch replaces all current ones. It
                    // stays held, as Stationary, until "release".
                    Input.touches = new[] { new Touch(at, TouchPhase.Began) };
                    break;
                case "release": Input.touches = Input.touches.Select(t => t with { phase = TouchPhase.Ended }).ToArray(); break;
                case "frames": frames = int.Parse(words[1]); break;
                case "escape": Input.keysDown.Add(KeyCode.Escape); break;
                case "fly":
                    var fly = new GameObject("fly") { tag = "Respawn" };
                    fly.AddComponent<AudioSource>();
                    var buzz = fly.AddComponent<stuckFly>();
                    buzz.fly1 = Clip("buzz1"); buzz.fly2 = Clip("buzz2"); buzz.fly3 = Clip("buzz3"); buzz.fly4 = Clip("buzz4");
                    fly.SendMessage("Start");
                    // The collider belongs to the fly itself, so the receiver sees the fly's tag
                    // "Respawn" through it.
                    willie.SendMessage("OnTriggerEnter2D", fly.AddComponent<Collider2D>());
                    break;
                case "enemy": willie.SendMessage("OnTriggerEnter2D", new GameObject("enemy").AddComponent<Collider2D>()); break;
                case "resume":
                    reference.justUnpaused = true;
                    GameObject.scene.RemoveAll(o => o.name == "pausedScreen");
                    break;
                case "burp": playerControl.willieBurping = true; break;
            }
            for (int i = 0; i < frames; i++) {
                Time.deltaTime = 0.02f;
                if (Time.timeScale > 0) Send("FixedUpdate");
                // FixedUpdate always sees 0.02 s and is skipped while timeScale is 0. Update then
                // sees 0.02 × timeScale, which is 0 while paused.
                Time.deltaTime *= Time.timeScale;
                Send("Update");
                // Cleared first so the status's HUD lists only this frame's labels and buttons.
                GUI.drawn.Clear();
                Send("OnGUI");
                Input.keysDown.Clear();
                // A press lasts one frame: keys are dropped, ended touches are removed and the
                // rest turn Stationary, so Began is seen once.
                Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => t with { phase = TouchPhase.Stationary }).ToArray();
            }
            Vector3 p = willie.transform.position;
            string dead = player.death ? $" dead {anim.values["willieDead"]} gravity {body.gravityScale}" : "";
            Console.WriteLine($"Willie ({p.x:0.###}, {p.y:0.###}) walking {anim.values["willieWalking"]:0.###}{dead}"
                + $" | HUD {string.Join(", ", GUI.drawn)} | paused {reference.gamePaused} timeScale {Time.timeScale}"
                + $" | scene {string.Join(" ", GameObject.scene.Select(o => o.name))}");
        }
        // Reached on "quit" and on end of input alike.
        Send("OnDisable");
    }
}
