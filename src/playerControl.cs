/*
 * Moves the player toward the last touch, eats objects tagged "Respawn" and dies on any other
 * trigger contact. Update turns the first touch into a clamped target, and FixedUpdate eases the
 * transform toward it while it drives the walk animation. Each meal updates the shared counters on
 * reference, reports achievements and spawns enemies at milestones.
 */
using UnityEngine;

public class playerControl : MonoBehaviour {
    private Vector2 clickPos = new Vector2 (0f, 0f);
    private Vector2 newPos;
    private Vector2 myPos;

    private float speedx;
    private float speedy;
    public bool paused;
    public bool death;

    private Rigidbody2D Willie;

    public AudioClip crunch;
    public AudioClip dying;
    public GameObject enemyObject;
    /// <summary>
    /// The next flyCount that spawns an enemy. It steps by 25 from 10, so spawns happen at 10, 35,
    /// 60, 85, 110 and 135. After that it becomes 0, a value the rising count never matches again.
    /// </summary>
    private int targetCount;

    /// <summary>
    /// Static so other code can request the burp effect; Update plays it once and then clears the
    /// flag.
    /// </summary>
    public static bool willieBurping;
    private Animator anim;

    void Start() {
        anim = GetComponent<Animator>();
        Willie = GetComponent<Rigidbody2D>();
        targetCount = 10;
        willieBurping = false;
    }
 
    void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Respawn" && death == false) {
            // Each eaten fly lowers the shared areStuck counter.
            reference.areStuck--;
            if (reference.effectsToggle != "off") {
                audio.clip = crunch;
                audio.Play();
            }
            Destroy (other.gameObject);
            reference.flyCount++;
            if (reference.flyCount == 50) {
                Social.ReportProgress ("ACHIEVEMENT_ID_FLIES_50", 100.0, (bool success) => {  });
            }
            if (reference.flyCount == 100) {
                Social.ReportProgress ("ACHIEVEMENT_ID_FLIES_100", 100.0, (bool success) => {  });
            }
            if (reference.flyCount == 150) {
                Social.ReportProgress ("ACHIEVEMENT_ID_FLIES_150", 100.0, (bool success) => {  });
            }

            if (reference.flyCount == targetCount) {
                targetCount += 25;
                if (targetCount > 150) {
                    targetCount = 0;
                }
                Instantiate (enemyObject, new Vector2 (0f, 9f), Quaternion.identity);
                // These enemy achievements fire on the same counts as the 2nd, 4th and 6th spawns.
                if (reference.flyCount == 35) {
                    Social.ReportProgress ("ACHIEVEMENT_ID_ENEMY_35", 100.0, (bool success) => {  });
                }
                if (reference.flyCount == 85) {
                    Social.ReportProgress ("ACHIEVEMENT_ID_ENEMY_85", 100.0, (bool success) => {  });
                }
                if (reference.flyCount == 135) {
                    Social.ReportProgress ("ACHIEVEMENT_ID_ENEMY_135", 100.0, (bool success) => {  });
                }
            }
        }
        else {
            // Any other trigger kills only once. Death stops touch input and easing, and gravity
            // then pulls the body down.
            if (death == false) {
                if (reference.effectsToggle != "off") {
                    audio.clip = dying;
                    audio.Play();
                }
                anim.SetFloat("willieWalking", 0.0f);
                anim.SetBool("willieDead", true);
                death = true;
                Willie.gravityScale = 1f;
            }
        }
    }

    void Update () {
        if (Input.touches.Length > 0) {
            // hotControl is 0 only when no GUI control is held, so tapping the pause button does
            // not also move the player.
            if (death == false && GUIUtility.hotControl == 0) {
                if (Input.GetTouch(0).phase != TouchPhase.Ended && !reference.gamePaused) {
                    Touch touch = Input.GetTouch(0);
                    Vector3 screenPos = Camera.main.ScreenToWorldPoint(touch.position);
                    // Clamp the target to the play area: x from -3 to 3 and y from -4.7 to 4.7
                    // world units.
                    if (screenPos.x < -3f) screenPos.x = -3f;
                    if (screenPos.x > 3f) screenPos.x = 3f;
                    clickPos.x = screenPos.x;
                    if (screenPos.y < -4.7f) screenPos.y = -4.7f;
                    if (screenPos.y > 4.7f) screenPos.y = 4.7f;
                    clickPos.y = screenPos.y;
                }
            }
        }
        if (willieBurping == true) {
            gameObject.particleSystem.Play();
            willieBurping = false;
        }
    }
 
    void FixedUpdate() {
        myPos = transform.position;
        if (death == false) {
            newPos = new Vector2 (clickPos.x, clickPos.y);
            if (myPos.x < newPos.x) speedx = newPos.x - myPos.x;
            else speedx = myPos.x - newPos.x;
            if (myPos.y < newPos.y) speedy = newPos.y - myPos.y;
            else speedy = myPos.y - newPos.y;
            // The sum of the per-axis distances drives the walk animation; it is never negative.
            float newSpeed = speedx + speedy;
            anim.SetFloat("willieWalking", Mathf.Abs(newSpeed));
            // Each step covers 3*deltaTime of the remaining gap. With a 0.02 s step that is 6%, so
            // a 2-unit gap closes by 0.12 and movement slows near the target.
            myPos = Vector2.Lerp(myPos,newPos,3f * Time.deltaTime);
        }
        transform.position = myPos;
    }
}
