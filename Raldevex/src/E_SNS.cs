/*
 * Names three int values explicitly: KAKAO 0, FACEBOOK 1, GUEST 2.
 */
namespace Raldevex
{
    public enum E_SNS : int
    {
        KAKAO = 0,
        FACEBOOK = 1,
        GUEST = 2,
    }
}
