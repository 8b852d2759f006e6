/*
 * Gives each of 296 named entries an int, starting at SUCCESS = 0 and rising by one in declaration
 * order to ADDITIONAL_APP_TITLE = 295. Blank lines between the prefix groups (ERR_, MSG_, ITEM_,
 * UI_, TUTORIAL_, ADDITIONAL_) don't affect the numbering. Only SUCCESS has an explicit value, so
 * every other number depends on its entry's position. Inserting, removing or reordering an entry
 * renumbers everything after it, which matters wherever these values are stored or compared as
 * ints.
 */
namespace Raldevex
{
    public enum E_MESSAGE : int
    {
        /// <summary>
        /// This is the only explicit value, and each later entry is one more than the one before
        /// it, so APP_TITLE is 1 and EPISODE_N is 2.
        /// </summary>
        SUCCESS = 0,
        APP_TITLE,

        EPISODE_N,

        /// <summary>
        /// The ERR_ entries form an unbroken run from ERR_CONNECTION = 3 to
        /// ERR_SERVER_RECORDS_STAGE = 23, so a test for values 3 to 23 picks out exactly this group
        /// as long as nothing is inserted before or inside it.
        /// </summary>
        ERR_CONNECTION,
        ERR_COUPON,
        ERR_EVENT_LIST,
        ERR_MEM_HACK,
        ERR_PROTOCOL,
        ERR_VERSION_INSTALL,
        ERR_VERSION_DATA,
        ERR_UNKNOWN,
        ERR_UNKNOWN_N,
        ERR_FACEBOOK_LOGIN,
        ERR_FACEBOOK_USER_INFO,
        ERR_KAKAO_LOGIN,
        ERR_KAKAO_LOGOUT,
        ERR_KAKAO_USER_INFO,
        ERR_KAKAO_FRIENDS,
        ERR_PURCHASE_RETRY,
        ERR_SERVER_LOGIN,
        ERR_SERVER_BANANA,
        ERR_SERVER_MANAGEMENT,
        ERR_SERVER_RECORDS_MINE,
        ERR_SERVER_RECORDS_STAGE,

        MSG_ALARM,
        MSG_KAKAO_PROFILE_IMAGE_N_N,
        MSG_KAKAO_LOGIN,
        MSG_SERVER_LOGIN,
        MSG_FACEBOOK_LOGIN,
        MSG_FACEBOOK_CLEAR_EPISODE_N_N,
        MSG_GUEST_LOGIN,
        MSG_DOWNLOAD_RES_N_N,
        MSG_REVIEW_COMPLETE,
        MSG_WAIT_NEXT_VERSION,

        /// <summary>
        /// ITEM_DESC_1 to ITEM_DESC_4 are 34 to 37, so a number k from 1 to 4 corresponds to 33 +
        /// k; ITEM_DESC_COMMON follows at 38.
        /// </summary>
        ITEM_DESC_1,
        ITEM_DESC_2,
        ITEM_DESC_3,
        ITEM_DESC_4,
        ITEM_DESC_COMMON,

        /// <summary>
        /// The UI_ entries fill one unbroken span, from UI_ASK_EXIT = 39 to UI_RANK_TITLE_REWARD =
        /// 215.
        /// </summary>
        UI_ASK_EXIT,

        UI_ATTEND_TITLE,

        UI_CINEMA_00,
        UI_CINEMA_01,
        UI_CINEMA_10,
        UI_CINEMA_11,
        UI_CINEMA_20,
        UI_CINEMA_21,

        UI_COMMON_BACK,
        UI_COMMON_CANCEL,
        UI_COMMON_CONFIRM,
        UI_COMMON_DELETE,
        UI_COMMON_LINK,
        UI_COMMON_OK,
        UI_COMMON_YES,
        UI_COMMON_NO,
        UI_COMMON_NEED_MORE_COIN,
        UI_COMMON_RETRY,
        UI_COMMON_UNKNOWN,

        UI_CONNECTION_FAIL_TITLE,
        UI_CONNECTION_FAIL_DESC,

        UI_CONFIG,
        UI_CONFIG_TITLE_BGM,
        UI_CONFIG_TITLE_BLIND,
        UI_CONFIG_TITLE_SOUND,
        UI_CONFIG_TITLE_KAKAO_ALARM,
        UI_CONFIG_TITLE_GAME_ALARM,
        UI_CONFIG_TITLE_LANGUAGE,
        UI_CONFIG_TITLE_PROFILE,
        UI_CONFIG_TITLE_TUTORIAL,
        UI_CONFIG_TEXT_GAME_VERSION_N_N_N_N,
        UI_CONFIG_TEXT_FACEBOOK_NUMBER_N,
        UI_CONFIG_TEXT_GUEST_NUMBER_N,
        UI_CONFIG_TEXT_KAKAO_NUMBER_N,
        UI_CONFIG_KAKAO_BLOCKED,

        UI_CONFIG_BUTTON_CREDIT,
        UI_CONFIG_BUTTON_SERVICE,
        UI_CONFIG_BUTTON_ON,
        UI_CONFIG_BUTTON_OFF,
        UI_CONFIG_BUTTON_PRIVATE,
        UI_CONFIG_BUTTON_PUBLIC,
        UI_CONFIG_BUTTON_LOGOUT,
        UI_CONFIG_BUTTON_UNREGISTER,
        /// <summary>
        /// KOR, ENG, CHN and JPN are 82 to 85 in that order, while ADDITIONAL_CONFIG_PORTUGAL and
        /// ADDITIONAL_CONFIG_SPAIN are 289 and 290, so the six are not one contiguous run.
        /// </summary>
        UI_CONFIG_BUTTON_KOR,
        UI_CONFIG_BUTTON_ENG,        
        UI_CONFIG_BUTTON_CHN,
        UI_CONFIG_BUTTON_JPN,

        UI_EVENT_DO_NOT_SHOW,
        UI_EVENT_GO_TO_LINK,
        UI_EVENT_INPUT_DESC,
        UI_EVENT_INPUT_HERE,
        UI_EVENT_RECEIVED,
        UI_EVENT_TITLE,

        UI_UNREGISTER_TITLE,
        UI_UNREGISTER_DESC,

        UI_GAME_CONTINUE,
        UI_GAME_QUIT,
        UI_GAME_RETRY,
        UI_GAME_NEXT,

        UI_INTRO_GUEST_LOGIN_DESC,
        UI_INTRO_GUEST_LOGIN_TEXT,
        UI_INTRO_NEED_AGREEMENT,
        UI_INTRO_AGREEMENT,
        UI_INTRO_GAME_START,
        UI_INTRO_RE_ENTERANCE_TITLE,
        UI_INTRO_RE_ENTERANCE_DESC,
        UI_INTRO_ASK_TERMS_SERVICE,
        UI_INTRO_ASK_USER_AGREEMENT,

        UI_INVITE_BUTTON,
        UI_INVITE_INVITATION,
        UI_INVITE_TITLE,
        UI_INVITE_FACEBOOK_MESSAGE_N,
        UI_INVITE_MESSAGE_BLOCKED,
        UI_INVITE_MESSAGE_NOT_SUPPORTED,
        UI_INVITE_MESSAGE_N,
        UI_INVITE_SEND_SUCCESS_N,
        UI_INVITE_SEND_SUCCESS_NOT_SUPPORTED_N,
        UI_INVITE_SEND_FAIL_ALREADY,
        UI_INVITE_SEND_FAIL_COMMON,
        UI_INVITE_SEND_FAIL_EXCEED_DAY,
        UI_INVITE_SEND_FAIL_EXCEED_MONTH,
        UI_INVITE_SEND_FAIL_KAKAO,
        UI_INVITE_SEND_FAIL_UNREGISTERED,

        UI_ITEM_INFO_TITLE,
        UI_ITEM_INFO_DESC_GUIDE,
        UI_ITEM_INFO_DESC_BOMB,
        UI_ITEM_INFO_DESC_RAINBOW,
        UI_ITEM_INFO_DESC_SHIELD,
        UI_ITEM_INFO_DESC_TELESCOPE,

        UI_FRIEND_GIFT,
        UI_FRIEND_INVITE,
        UI_FRIEND_TITLE,
        UI_FRIEND_GIFT_SEND_SUCCESS,
        UI_FRIEND_GIFT_SEND_FAIL,

        UI_GAME_CONFIG_TITLE,
        UI_GAME_RESULT_BEST_SCORE,
        UI_GAME_RESULT_REWARDS,
        UI_GAME_RESULT_SHARE_FACEBOOK_N,

        UI_MAIL_TITLE,
        UI_MAIL_DELETE_ASK,
        UI_MAIL_EMPTY,
        UI_MAIL_PRIZE_BANANA_FULL,
        UI_MAIL_RECEIVE_ONE,
        UI_MAIL_RECEIVE_ALL,
        UI_MAIL_RECEIVE_ALL_ASK,
        UI_MAIL_RECEIVE_COIN_N,
        UI_MAIL_RECEIVE_ITEM_N,

        UI_MAIL_ARRIVE_BANANA_N,
        UI_MAIL_ARRIVE_ITEM_N_N_N,
        UI_MAIL_ARRIVE_COIN_N_N,
        UI_MAIL_ARRIVE_GIFT_N,

        /// <summary>
        /// Each mission kind has a plain entry and a _2 entry side by side, from CLEAR at 150 and
        /// 151 to SCORE at 158 and 159. The FAIL_ run that follows (160 to 167) lists its kinds in
        /// a different order and adds BEE, BOSS and TRAP.
        /// </summary>
        UI_MISSION_DESC_CLEAR,
        UI_MISSION_DESC_CLEAR_2,
        UI_MISSION_DESC_COLLECT,
        UI_MISSION_DESC_COLLECT_2,
        UI_MISSION_DESC_DROP,
        UI_MISSION_DESC_DROP_2,
        UI_MISSION_DESC_RESCUE,
        UI_MISSION_DESC_RESCUE_2,
        UI_MISSION_DESC_SCORE,
        UI_MISSION_DESC_SCORE_2,
        UI_MISSION_FAIL_BEE,
        UI_MISSION_FAIL_BOSS,
        UI_MISSION_FAIL_CLEAR,
        UI_MISSION_FAIL_COLLECT,
        UI_MISSION_FAIL_DROP,
        UI_MISSION_FAIL_SCORE,
        UI_MISSION_FAIL_RESCUE,
        UI_MISSION_FAIL_TRAP,

        UI_MORETURN_TITLE,
        UI_MORETURN_BUTTON_TEXT,
        UI_MORETURN_DESC,

        UI_PREPARE_START,
        UI_PREPARE_QUEST,
        UI_PREPARE_TITLE_START,

        UI_PRIZE_TITLE,
        UI_PRIZE_MESSAGE_N,
        UI_PRIZE_MESSAGE_ACK_OPENED,
        UI_PRIZE_MESSAGE_ACK_BLOCKED_N,

        /// <summary>
        /// The DESC_ run (180 to 186) and the TITLE_ run (198 to 204) list the same seven kinds in
        /// the same order, so a TITLE_ entry is its DESC_ entry plus 18; for example, DESC_COIN 181
        /// gives TITLE_COIN 199. The RESULT_ run in between has no SHIELD entry and adds
        /// BONUS_BUBBLE, so it doesn't line up with either.
        /// </summary>
        UI_PURCHASE_BONUS_EVENT,
        UI_PURCHASE_BUTTON_TEXT,
        UI_PURCHASE_DESC_BOMB,
        UI_PURCHASE_DESC_COIN,
        UI_PURCHASE_DESC_ENERGY,
        UI_PURCHASE_DESC_GUIDE,
        UI_PURCHASE_DESC_RAINBOW,
        UI_PURCHASE_DESC_SHIELD,
        UI_PURCHASE_DESC_TELESCOPE,
        UI_PURCHASE_RESULT_BOMB,
        UI_PURCHASE_RESULT_BONUS_BUBBLE,
        UI_PURCHASE_RESULT_COIN_N,
        UI_PURCHASE_RESULT_ENERGY,
        UI_PURCHASE_RESULT_GUIDE_N,
        UI_PURCHASE_RESULT_RAINBOW_N,
        UI_PURCHASE_RESULT_TELESCOPE_N,
        UI_PURCHASE_RESULT_CANCEL,
        UI_PURCHASE_RESULT_FAIL_COIN,
        UI_PURCHASE_RESULT_FAIL_TIMEOUT,
        UI_PURCHASE_RESULT_RETRY_COIN_N,
        UI_PURCHASE_TITLE_BOMB,
        UI_PURCHASE_TITLE_COIN,
        UI_PURCHASE_TITLE_ENERGY,
        UI_PURCHASE_TITLE_GUIDE,
        UI_PURCHASE_TITLE_RAINBOW,
        UI_PURCHASE_TITLE_SHIELD,
        UI_PURCHASE_TITLE_TELESCOPE,

        UI_RANK_LABEL_RANK,
        UI_RANK_LABEL_SCORE,
        UI_RANK_DESC_REWARD_TIME,
        UI_RANK_POINT_N,
        UI_RANK_SHOW_CURRENT,
        UI_RANK_SHOW_PAST,
        UI_RANK_VIEW_MINE,
        UI_RANK_VIEW_TOP,
        UI_RANK_TITLE,
        UI_RANK_TITLE_LAST,
        UI_RANK_TITLE_REWARD,

        /// <summary>
        /// The TUTORIAL_ entries start at 216, with five BOSS entries (216 to 220) followed by four
        /// BOSS_FOG entries (221 to 224).
        /// </summary>
        TUTORIAL_BOSS_0,
        TUTORIAL_BOSS_1,
        TUTORIAL_BOSS_2,
        TUTORIAL_BOSS_3,
        TUTORIAL_BOSS_4,

        TUTORIAL_BOSS_FOG_0,
        TUTORIAL_BOSS_FOG_1,
        TUTORIAL_BOSS_FOG_2,
        TUTORIAL_BOSS_FOG_3,

        /// <summary>
        /// There are eighteen bubble kinds with two entries each, from ANIMAL_0 = 225 to WOOD2_1 =
        /// 260. They follow the same order as E_TUTORIAL's ANIMAL to WOOD2, so the _0 entry for
        /// E_TUTORIAL value t is 225 + 2 × (t − 15); for example, FIRE (19) gives 233.
        /// </summary>
        TUTORIAL_BUBBLE_ANIMAL_0,
        TUTORIAL_BUBBLE_ANIMAL_1,
        TUTORIAL_BUBBLE_ARROW_0,
        TUTORIAL_BUBBLE_ARROW_1,
        TUTORIAL_BUBBLE_COIN_0,
        TUTORIAL_BUBBLE_COIN_1,
        TUTORIAL_BUBBLE_EMPTY_0,
        TUTORIAL_BUBBLE_EMPTY_1,
        TUTORIAL_BUBBLE_FIRE_0,
        TUTORIAL_BUBBLE_FIRE_1,
        TUTORIAL_BUBBLE_ICE_0,
        TUTORIAL_BUBBLE_ICE_1,
        TUTORIAL_BUBBLE_INK_0,
        TUTORIAL_BUBBLE_INK_1,
        TUTORIAL_BUBBLE_JAM_0,
        TUTORIAL_BUBBLE_JAM_1,
        TUTORIAL_BUBBLE_LIGHTNING_0,
        TUTORIAL_BUBBLE_LIGHTNING_1,
        TUTORIAL_BUBBLE_PLUS_0,
        TUTORIAL_BUBBLE_PLUS_1,
        TUTORIAL_BUBBLE_MINUS_0,
        TUTORIAL_BUBBLE_MINUS_1,
        TUTORIAL_BUBBLE_SKULL_0,
        TUTORIAL_BUBBLE_SKULL_1,
        TUTORIAL_BUBBLE_STAR_0,
        TUTORIAL_BUBBLE_STAR_1,
        TUTORIAL_BUBBLE_STONE_0,
        TUTORIAL_BUBBLE_STONE_1,
        TUTORIAL_BUBBLE_STEEL_0,
        TUTORIAL_BUBBLE_STEEL_1,
        TUTORIAL_BUBBLE_THORN_0,
        TUTORIAL_BUBBLE_THORN_1,
        TUTORIAL_BUBBLE_WOOD1_0,
        TUTORIAL_BUBBLE_WOOD1_1,
        TUTORIAL_BUBBLE_WOOD2_0,
        TUTORIAL_BUBBLE_WOOD2_1,
        
        /// <summary>
        /// Here the order is BOMB, SHIELD, GUIDE, RAINBOW, TELESCOPE, while E_TUTORIAL orders the
        /// items BOMB, GUIDE, RAINBOW, SHIELD, TELESCOPE, so no fixed offset maps one onto the
        /// other. Each item has three consecutive entries, from BOMB at 261 to 263 through
        /// TELESCOPE at 273 to 275.
        /// </summary>
        TUTORIAL_ITEM_BOMB_0,
        TUTORIAL_ITEM_BOMB_1,
        TUTORIAL_ITEM_BOMB_2,
        TUTORIAL_ITEM_SHIELD_0,
        TUTORIAL_ITEM_SHIELD_1,
        TUTORIAL_ITEM_SHIELD_2,
        TUTORIAL_ITEM_GUIDE_0,
        TUTORIAL_ITEM_GUIDE_1,
        TUTORIAL_ITEM_GUIDE_2,
        TUTORIAL_ITEM_RAINBOW_0,
        TUTORIAL_ITEM_RAINBOW_1,
        TUTORIAL_ITEM_RAINBOW_2,
        TUTORIAL_ITEM_TELESCOPE_0,
        TUTORIAL_ITEM_TELESCOPE_1,
        TUTORIAL_ITEM_TELESCOPE_2,

        /// <summary>
        /// The SHOOTING entries are 276 to 282, and the TUTORIAL_COMMON_ entries that follow are
        /// 283 to 288.
        /// </summary>
        TUTORIAL_SHOOTING_0,
        TUTORIAL_SHOOTING_1,
        TUTORIAL_SHOOTING_2,
        TUTORIAL_SHOOTING_3,
        TUTORIAL_SHOOTING_4,
        TUTORIAL_SHOOTING_5,
        TUTORIAL_SHOOTING_6,

        TUTORIAL_COMMON_BOSS,
        TUTORIAL_COMMON_NORMAL_ALL_CLEAR,
        TUTORIAL_COMMON_NORMAL_COLLECT,
        TUTORIAL_COMMON_NORMAL_DROP,
        TUTORIAL_COMMON_NORMAL_RESCUE,
        TUTORIAL_COMMON_NORMAL_SCORE,

        /// <summary>
        /// The ADDITIONAL_ entries are the last run, 289 to 295, and new entries added after
        /// ADDITIONAL_APP_TITLE leave every existing value unchanged. ADDITIONAL_APP_TITLE (295) is
        /// a separate value from APP_TITLE (1).
        /// </summary>
        ADDITIONAL_CONFIG_PORTUGAL,
        ADDITIONAL_CONFIG_SPAIN,
        ADDITIONAL_INVITE_PERSONS_N,
        ADDITIONAL_MISSION_FAIL,
        ADDITIONAL_MISSION_SCORE,
        ADDITIONAL_UNKNOWN_USER,
        ADDITIONAL_APP_TITLE,
    }
}
