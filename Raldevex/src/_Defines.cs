/*
 * Declares the enums and callback delegate types used across the namespace. Most enums start at
 * NONE=0, but E_GROUP starts directly at ALL_CLEAR=0.
 */
namespace Raldevex
{	

public enum E_BOSS_SKILL {NONE=0,BUBBLE,FIRE,FOG,ICE,JAM,SKULL,STONE,THORN,WOOD1,WOOD2,}
/// <summary>
/// After DELETED and EMPTY come seven colours with seven kinds each, so INK_PINK is 50, RAINBOW is
/// 51 and MAX_COUNT is 75, one past WOOD_2.
/// </summary>
public enum E_CELL {DELETED = 0, EMPTY, RED_ANIMAL, RED_BEE, RED_COIN, RED_EMPTY, RED_MINUS, RED_PLUS, INK_RED, YELLOW_ANIMAL, YELLOW_BEE, YELLOW_COIN, YELLOW_EMPTY, YELLOW_MINUS, YELLOW_PLUS, INK_YELLOW, BLUE_ANIMAL, BLUE_BEE, BLUE_COIN, BLUE_EMPTY, BLUE_MINUS, BLUE_PLUS, INK_BLUE, BROWN_ANIMAL, BROWN_BEE, BROWN_COIN, BROWN_EMPTY, BROWN_MINUS, BROWN_PLUS, INK_BROWN, GREEN_ANIMAL, GREEN_BEE, GREEN_COIN, GREEN_EMPTY, GREEN_MINUS, GREEN_PLUS, INK_GREEN, PURPLE_ANIMAL, PURPLE_BEE, PURPLE_COIN, PURPLE_EMPTY, PURPLE_MINUS, PURPLE_PLUS, INK_PURPLE, PINK_ANIMAL, PINK_BEE, PINK_COIN, PINK_EMPTY, PINK_MINUS, PINK_PLUS, INK_PINK, RAINBOW, ARROW_DOWN, ARROW_LEFT, ARROW_LEFT_DOWN, ARROW_LEFT_UP, ARROW_RIGHT, ARROW_RIGHT_DOWN, ARROW_RIGHT_UP, BOMB, BURN, COIN, FIRE, FOG, ICE_1, JAM, LIGHTNING, SKELETON, STAR, STEEL, STONE, STONE_2, THORN, WOOD, WOOD_2, MAX_COUNT}
public enum E_EVENT {NONE=0,EPISODE,INVITE,LOGIN,REVIEW,FIRST_PURCHASE,COUPON_JCG,COUPON_YTOP10,COUPON_HUNGRY,LINK_YTOP10,FACEBOOK_LIKE,FACEBOOK_SCRAP,ONE_PLUS_ONE,WEEKLY,WELCOME,APPLE_REVIEW,}
public enum E_GROUP {ALL_CLEAR,COLLECT,DROP,RESCUE,SCORE,}
public enum E_ITEM {NONE=0,BANANA,COIN,BOMB,SHIELD,GUIDE,RAINBOW,TELESCOPE,MORE_TURN,}

//---Delegates---
	public delegate bool CallbackBinReader (System.Type type, Raldevex.BinTable tb);
	/// <summary>
	/// Takes the same type-and-table pair as the reader callback above and returns a bool.
	/// </summary>
	public delegate bool CallbackBinWriter (System.Type type, Raldevex.BinTable tb);
	/// <summary>
	/// Takes one bundle data record, whereas CallbackInfo below takes one bundle info record.
	/// </summary>
	public delegate void CallbackCell (Raldevex.DocBundleData _bundle_data);
	public delegate void CallbackInfo (Raldevex.DocBundleInfo _info);
	/// <summary>
	/// Takes no arguments and returns nothing.
	/// </summary>
	public delegate void CallbackLoaded ();
}
