/*
 * Times two slides with coroutines that set flags read by Update. If both character animators are
 * set, the characters walk left from the start until 6 s and then get "Stop". The static scene
 * slides right from timeStart to timeStop. Update moves each flagged object by speed * 0.01 per
 * unpaused frame. When neither animator is set, StopScene adds a camera zoom after a 1.5 s pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollerKitchen : MonoBehaviour {

    [Header("Static Scene")]
    public GameObject staticScene;

    [Header("Children")]
    public Animator luciaAnim;
    public Animator mateoAnim;

    [Header("Setup")]
    public float speed = 1.0f;

    [Header("TimeScene")]
    public float timeStart = 4.0f;
    public float timeStop = 11.0f;
     
    private bool moveChildren;
    private bool moveScene;

    float time;

    private Camera cam;

    void Start()
    {
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

        // An Animator converts to true only when assigned and not destroyed, so the walk runs only
        // if both are present.
        if (luciaAnim && mateoAnim)
        {
            StartCoroutine(MoveChildren(0f));
            StartCoroutine(StopChildren(6f));
        }

        StartCoroutine(MoveScene(timeStart));
        StartCoroutine(StopScene(timeStop));
    }

    void Update()
    {
        if (!SceneController.PausedGame)
        {
            time += Time.deltaTime;

            if (moveChildren)
            {
                luciaAnim.gameObject.transform.Translate(-speed * 0.01f, 0, 0);
                mateoAnim.gameObject.transform.Translate(-speed * 0.01f, 0, 0);
            }

            if (moveScene)
            {
                staticScene.transform.Translate(speed * 0.01f, 0, 0);
            }
        }
    }

    IEnumerator MoveChildren(float time)
    {
        yield return new WaitForSeconds(time);
        moveChildren = true;
    }

    IEnumerator StopChildren(float time)
    {
        yield return new WaitForSeconds(time);
        moveChildren = false;
        luciaAnim.SetTrigger("Stop");
        mateoAnim.SetTrigger("Stop");
    }

    IEnumerator MoveScene(float time)
    {
        yield return new WaitForSeconds(time);
        moveScene = true;
    }

    IEnumerator StopScene(float time)
    {
        yield return new WaitForSeconds(time);
        moveScene = false;
        float timeZoom = 0.0f;

        yield return new WaitForSeconds(1.5f);

        // The zoom runs only when both animators are missing.
        if (!luciaAnim && !mateoAnim)
        {
            // Each running frame moves the camera and shrinks orthographicSize by 0.01, e.g. about
            // 300 frames at 60 fps lowers it by about 3.
            while (timeZoom < 5.0f)
            {
                timeZoom += Time.deltaTime;
                // With timeScale 0, deltaTime is 0, so timeZoom also stops counting and the zoom
                // resumes when time runs again.
                if (Time.timeScale > 0)
                {
                    cam.transform.Translate(new Vector3(-0.005f, -0.01f, 0));
                    cam.orthographicSize -= 0.01f;
                }
                yield return null;
            }
        }
    }
}
