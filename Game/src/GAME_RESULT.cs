/*
 * Lists game outcomes: none, success, or one of four failure kinds.
 */
using UnityEngine;

using Raldevex;

public enum GAME_RESULT {
    NONE,
    SUCCESS,
    FAIL_BUBBLE,
    FAIL_TRAP_BEE,
    FAIL_TRAP_SKULL,
    FAIL_MISSION,
}
