/*
 * Names the game's scenes and the kinds of screen fade, including combined in-then-out and
 * out-then-in fades.
 */
using UnityEngine;

public enum SCENES
{
    Splash,
    Password,
    Tutorial,
    StartMenu,
    MenuSection,
    Identification,
    HandWashing,
    Medication,
    End
};

public enum FadeType
{
    In,
    Out,
    InOut,
    OutIn
};
