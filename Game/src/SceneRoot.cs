/*
 * Declares shared enums: root scene states in load and play pairs, load progress, SNS types, sound
 * channels and close actions.
 */
using UnityEngine;

public enum ROOT_STATE {
	INIT,

	SPLASH_LOAD,
	SPLASH_PLAY,

	CINEMA_LOAD,
	CINEMA_PLAY,

	INTRO_LOAD,
	INTRO_PLAY,

	MAP_LOAD,
	MAP_PLAY,

	GAME_LOAD,
    GAME_PLAY,
	GAME_CLEAR,
}

public enum ROOT_LOAD_STATE {
	INIT,
	LOADING,
	DONE,
}

public enum SNS_TYPE {
	FACEBOOK,
	KAKAO,
}

public enum SOUND {
	BGM,
	BGS_1,
	BGS_2,
	BGS_3,
	BGS_ADJANCY,
	BGS_ANIMAL,
	BGS_BOUNCE,
	BGS_BULLET,
	BGS_COIN,
	BGS_ITEM,
	BGS_PC,
	BGS_NPC,
	UI,
	/// <summary>
	/// MAX_COUNT equals 13, the number of channels listed before it.
	/// </summary>
	MAX_COUNT,
}

public enum CLOSE_ACTION {
    NONE,
	OPEN_PURCHASE,
    OPEN_MORE_TURN,
}
