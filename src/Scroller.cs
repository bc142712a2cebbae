/*
 * Scrolls a three-child background strip to the right by a fixed amount each unpaused frame. Each
 * time it passes x 10, it snaps back and rotates sprites among the children, making the background
 * look continuous. After maxCicles wraps, it eases to the origin, sets both characters' "parada"
 * trigger and restores the volume that Start lowered to 0.1 for the bird sound.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

    public Sprite endSprite;

    public Animator luciaAnim, mateoAnim;

    public AudioClip birds;

    public float speed = 1.0f;

    public int maxCicles = 3;

    GameObject rightBg, leftBg, auxBg;

    Sprite auxSprite;

    float time;

    int cicles = 0;

    void Start () {

        SoundController.Instance.PlaySound(birds);
        SoundController.Instance.soundAudioSource.volume = 0.1f;

        rightBg = transform.GetChild(0).gameObject;
        leftBg = transform.GetChild(1).gameObject;
        // Children are taken by index, so hierarchy order matters: 0 right, 1 left, 2 auxiliary.
        auxBg = transform.GetChild(2).gameObject;

    }

    void Update() {

        if (!SceneController.PausedGame) {

            if (cicles >= maxCicles) {

                // Runs every unpaused frame once stopped, moving a 5 * deltaTime fraction toward
                // the origin and reapplying the triggers and volume each time.
                transform.position = Vector3.Lerp(transform.position, new Vector3(0f, 0f, 0f), 5 * Time.deltaTime);
                luciaAnim.SetTrigger("parada");
                mateoAnim.SetTrigger("parada");
                SoundController.Instance.soundAudioSource.volume = 1f;
            }
            else {

                time += Time.deltaTime;

                // Moves speed * 0.01 units per frame, e.g. 0.01 at speed 1, without scaling by
                // deltaTime.
                transform.Translate(speed * 0.01f, 0, 0);

                if (transform.position.x >= 10) {

                    ++cicles;

                    transform.position = new Vector3(-0.25f, 0f, 0f);

                    auxSprite = auxBg.GetComponent<SpriteRenderer>().sprite;

                    // The sprite put in aux becomes the left sprite on the next wrap: with
                    // maxCicles 3, wrap 2 loads endSprite into aux and wrap 3 moves it to the left
                    // child just as scrolling stops.
                    if (cicles == maxCicles - 1) {

                        auxBg.GetComponent<SpriteRenderer>().sprite = endSprite;
                    }
                    else {
                        auxBg.GetComponent<SpriteRenderer>().sprite = leftBg.GetComponent<SpriteRenderer>().sprite;
                    }

                    rightBg.GetComponent<SpriteRenderer>().sprite = leftBg.GetComponent<SpriteRenderer>().sprite;
                    leftBg.GetComponent<SpriteRenderer>().sprite = auxSprite;
                }
            }
        }
    }
}
