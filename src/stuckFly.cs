/*
 * When spawned, plays one of four fly sounds at random unless effects are off.
 */
using UnityEngine;

public class stuckFly : MonoBehaviour {
    private string effects;
    public AudioClip fly1;
    public AudioClip fly2;
    public AudioClip fly3;
    public AudioClip fly4;
    public int rnd;

	void Start () {
        effects = reference.effectsToggle;
        if (effects != "off") {
            // The integer Range excludes its max, so rnd is 1 to 4.
            rnd = Random.Range(1,5);
            if (rnd == 1) {audio.clip = fly1;}
            if (rnd == 2) {audio.clip = fly2;}
            if (rnd == 3) {audio.clip = fly3;}
            if (rnd == 4) {audio.clip = fly4;}
            audio.Play ();
        }
	}
}
