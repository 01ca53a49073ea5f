/*
 * Declares shared enums for game states and easing curve choices.
 */
using UnityEngine;

public enum GameStateWLT
{
    NONE,
    MENU,
    EXIT,
    PAUSE,
    GAMEPLAY,
    GAMEOVER
}

public enum EasingOption
{
    Linear,
    OutCubic,
    Bounce,
    Elastic,
    OutBackCubic
}
