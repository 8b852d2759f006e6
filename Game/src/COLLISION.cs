/*
 * Lists collision outcomes: none, attach, hang or explode.
 */
using UnityEngine;

public enum COLLISION {
	NONE,
	ATTACH,
	HANG,
	EXPLODE,
}
