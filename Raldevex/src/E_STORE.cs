/*
 * Numbers five constants 0 to 4 by position, so COIN_005000 equals 1.
 */
namespace Raldevex
{
    public enum E_STORE : int
    {
        COIN_001000 = 0,
        COIN_005000,
        COIN_010000,
        COIN_020000,
        COIN_050000
    }
}
