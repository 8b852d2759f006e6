/*
 * Lists GUI visibility states, including show and hide variants for each screen edge.
 */
using UnityEngine;
using AnimationOrTween;

public enum GUI_STATE {
    INIT,
    HIDE,
    HIDING,
    SHOW,
    SHOWING,

    SHOW_FROM_LEFT,
    SHOW_FROM_RIGHT,
    SHOW_FROM_TOP,
    SHOW_FROM_BOTTOM,

    HIDE_LEFT,
    HIDE_RIGHT,
    HIDE_TOP,
    HIDE_BOTTOM,
}
