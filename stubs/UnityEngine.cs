// A plain stand-in for the Unity engine: it draws, plays and simulates nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y) {
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
        t = Math.Clamp(t, 0f, 1f);
        return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public record struct Vector3(float x, float y, float z);

public struct Quaternion { public static Quaternion identity; }

public record struct Rect(float x, float y, float width, float height) {
    public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

public static class Random {
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

/// <summary>
/// Plain settable fields here; in Unity, deltaTime is read-only and set by the engine.
/// </summary>
public static class Time { public static float deltaTime, timeScale = 1f; }

public static class Screen { public const int width = 480, height = 800; }

public enum KeyCode { Escape }
public enum TouchPhase { Began, Stationary, Ended }

public record struct Touch(Vector2 position, TouchPhase phase);

public static class Input {
    public static Touch[] touches = { };
    public static readonly List<KeyCode> keysDown = new();
    public static Touch GetTouch(int index) => touches[index];
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

// Orthographic at the origin, showing y from -5 to 5: 80 pixels a unit.
public class Camera {
    public static Camera main = new();
    public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2) / 80f, (p.y - Screen.height / 2) / 80f, 0f);
}

public class Object {
    public string name;
    /// <summary>
    /// Only the name and position are copied, so the copy has no components and the default tag.
    /// Unity clones every component and appends "(Clone)" to the name.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var copy = new GameObject(original.name);
        copy.transform.position = position;
        return copy;
    }
    /// <summary>
    /// Removes a GameObject from the scene at once and ignores any other Object. Unity defers
    /// destruction to the end of the frame and can also destroy a single component.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
}

public class Transform { public Vector3 position; }

public class GameObject : Object {
    public static readonly List<GameObject> scene = new();
    readonly List<Component> components = new();
    public string tag = "Untagged";
    public Transform transform = new();
    public GameObject(string name) { this.name = name; scene.Add(this); }
    public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// A method that no component defines is skipped silently here, whereas Unity by default logs
    /// an error.
    /// </summary>
    public void SendMessage(string methodName, params object[] args) {
        foreach (var component in components.ToArray())
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public AudioSource audio => GetComponent<AudioSource>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }
public class Collider2D : Component { }

public class Rigidbody2D : Component { public float gravityScale; }

public class Animator : Component {
    public readonly Dictionary<string, object> values = new();
    public void SetFloat(string name, float value) => values[name] = value;
    public void SetBool(string name, bool value) => values[name] = value;
}

public class AudioClip : Object { }

public class AudioSource : Component {
    public AudioClip clip;
    public void Play() => Console.WriteLine("play " + clip?.name);
    public void PlayDelayed(float delay) => Console.WriteLine($"play {clip?.name} after {delay}s");
    public void Pause() => Console.WriteLine("pause " + clip?.name);
}

public class ParticleSystem : Component { public void Play() => Console.WriteLine("particles play"); }

public class GUIStyle { public int fontSize; }

public class GUISkin { public GUIStyle label = new(); }

public static class GUIUtility { public static int hotControl; }

// Draws nothing; keeps the texts drawn.
public static class GUI {
    public static GUISkin skin;
    public static readonly List<string> drawn = new();
    public static void Label(Rect position, string text) => drawn.Add(text);
    // Held while touched; pressed when the touch ends on it.
    public static bool Button(Rect position, string text) {
        drawn.Add(text);
        var on = Input.touches.Where(touch => position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)));
        GUIUtility.hotControl = on.Any(touch => touch.phase != TouchPhase.Ended) ? 1 : 0;
        return on.Any(touch => touch.phase == TouchPhase.Ended);
    }
}

// Keeps key=value lines in PlayerPrefs.txt in the working folder.
public static class PlayerPrefs {
    const string file = "PlayerPrefs.txt";
    static string[] Lines() => File.Exists(file) ? File.ReadAllLines(file) : new string[0];
    public static string GetString(string key) => Lines().LastOrDefault(line => line.StartsWith(key + "="))?[(key.Length + 1)..] ?? "";
    public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
    public static void SetInt(string key, int value) => File.WriteAllLines(file, Lines().Where(line => !line.StartsWith(key + "=")).Append($"{key}={value}"));
}

// The game services: no player is signed in, so reports fail.
public static class Social {
    static void Report(string report, Action<bool> callback) {
        Console.WriteLine(report);
        callback(false);
    }
    public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Report($"achievement {achievementID} {progress}", callback);
    public static void ReportScore(long score, string board, Action<bool> callback) => Report($"score {score} {board}", callback);
}
