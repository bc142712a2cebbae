/*
 * Names the kinds of screen fade, including combined in-then-out and out-then-in fades; the
 * game's scenes are named in SceneController.cs.
 */
using UnityEngine;

public enum FadeType
{
    In,
    Out,
    InOut,
    OutIn
};
