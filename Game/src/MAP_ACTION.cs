/*
 * Lists map actions: none, show UI, next episode, next stage or weekly event.
 */
using UnityEngine;

public enum MAP_ACTION {
	NONE,
	SHOW_UI,
	NEXT_EPISODE,
	NEXT_STAGE,
    WEEK_EVENT,
}
