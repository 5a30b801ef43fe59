// Does the engine's part: loads the scene, feeds the typed input, runs the frames and calls the scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Send(string message) {
        foreach (var gameObject in GameObject.scene.ToArray()) gameObject.SendMessage(message);
    }

    static void Frame() {
        if (Time.timeScale > 0) {
            Time.deltaTime = 0.02f;
            Send("FixedUpdate");
        }
        Time.deltaTime = 0.02f * Time.timeScale;
        Send("Update");
        GUI.drawn.Clear();
        Send("OnGUI");
        Input.keysDown.Clear();
        Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => t with { phase = TouchPhase.Stationary }).ToArray();
    }

    public static void Main() {
        var enemyPrefab = new GameObject("enemy");
        var pausedScreenPrefab = new GameObject("pausedScreen");
        GameObject.scene.Clear();
        var willie = new GameObject("Willie");
        var body = willie.AddComponent<Rigidbody2D>();
        var anim = willie.AddComponent<Animator>();
        willie.AddComponent<AudioSource>();
        willie.AddComponent<ParticleSystem>();
        var player = willie.AddComponent<playerControl>();
        player.crunch = Clip("crunch");
        player.dying = Clip("dying");
        player.enemyObject = enemyPrefab;
        var game = new GameObject("game");
        game.AddComponent<AudioSource>().clip = Clip("music");
        var gameReference = game.AddComponent<reference>();
        gameReference.fontSkin = new GUISkin();
        gameReference.pausedScreenObj = pausedScreenPrefab;
        Send("Start");

        string line;
        while ((line = Console.ReadLine()) != null && line != "quit") {
            string[] words = line.Split(' ');
            int frames = 1;
            switch (words[0]) {
                case "touch":
                    var position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    Input.touches = new[] { new Touch(position, Input.touches.Length == 0 ? TouchPhase.Began : TouchPhase.Moved) };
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
                    willie.SendMessage("OnTriggerEnter2D", fly.AddComponent<Collider2D>());
                    break;
                case "enemy": willie.SendMessage("OnTriggerEnter2D", new GameObject("enemy").AddComponent<Collider2D>()); break;
                case "resume":
                    reference.justUnpaused = true;
                    GameObject.Destroy(GameObject.scene.Find(o => o.name == "pausedScreen"));
                    break;
                case "burp": playerControl.willieBurping = true; break;
            }
            for (int i = 0; i < frames; i++) Frame();
            Vector3 at = willie.transform.position;
            string dead = player.death ? $" dead {anim.values["willieDead"]} gravity {body.gravityScale}" : "";
            Console.WriteLine($"Willie ({at.x:0.###}, {at.y:0.###}) walking {anim.values.GetValueOrDefault("willieWalking", 0f):0.###}{dead}"
                + $" | HUD {string.Join(", ", GUI.drawn)} | paused {reference.gamePaused} timeScale {Time.timeScale}"
                + $" | scene {string.Join(" ", GameObject.scene.Select(o => o.name))}");
        }
        Send("OnDisable");
    }
}
