/*
 * Fades out a tap's water together with its two background sprites, then hides the water and stops
 * the effect sound; RestoreWater sets everything back to full white. It finds its objects by their
 * order under its parent, so the parent's first three children must be the left background, the
 * right background and the water, and the water's first child must hold the water sprite.
 */
using System.Collections;
using UnityEngine;

public class WaterScript : MonoBehaviour
{
    public Sprite fondoSeco;

    #region Controller
    private static WaterScript instance = null;
    public static WaterScript Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    private void Awake()
    {
        instance = this;
    }
    #endregion

    private Transform thisParent;
    private GameObject fondoIzq;
    private GameObject fondoDer;
    private GameObject water;

    private SpriteRenderer waterRenderer;

    void Start()
    {
        thisParent = transform.parent;

        fondoIzq = thisParent.GetChild(0).gameObject;
        fondoDer = thisParent.GetChild(1).gameObject;
        water    = thisParent.GetChild(2).gameObject;

        waterRenderer = water.transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    public void CerrarGrifo()
    {
        StartCoroutine(CerrarGrifoCR());
    }
    IEnumerator CerrarGrifoCR()
    {
        // The fade starts from the left background's colour with alpha forced to 1, and the same
        // colour is written to all three sprites, so the right background and the water take on
        // the left one's tint.
        Color fadeColor = fondoIzq.GetComponent<SpriteRenderer>().color;
        fadeColor.a = 1f;

        while (fondoIzq.GetComponent<SpriteRenderer>().color.a > 0.0f)
        {
            // Alpha drops by deltaTime each frame, so the fade takes about one second at normal
            // time scale, and the loop stops once alpha reaches 0 or below.
            fadeColor.a -= Time.deltaTime;
            fondoIzq.GetComponent<SpriteRenderer>().color = fadeColor;
            fondoDer.GetComponent<SpriteRenderer>().color = fadeColor;
            waterRenderer.color = fadeColor;
            yield return null;
        }

        water.SetActive(false);

        SoundController.Instance.StopSound();
        SoundController.Instance.RestoreSoundSetup();
    }

    public void RestoreWater()
    {
        fondoIzq.GetComponent<SpriteRenderer>().color = Color.white;
        fondoDer.GetComponent<SpriteRenderer>().color = Color.white;
        waterRenderer.color = Color.white;
        water.SetActive(true);
    }
}
