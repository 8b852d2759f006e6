/*
 * Numbers entries by position from NONE = 0 upward; blank lines don't count, so BOSS is 1,
 * SHOOTING 2 and ITEM_BOMB 3.
 */
namespace Raldevex
{
    public enum E_TUTORIAL : int
    {
        NONE = 0,

        BOSS,

        SHOOTING,

        ITEM_BOMB,
        ITEM_GUIDE,
        ITEM_RAINBOW,
        ITEM_SHIELD,
        ITEM_TELESCOPE,
        /// <summary>
        /// Values follow position, not the name's digits: ITEM_006 is 8.
        /// </summary>
        ITEM_006,
        ITEM_007,
        ITEM_008,

        SKILL_FOG,
        SKILL_002,
        SKILL_003,
        SKILL_004,

        ANIMAL,
        ARROW,
        COIN,
        EMPTY,
        FIRE,
        ICE,
        INK,
        JAM,
        LIGHTNING,
        PLUS,
        MINUS,
        SKULL,
        STAR,
        STONE,
        STEEL,
        THORN,
        WOOD1,
        WOOD2
    }
}
