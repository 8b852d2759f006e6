/*
 * Lists five message kinds: fire, jam, next bee, bee explosion and ending check.
 */
using Raldevex;

public enum MSG {
    GENERATE_FIRE,
    GENERATE_JAM,
    BEE_NEXT,
    BEE_EXPLODE,
    CHECK_ENDING,
}
