/*
 * Holds one message entry, an E_MESSAGE identifier paired with a TString description, and moves it
 * between forms: another MESSAGE, a PropTable, a SimpleJSON node, a JSON-like string and a
 * PropTable again. Every path that reads an identifier from text goes through Parse, which turns
 * either a decimal integer or an exact member name into an E_MESSAGE and falls back to SUCCESS for
 * anything else. Every constructor allocates the private TString before any Initialize call,
 * because the Initialize overloads and the Desc setter fill that existing instance instead of
 * assigning a new one. ToString and ToTable write ID as the enum's own text, which Parse can read
 * back when that text is one of the names it lists.
 */
using SimpleJSON;
using System.Text;
namespace Raldevex
{ 
	/// <summary>
	/// A message entry that can be filled from another IBaseObejct, a PropTable or a JSONNode, and
	/// written out as text or as a PropTable.
	/// </summary>
	public class MESSAGE : IBaseObejct
	{
		/// <summary>
		/// Set through Parse by the PropTable and JSONNode overloads, so an unrecognised name in
		/// the source data leaves this as SUCCESS, not an error value.
		/// </summary>
		public E_MESSAGE ID;
		/// <summary>
		/// The setter does not replace the field: it passes the new value to _Desc.Initialize, so
		/// this object keeps the same TString reference for its whole life and a caller holding the
		/// result of the getter sees later updates.
		/// </summary>
		public TString Desc { get { return _Desc; } set { _Desc.Initialize(value); } }
		/// <summary>
		/// Assigned once in every constructor and never reassigned; the Desc setter, both
		/// Initialize overloads that touch it, ToString and ToTable all rely on it not being null.
		/// </summary>
		private TString  _Desc;
		/// <summary>
		/// Maps text to an E_MESSAGE in two stages: a numeric string is cast directly, otherwise
		/// the name is compared against a fixed list of literals, and no match gives SUCCESS. For
		/// example "UI_COMMON_OK" returns UI_COMMON_OK, "ui_common_ok" returns SUCCESS because
		/// string == is case-sensitive, and "57" returns (E_MESSAGE)57.
		/// </summary>
		public static E_MESSAGE Parse(string name)
		{
			// Receives the integer from int.TryParse; it is only read when TryParse returns true.
			int result;
			// Numeric text wins before any name check, so any string that int.TryParse accepts,
			// such as "12" or "-3", becomes that integer cast to E_MESSAGE, whether or not a
			// member with that value is declared. A null name makes TryParse return false and then
			// matches none of the literals below, ending at SUCCESS.
			if (int.TryParse(name, out result))
				return (E_MESSAGE)result;
			// Each line below is an exact, ordinal match on one literal, and the first match
			// returns. Because every literal appears once, the order of these lines does not
			// change any result; it only decides how many comparisons run before a hit, up to
			// roughly three hundred for a name near the end.
			if(name == "SUCCESS") return E_MESSAGE.SUCCESS;
			if(name == "APP_TITLE") return E_MESSAGE.APP_TITLE;
			if(name == "EPISODE_N") return E_MESSAGE.EPISODE_N;
			if(name == "ERR_CONNECTION") return E_MESSAGE.ERR_CONNECTION;
			if(name == "ERR_COUPON") return E_MESSAGE.ERR_COUPON;
			if(name == "ERR_EVENT_LIST") return E_MESSAGE.ERR_EVENT_LIST;
			if(name == "ERR_MEM_HACK") return E_MESSAGE.ERR_MEM_HACK;
			if(name == "ERR_PROTOCOL") return E_MESSAGE.ERR_PROTOCOL;
			if(name == "ERR_VERSION_INSTALL") return E_MESSAGE.ERR_VERSION_INSTALL;
			if(name == "ERR_VERSION_DATA") return E_MESSAGE.ERR_VERSION_DATA;
			if(name == "ERR_UNKNOWN") return E_MESSAGE.ERR_UNKNOWN;
			if(name == "ERR_UNKNOWN_N") return E_MESSAGE.ERR_UNKNOWN_N;
			if(name == "ERR_FACEBOOK_LOGIN") return E_MESSAGE.ERR_FACEBOOK_LOGIN;
			if(name == "ERR_FACEBOOK_USER_INFO") return E_MESSAGE.ERR_FACEBOOK_USER_INFO;
			if(name == "ERR_KAKAO_LOGIN") return E_MESSAGE.ERR_KAKAO_LOGIN;
			if(name == "ERR_KAKAO_LOGOUT") return E_MESSAGE.ERR_KAKAO_LOGOUT;
			if(name == "ERR_KAKAO_USER_INFO") return E_MESSAGE.ERR_KAKAO_USER_INFO;
			if(name == "ERR_KAKAO_FRIENDS") return E_MESSAGE.ERR_KAKAO_FRIENDS;
			if(name == "ERR_PURCHASE_RETRY") return E_MESSAGE.ERR_PURCHASE_RETRY;
			if(name == "ERR_SERVER_LOGIN") return E_MESSAGE.ERR_SERVER_LOGIN;
			if(name == "ERR_SERVER_BANANA") return E_MESSAGE.ERR_SERVER_BANANA;
			if(name == "ERR_SERVER_MANAGEMENT") return E_MESSAGE.ERR_SERVER_MANAGEMENT;
			if(name == "ERR_SERVER_RECORDS_MINE") return E_MESSAGE.ERR_SERVER_RECORDS_MINE;
			if(name == "ERR_SERVER_RECORDS_STAGE") return E_MESSAGE.ERR_SERVER_RECORDS_STAGE;
			if(name == "MSG_ALARM") return E_MESSAGE.MSG_ALARM;
			if(name == "MSG_KAKAO_PROFILE_IMAGE_N_N") return E_MESSAGE.MSG_KAKAO_PROFILE_IMAGE_N_N;
			if(name == "MSG_KAKAO_LOGIN") return E_MESSAGE.MSG_KAKAO_LOGIN;
			if(name == "MSG_SERVER_LOGIN") return E_MESSAGE.MSG_SERVER_LOGIN;
			if(name == "MSG_FACEBOOK_LOGIN") return E_MESSAGE.MSG_FACEBOOK_LOGIN;
			if(name == "MSG_FACEBOOK_CLEAR_EPISODE_N_N") return E_MESSAGE.MSG_FACEBOOK_CLEAR_EPISODE_N_N;
			if(name == "MSG_GUEST_LOGIN") return E_MESSAGE.MSG_GUEST_LOGIN;
			if(name == "MSG_DOWNLOAD_RES_N_N") return E_MESSAGE.MSG_DOWNLOAD_RES_N_N;
			if(name == "MSG_REVIEW_COMPLETE") return E_MESSAGE.MSG_REVIEW_COMPLETE;
			if(name == "MSG_WAIT_NEXT_VERSION") return E_MESSAGE.MSG_WAIT_NEXT_VERSION;
			if(name == "ITEM_DESC_1") return E_MESSAGE.ITEM_DESC_1;
			if(name == "ITEM_DESC_2") return E_MESSAGE.ITEM_DESC_2;
			if(name == "ITEM_DESC_3") return E_MESSAGE.ITEM_DESC_3;
			if(name == "ITEM_DESC_4") return E_MESSAGE.ITEM_DESC_4;
			// An enum member added to E_MESSAGE needs its own line in this list as well, otherwise
			// data naming it by text falls through to SUCCESS; data giving it by number still
			// works through the TryParse branch.
			if(name == "ITEM_DESC_COMMON") return E_MESSAGE.ITEM_DESC_COMMON;
			if(name == "UI_ASK_EXIT") return E_MESSAGE.UI_ASK_EXIT;
			if(name == "UI_ATTEND_TITLE") return E_MESSAGE.UI_ATTEND_TITLE;
			if(name == "UI_CINEMA_00") return E_MESSAGE.UI_CINEMA_00;
			if(name == "UI_CINEMA_01") return E_MESSAGE.UI_CINEMA_01;
			if(name == "UI_CINEMA_10") return E_MESSAGE.UI_CINEMA_10;
			if(name == "UI_CINEMA_11") return E_MESSAGE.UI_CINEMA_11;
			if(name == "UI_CINEMA_20") return E_MESSAGE.UI_CINEMA_20;
			if(name == "UI_CINEMA_21") return E_MESSAGE.UI_CINEMA_21;
			if(name == "UI_COMMON_BACK") return E_MESSAGE.UI_COMMON_BACK;
			if(name == "UI_COMMON_CANCEL") return E_MESSAGE.UI_COMMON_CANCEL;
			if(name == "UI_COMMON_CONFIRM") return E_MESSAGE.UI_COMMON_CONFIRM;
			if(name == "UI_COMMON_DELETE") return E_MESSAGE.UI_COMMON_DELETE;
			if(name == "UI_COMMON_LINK") return E_MESSAGE.UI_COMMON_LINK;
			if(name == "UI_COMMON_OK") return E_MESSAGE.UI_COMMON_OK;
			if(name == "UI_COMMON_YES") return E_MESSAGE.UI_COMMON_YES;
			if(name == "UI_COMMON_NO") return E_MESSAGE.UI_COMMON_NO;
			if(name == "UI_COMMON_NEED_MORE_COIN") return E_MESSAGE.UI_COMMON_NEED_MORE_COIN;
			if(name == "UI_COMMON_RETRY") return E_MESSAGE.UI_COMMON_RETRY;
			if(name == "UI_COMMON_UNKNOWN") return E_MESSAGE.UI_COMMON_UNKNOWN;
			if(name == "UI_CONNECTION_FAIL_TITLE") return E_MESSAGE.UI_CONNECTION_FAIL_TITLE;
			if(name == "UI_CONNECTION_FAIL_DESC") return E_MESSAGE.UI_CONNECTION_FAIL_DESC;
			if(name == "UI_CONFIG") return E_MESSAGE.UI_CONFIG;
			if(name == "UI_CONFIG_TITLE_BGM") return E_MESSAGE.UI_CONFIG_TITLE_BGM;
			if(name == "UI_CONFIG_TITLE_BLIND") return E_MESSAGE.UI_CONFIG_TITLE_BLIND;
			if(name == "UI_CONFIG_TITLE_SOUND") return E_MESSAGE.UI_CONFIG_TITLE_SOUND;
			if(name == "UI_CONFIG_TITLE_KAKAO_ALARM") return E_MESSAGE.UI_CONFIG_TITLE_KAKAO_ALARM;
			if(name == "UI_CONFIG_TITLE_GAME_ALARM") return E_MESSAGE.UI_CONFIG_TITLE_GAME_ALARM;
			if(name == "UI_CONFIG_TITLE_LANGUAGE") return E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE;
			if(name == "UI_CONFIG_TITLE_PROFILE") return E_MESSAGE.UI_CONFIG_TITLE_PROFILE;
			if(name == "UI_CONFIG_TITLE_TUTORIAL") return E_MESSAGE.UI_CONFIG_TITLE_TUTORIAL;
			if(name == "UI_CONFIG_TEXT_GAME_VERSION_N_N_N_N") return E_MESSAGE.UI_CONFIG_TEXT_GAME_VERSION_N_N_N_N;
			if(name == "UI_CONFIG_TEXT_FACEBOOK_NUMBER_N") return E_MESSAGE.UI_CONFIG_TEXT_FACEBOOK_NUMBER_N;
			if(name == "UI_CONFIG_TEXT_GUEST_NUMBER_N") return E_MESSAGE.UI_CONFIG_TEXT_GUEST_NUMBER_N;
			if(name == "UI_CONFIG_TEXT_KAKAO_NUMBER_N") return E_MESSAGE.UI_CONFIG_TEXT_KAKAO_NUMBER_N;
			if(name == "UI_CONFIG_KAKAO_BLOCKED") return E_MESSAGE.UI_CONFIG_KAKAO_BLOCKED;
			if(name == "UI_CONFIG_BUTTON_CREDIT") return E_MESSAGE.UI_CONFIG_BUTTON_CREDIT;
			if(name == "UI_CONFIG_BUTTON_SERVICE") return E_MESSAGE.UI_CONFIG_BUTTON_SERVICE;
			if(name == "UI_CONFIG_BUTTON_ON") return E_MESSAGE.UI_CONFIG_BUTTON_ON;
			if(name == "UI_CONFIG_BUTTON_OFF") return E_MESSAGE.UI_CONFIG_BUTTON_OFF;
			if(name == "UI_CONFIG_BUTTON_PRIVATE") return E_MESSAGE.UI_CONFIG_BUTTON_PRIVATE;
			if(name == "UI_CONFIG_BUTTON_PUBLIC") return E_MESSAGE.UI_CONFIG_BUTTON_PUBLIC;
			if(name == "UI_CONFIG_BUTTON_LOGOUT") return E_MESSAGE.UI_CONFIG_BUTTON_LOGOUT;
			if(name == "UI_CONFIG_BUTTON_UNREGISTER") return E_MESSAGE.UI_CONFIG_BUTTON_UNREGISTER;
			if(name == "UI_CONFIG_BUTTON_KOR") return E_MESSAGE.UI_CONFIG_BUTTON_KOR;
			if(name == "UI_CONFIG_BUTTON_ENG") return E_MESSAGE.UI_CONFIG_BUTTON_ENG;
			if(name == "UI_CONFIG_BUTTON_CHN") return E_MESSAGE.UI_CONFIG_BUTTON_CHN;
			if(name == "UI_CONFIG_BUTTON_JPN") return E_MESSAGE.UI_CONFIG_BUTTON_JPN;
			if(name == "UI_EVENT_DO_NOT_SHOW") return E_MESSAGE.UI_EVENT_DO_NOT_SHOW;
			if(name == "UI_EVENT_GO_TO_LINK") return E_MESSAGE.UI_EVENT_GO_TO_LINK;
			if(name == "UI_EVENT_INPUT_DESC") return E_MESSAGE.UI_EVENT_INPUT_DESC;
			if(name == "UI_EVENT_INPUT_HERE") return E_MESSAGE.UI_EVENT_INPUT_HERE;
			if(name == "UI_EVENT_RECEIVED") return E_MESSAGE.UI_EVENT_RECEIVED;
			if(name == "UI_EVENT_TITLE") return E_MESSAGE.UI_EVENT_TITLE;
			if(name == "UI_UNREGISTER_TITLE") return E_MESSAGE.UI_UNREGISTER_TITLE;
			if(name == "UI_UNREGISTER_DESC") return E_MESSAGE.UI_UNREGISTER_DESC;
			if(name == "UI_GAME_CONTINUE") return E_MESSAGE.UI_GAME_CONTINUE;
			if(name == "UI_GAME_QUIT") return E_MESSAGE.UI_GAME_QUIT;
			if(name == "UI_GAME_RETRY") return E_MESSAGE.UI_GAME_RETRY;
			if(name == "UI_GAME_NEXT") return E_MESSAGE.UI_GAME_NEXT;
			if(name == "UI_INTRO_GUEST_LOGIN_DESC") return E_MESSAGE.UI_INTRO_GUEST_LOGIN_DESC;
			if(name == "UI_INTRO_GUEST_LOGIN_TEXT") return E_MESSAGE.UI_INTRO_GUEST_LOGIN_TEXT;
			if(name == "UI_INTRO_NEED_AGREEMENT") return E_MESSAGE.UI_INTRO_NEED_AGREEMENT;
			if(name == "UI_INTRO_AGREEMENT") return E_MESSAGE.UI_INTRO_AGREEMENT;
			if(name == "UI_INTRO_GAME_START") return E_MESSAGE.UI_INTRO_GAME_START;
			if(name == "UI_INTRO_RE_ENTERANCE_TITLE") return E_MESSAGE.UI_INTRO_RE_ENTERANCE_TITLE;
			if(name == "UI_INTRO_RE_ENTERANCE_DESC") return E_MESSAGE.UI_INTRO_RE_ENTERANCE_DESC;
			if(name == "UI_INTRO_ASK_TERMS_SERVICE") return E_MESSAGE.UI_INTRO_ASK_TERMS_SERVICE;
			if(name == "UI_INTRO_ASK_USER_AGREEMENT") return E_MESSAGE.UI_INTRO_ASK_USER_AGREEMENT;
			if(name == "UI_INVITE_BUTTON") return E_MESSAGE.UI_INVITE_BUTTON;
			if(name == "UI_INVITE_INVITATION") return E_MESSAGE.UI_INVITE_INVITATION;
			if(name == "UI_INVITE_TITLE") return E_MESSAGE.UI_INVITE_TITLE;
			if(name == "UI_INVITE_FACEBOOK_MESSAGE_N") return E_MESSAGE.UI_INVITE_FACEBOOK_MESSAGE_N;
			if(name == "UI_INVITE_MESSAGE_BLOCKED") return E_MESSAGE.UI_INVITE_MESSAGE_BLOCKED;
			if(name == "UI_INVITE_MESSAGE_NOT_SUPPORTED") return E_MESSAGE.UI_INVITE_MESSAGE_NOT_SUPPORTED;
			if(name == "UI_INVITE_MESSAGE_N") return E_MESSAGE.UI_INVITE_MESSAGE_N;
			if(name == "UI_INVITE_SEND_SUCCESS_N") return E_MESSAGE.UI_INVITE_SEND_SUCCESS_N;
			if(name == "UI_INVITE_SEND_SUCCESS_NOT_SUPPORTED_N") return E_MESSAGE.UI_INVITE_SEND_SUCCESS_NOT_SUPPORTED_N;
			if(name == "UI_INVITE_SEND_FAIL_ALREADY") return E_MESSAGE.UI_INVITE_SEND_FAIL_ALREADY;
			if(name == "UI_INVITE_SEND_FAIL_COMMON") return E_MESSAGE.UI_INVITE_SEND_FAIL_COMMON;
			if(name == "UI_INVITE_SEND_FAIL_EXCEED_DAY") return E_MESSAGE.UI_INVITE_SEND_FAIL_EXCEED_DAY;
			if(name == "UI_INVITE_SEND_FAIL_EXCEED_MONTH") return E_MESSAGE.UI_INVITE_SEND_FAIL_EXCEED_MONTH;
			if(name == "UI_INVITE_SEND_FAIL_KAKAO") return E_MESSAGE.UI_INVITE_SEND_FAIL_KAKAO;
			if(name == "UI_INVITE_SEND_FAIL_UNREGISTERED") return E_MESSAGE.UI_INVITE_SEND_FAIL_UNREGISTERED;
			if(name == "UI_ITEM_INFO_TITLE") return E_MESSAGE.UI_ITEM_INFO_TITLE;
			if(name == "UI_ITEM_INFO_DESC_GUIDE") return E_MESSAGE.UI_ITEM_INFO_DESC_GUIDE;
			if(name == "UI_ITEM_INFO_DESC_BOMB") return E_MESSAGE.UI_ITEM_INFO_DESC_BOMB;
			if(name == "UI_ITEM_INFO_DESC_RAINBOW") return E_MESSAGE.UI_ITEM_INFO_DESC_RAINBOW;
			if(name == "UI_ITEM_INFO_DESC_SHIELD") return E_MESSAGE.UI_ITEM_INFO_DESC_SHIELD;
			if(name == "UI_ITEM_INFO_DESC_TELESCOPE") return E_MESSAGE.UI_ITEM_INFO_DESC_TELESCOPE;
			if(name == "UI_FRIEND_GIFT") return E_MESSAGE.UI_FRIEND_GIFT;
			if(name == "UI_FRIEND_INVITE") return E_MESSAGE.UI_FRIEND_INVITE;
			if(name == "UI_FRIEND_TITLE") return E_MESSAGE.UI_FRIEND_TITLE;
			if(name == "UI_FRIEND_GIFT_SEND_SUCCESS") return E_MESSAGE.UI_FRIEND_GIFT_SEND_SUCCESS;
			if(name == "UI_FRIEND_GIFT_SEND_FAIL") return E_MESSAGE.UI_FRIEND_GIFT_SEND_FAIL;
			if(name == "UI_GAME_CONFIG_TITLE") return E_MESSAGE.UI_GAME_CONFIG_TITLE;
			if(name == "UI_GAME_RESULT_BEST_SCORE") return E_MESSAGE.UI_GAME_RESULT_BEST_SCORE;
			if(name == "UI_GAME_RESULT_REWARDS") return E_MESSAGE.UI_GAME_RESULT_REWARDS;
			if(name == "UI_GAME_RESULT_SHARE_FACEBOOK_N") return E_MESSAGE.UI_GAME_RESULT_SHARE_FACEBOOK_N;
			if(name == "UI_MAIL_TITLE") return E_MESSAGE.UI_MAIL_TITLE;
			if(name == "UI_MAIL_DELETE_ASK") return E_MESSAGE.UI_MAIL_DELETE_ASK;
			if(name == "UI_MAIL_EMPTY") return E_MESSAGE.UI_MAIL_EMPTY;
			if(name == "UI_MAIL_PRIZE_BANANA_FULL") return E_MESSAGE.UI_MAIL_PRIZE_BANANA_FULL;
			if(name == "UI_MAIL_RECEIVE_ONE") return E_MESSAGE.UI_MAIL_RECEIVE_ONE;
			if(name == "UI_MAIL_RECEIVE_ALL") return E_MESSAGE.UI_MAIL_RECEIVE_ALL;
			if(name == "UI_MAIL_RECEIVE_ALL_ASK") return E_MESSAGE.UI_MAIL_RECEIVE_ALL_ASK;
			if(name == "UI_MAIL_RECEIVE_COIN_N") return E_MESSAGE.UI_MAIL_RECEIVE_COIN_N;
			if(name == "UI_MAIL_RECEIVE_ITEM_N") return E_MESSAGE.UI_MAIL_RECEIVE_ITEM_N;
			if(name == "UI_MAIL_ARRIVE_BANANA_N") return E_MESSAGE.UI_MAIL_ARRIVE_BANANA_N;
			if(name == "UI_MAIL_ARRIVE_ITEM_N_N_N") return E_MESSAGE.UI_MAIL_ARRIVE_ITEM_N_N_N;
			if(name == "UI_MAIL_ARRIVE_COIN_N_N") return E_MESSAGE.UI_MAIL_ARRIVE_COIN_N_N;
			if(name == "UI_MAIL_ARRIVE_GIFT_N") return E_MESSAGE.UI_MAIL_ARRIVE_GIFT_N;
			if(name == "UI_MISSION_DESC_CLEAR") return E_MESSAGE.UI_MISSION_DESC_CLEAR;
			if(name == "UI_MISSION_DESC_CLEAR_2") return E_MESSAGE.UI_MISSION_DESC_CLEAR_2;
			if(name == "UI_MISSION_DESC_COLLECT") return E_MESSAGE.UI_MISSION_DESC_COLLECT;
			if(name == "UI_MISSION_DESC_COLLECT_2") return E_MESSAGE.UI_MISSION_DESC_COLLECT_2;
			if(name == "UI_MISSION_DESC_DROP") return E_MESSAGE.UI_MISSION_DESC_DROP;
			if(name == "UI_MISSION_DESC_DROP_2") return E_MESSAGE.UI_MISSION_DESC_DROP_2;
			if(name == "UI_MISSION_DESC_RESCUE") return E_MESSAGE.UI_MISSION_DESC_RESCUE;
			if(name == "UI_MISSION_DESC_RESCUE_2") return E_MESSAGE.UI_MISSION_DESC_RESCUE_2;
			if(name == "UI_MISSION_DESC_SCORE") return E_MESSAGE.UI_MISSION_DESC_SCORE;
			if(name == "UI_MISSION_DESC_SCORE_2") return E_MESSAGE.UI_MISSION_DESC_SCORE_2;
			if(name == "UI_MISSION_FAIL_BEE") return E_MESSAGE.UI_MISSION_FAIL_BEE;
			if(name == "UI_MISSION_FAIL_BOSS") return E_MESSAGE.UI_MISSION_FAIL_BOSS;
			if(name == "UI_MISSION_FAIL_CLEAR") return E_MESSAGE.UI_MISSION_FAIL_CLEAR;
			if(name == "UI_MISSION_FAIL_COLLECT") return E_MESSAGE.UI_MISSION_FAIL_COLLECT;
			if(name == "UI_MISSION_FAIL_DROP") return E_MESSAGE.UI_MISSION_FAIL_DROP;
			if(name == "UI_MISSION_FAIL_SCORE") return E_MESSAGE.UI_MISSION_FAIL_SCORE;
			if(name == "UI_MISSION_FAIL_RESCUE") return E_MESSAGE.UI_MISSION_FAIL_RESCUE;
			if(name == "UI_MISSION_FAIL_TRAP") return E_MESSAGE.UI_MISSION_FAIL_TRAP;
			if(name == "UI_MORETURN_TITLE") return E_MESSAGE.UI_MORETURN_TITLE;
			if(name == "UI_MORETURN_BUTTON_TEXT") return E_MESSAGE.UI_MORETURN_BUTTON_TEXT;
			if(name == "UI_MORETURN_DESC") return E_MESSAGE.UI_MORETURN_DESC;
			if(name == "UI_PREPARE_START") return E_MESSAGE.UI_PREPARE_START;
			if(name == "UI_PREPARE_QUEST") return E_MESSAGE.UI_PREPARE_QUEST;
			if(name == "UI_PREPARE_TITLE_START") return E_MESSAGE.UI_PREPARE_TITLE_START;
			if(name == "UI_PRIZE_TITLE") return E_MESSAGE.UI_PRIZE_TITLE;
			if(name == "UI_PRIZE_MESSAGE_N") return E_MESSAGE.UI_PRIZE_MESSAGE_N;
			if(name == "UI_PRIZE_MESSAGE_ACK_OPENED") return E_MESSAGE.UI_PRIZE_MESSAGE_ACK_OPENED;
			if(name == "UI_PRIZE_MESSAGE_ACK_BLOCKED_N") return E_MESSAGE.UI_PRIZE_MESSAGE_ACK_BLOCKED_N;
			if(name == "UI_PURCHASE_BONUS_EVENT") return E_MESSAGE.UI_PURCHASE_BONUS_EVENT;
			if(name == "UI_PURCHASE_BUTTON_TEXT") return E_MESSAGE.UI_PURCHASE_BUTTON_TEXT;
			if(name == "UI_PURCHASE_DESC_BOMB") return E_MESSAGE.UI_PURCHASE_DESC_BOMB;
			if(name == "UI_PURCHASE_DESC_COIN") return E_MESSAGE.UI_PURCHASE_DESC_COIN;
			if(name == "UI_PURCHASE_DESC_ENERGY") return E_MESSAGE.UI_PURCHASE_DESC_ENERGY;
			if(name == "UI_PURCHASE_DESC_GUIDE") return E_MESSAGE.UI_PURCHASE_DESC_GUIDE;
			if(name == "UI_PURCHASE_DESC_RAINBOW") return E_MESSAGE.UI_PURCHASE_DESC_RAINBOW;
			if(name == "UI_PURCHASE_DESC_SHIELD") return E_MESSAGE.UI_PURCHASE_DESC_SHIELD;
			if(name == "UI_PURCHASE_DESC_TELESCOPE") return E_MESSAGE.UI_PURCHASE_DESC_TELESCOPE;
			if(name == "UI_PURCHASE_RESULT_BOMB") return E_MESSAGE.UI_PURCHASE_RESULT_BOMB;
			if(name == "UI_PURCHASE_RESULT_BONUS_BUBBLE") return E_MESSAGE.UI_PURCHASE_RESULT_BONUS_BUBBLE;
			if(name == "UI_PURCHASE_RESULT_COIN_N") return E_MESSAGE.UI_PURCHASE_RESULT_COIN_N;
			if(name == "UI_PURCHASE_RESULT_ENERGY") return E_MESSAGE.UI_PURCHASE_RESULT_ENERGY;
			if(name == "UI_PURCHASE_RESULT_GUIDE_N") return E_MESSAGE.UI_PURCHASE_RESULT_GUIDE_N;
			if(name == "UI_PURCHASE_RESULT_RAINBOW_N") return E_MESSAGE.UI_PURCHASE_RESULT_RAINBOW_N;
			if(name == "UI_PURCHASE_RESULT_TELESCOPE_N") return E_MESSAGE.UI_PURCHASE_RESULT_TELESCOPE_N;
			if(name == "UI_PURCHASE_RESULT_CANCEL") return E_MESSAGE.UI_PURCHASE_RESULT_CANCEL;
			if(name == "UI_PURCHASE_RESULT_FAIL_COIN") return E_MESSAGE.UI_PURCHASE_RESULT_FAIL_COIN;
			if(name == "UI_PURCHASE_RESULT_FAIL_TIMEOUT") return E_MESSAGE.UI_PURCHASE_RESULT_FAIL_TIMEOUT;
			if(name == "UI_PURCHASE_RESULT_RETRY_COIN_N") return E_MESSAGE.UI_PURCHASE_RESULT_RETRY_COIN_N;
			if(name == "UI_PURCHASE_TITLE_BOMB") return E_MESSAGE.UI_PURCHASE_TITLE_BOMB;
			if(name == "UI_PURCHASE_TITLE_COIN") return E_MESSAGE.UI_PURCHASE_TITLE_COIN;
			if(name == "UI_PURCHASE_TITLE_ENERGY") return E_MESSAGE.UI_PURCHASE_TITLE_ENERGY;
			if(name == "UI_PURCHASE_TITLE_GUIDE") return E_MESSAGE.UI_PURCHASE_TITLE_GUIDE;
			if(name == "UI_PURCHASE_TITLE_RAINBOW") return E_MESSAGE.UI_PURCHASE_TITLE_RAINBOW;
			if(name == "UI_PURCHASE_TITLE_SHIELD") return E_MESSAGE.UI_PURCHASE_TITLE_SHIELD;
			if(name == "UI_PURCHASE_TITLE_TELESCOPE") return E_MESSAGE.UI_PURCHASE_TITLE_TELESCOPE;
			if(name == "UI_RANK_LABEL_RANK") return E_MESSAGE.UI_RANK_LABEL_RANK;
			if(name == "UI_RANK_LABEL_SCORE") return E_MESSAGE.UI_RANK_LABEL_SCORE;
			if(name == "UI_RANK_DESC_REWARD_TIME") return E_MESSAGE.UI_RANK_DESC_REWARD_TIME;
			if(name == "UI_RANK_POINT_N") return E_MESSAGE.UI_RANK_POINT_N;
			if(name == "UI_RANK_SHOW_CURRENT") return E_MESSAGE.UI_RANK_SHOW_CURRENT;
			if(name == "UI_RANK_SHOW_PAST") return E_MESSAGE.UI_RANK_SHOW_PAST;
			if(name == "UI_RANK_VIEW_MINE") return E_MESSAGE.UI_RANK_VIEW_MINE;
			if(name == "UI_RANK_VIEW_TOP") return E_MESSAGE.UI_RANK_VIEW_TOP;
			if(name == "UI_RANK_TITLE") return E_MESSAGE.UI_RANK_TITLE;
			if(name == "UI_RANK_TITLE_LAST") return E_MESSAGE.UI_RANK_TITLE_LAST;
			if(name == "UI_RANK_TITLE_REWARD") return E_MESSAGE.UI_RANK_TITLE_REWARD;
			// The names below are matched exactly as written, including digits and underscores, so
			// "TUTORIAL_BOSS_00" or a name with trailing spaces does not match TUTORIAL_BOSS_0.
			if(name == "TUTORIAL_BOSS_0") return E_MESSAGE.TUTORIAL_BOSS_0;
			if(name == "TUTORIAL_BOSS_1") return E_MESSAGE.TUTORIAL_BOSS_1;
			if(name == "TUTORIAL_BOSS_2") return E_MESSAGE.TUTORIAL_BOSS_2;
			if(name == "TUTORIAL_BOSS_3") return E_MESSAGE.TUTORIAL_BOSS_3;
			if(name == "TUTORIAL_BOSS_4") return E_MESSAGE.TUTORIAL_BOSS_4;
			if(name == "TUTORIAL_BOSS_FOG_0") return E_MESSAGE.TUTORIAL_BOSS_FOG_0;
			if(name == "TUTORIAL_BOSS_FOG_1") return E_MESSAGE.TUTORIAL_BOSS_FOG_1;
			if(name == "TUTORIAL_BOSS_FOG_2") return E_MESSAGE.TUTORIAL_BOSS_FOG_2;
			if(name == "TUTORIAL_BOSS_FOG_3") return E_MESSAGE.TUTORIAL_BOSS_FOG_3;
			if(name == "TUTORIAL_BUBBLE_ANIMAL_0") return E_MESSAGE.TUTORIAL_BUBBLE_ANIMAL_0;
			if(name == "TUTORIAL_BUBBLE_ANIMAL_1") return E_MESSAGE.TUTORIAL_BUBBLE_ANIMAL_1;
			if(name == "TUTORIAL_BUBBLE_ARROW_0") return E_MESSAGE.TUTORIAL_BUBBLE_ARROW_0;
			if(name == "TUTORIAL_BUBBLE_ARROW_1") return E_MESSAGE.TUTORIAL_BUBBLE_ARROW_1;
			if(name == "TUTORIAL_BUBBLE_COIN_0") return E_MESSAGE.TUTORIAL_BUBBLE_COIN_0;
			if(name == "TUTORIAL_BUBBLE_COIN_1") return E_MESSAGE.TUTORIAL_BUBBLE_COIN_1;
			if(name == "TUTORIAL_BUBBLE_EMPTY_0") return E_MESSAGE.TUTORIAL_BUBBLE_EMPTY_0;
			if(name == "TUTORIAL_BUBBLE_EMPTY_1") return E_MESSAGE.TUTORIAL_BUBBLE_EMPTY_1;
			if(name == "TUTORIAL_BUBBLE_FIRE_0") return E_MESSAGE.TUTORIAL_BUBBLE_FIRE_0;
			if(name == "TUTORIAL_BUBBLE_FIRE_1") return E_MESSAGE.TUTORIAL_BUBBLE_FIRE_1;
			if(name == "TUTORIAL_BUBBLE_ICE_0") return E_MESSAGE.TUTORIAL_BUBBLE_ICE_0;
			if(name == "TUTORIAL_BUBBLE_ICE_1") return E_MESSAGE.TUTORIAL_BUBBLE_ICE_1;
			if(name == "TUTORIAL_BUBBLE_INK_0") return E_MESSAGE.TUTORIAL_BUBBLE_INK_0;
			if(name == "TUTORIAL_BUBBLE_INK_1") return E_MESSAGE.TUTORIAL_BUBBLE_INK_1;
			if(name == "TUTORIAL_BUBBLE_JAM_0") return E_MESSAGE.TUTORIAL_BUBBLE_JAM_0;
			if(name == "TUTORIAL_BUBBLE_JAM_1") return E_MESSAGE.TUTORIAL_BUBBLE_JAM_1;
			if(name == "TUTORIAL_BUBBLE_LIGHTNING_0") return E_MESSAGE.TUTORIAL_BUBBLE_LIGHTNING_0;
			if(name == "TUTORIAL_BUBBLE_LIGHTNING_1") return E_MESSAGE.TUTORIAL_BUBBLE_LIGHTNING_1;
			if(name == "TUTORIAL_BUBBLE_PLUS_0") return E_MESSAGE.TUTORIAL_BUBBLE_PLUS_0;
			if(name == "TUTORIAL_BUBBLE_PLUS_1") return E_MESSAGE.TUTORIAL_BUBBLE_PLUS_1;
			if(name == "TUTORIAL_BUBBLE_MINUS_0") return E_MESSAGE.TUTORIAL_BUBBLE_MINUS_0;
			if(name == "TUTORIAL_BUBBLE_MINUS_1") return E_MESSAGE.TUTORIAL_BUBBLE_MINUS_1;
			if(name == "TUTORIAL_BUBBLE_SKULL_0") return E_MESSAGE.TUTORIAL_BUBBLE_SKULL_0;
			if(name == "TUTORIAL_BUBBLE_SKULL_1") return E_MESSAGE.TUTORIAL_BUBBLE_SKULL_1;
			if(name == "TUTORIAL_BUBBLE_STAR_0") return E_MESSAGE.TUTORIAL_BUBBLE_STAR_0;
			if(name == "TUTORIAL_BUBBLE_STAR_1") return E_MESSAGE.TUTORIAL_BUBBLE_STAR_1;
			if(name == "TUTORIAL_BUBBLE_STONE_0") return E_MESSAGE.TUTORIAL_BUBBLE_STONE_0;
			if(name == "TUTORIAL_BUBBLE_STONE_1") return E_MESSAGE.TUTORIAL_BUBBLE_STONE_1;
			if(name == "TUTORIAL_BUBBLE_STEEL_0") return E_MESSAGE.TUTORIAL_BUBBLE_STEEL_0;
			if(name == "TUTORIAL_BUBBLE_STEEL_1") return E_MESSAGE.TUTORIAL_BUBBLE_STEEL_1;
			if(name == "TUTORIAL_BUBBLE_THORN_0") return E_MESSAGE.TUTORIAL_BUBBLE_THORN_0;
			if(name == "TUTORIAL_BUBBLE_THORN_1") return E_MESSAGE.TUTORIAL_BUBBLE_THORN_1;
			if(name == "TUTORIAL_BUBBLE_WOOD1_0") return E_MESSAGE.TUTORIAL_BUBBLE_WOOD1_0;
			if(name == "TUTORIAL_BUBBLE_WOOD1_1") return E_MESSAGE.TUTORIAL_BUBBLE_WOOD1_1;
			if(name == "TUTORIAL_BUBBLE_WOOD2_0") return E_MESSAGE.TUTORIAL_BUBBLE_WOOD2_0;
			if(name == "TUTORIAL_BUBBLE_WOOD2_1") return E_MESSAGE.TUTORIAL_BUBBLE_WOOD2_1;
			if(name == "TUTORIAL_ITEM_BOMB_0") return E_MESSAGE.TUTORIAL_ITEM_BOMB_0;
			if(name == "TUTORIAL_ITEM_BOMB_1") return E_MESSAGE.TUTORIAL_ITEM_BOMB_1;
			if(name == "TUTORIAL_ITEM_BOMB_2") return E_MESSAGE.TUTORIAL_ITEM_BOMB_2;
			if(name == "TUTORIAL_ITEM_SHIELD_0") return E_MESSAGE.TUTORIAL_ITEM_SHIELD_0;
			if(name == "TUTORIAL_ITEM_SHIELD_1") return E_MESSAGE.TUTORIAL_ITEM_SHIELD_1;
			if(name == "TUTORIAL_ITEM_SHIELD_2") return E_MESSAGE.TUTORIAL_ITEM_SHIELD_2;
			if(name == "TUTORIAL_ITEM_GUIDE_0") return E_MESSAGE.TUTORIAL_ITEM_GUIDE_0;
			if(name == "TUTORIAL_ITEM_GUIDE_1") return E_MESSAGE.TUTORIAL_ITEM_GUIDE_1;
			if(name == "TUTORIAL_ITEM_GUIDE_2") return E_MESSAGE.TUTORIAL_ITEM_GUIDE_2;
			if(name == "TUTORIAL_ITEM_RAINBOW_0") return E_MESSAGE.TUTORIAL_ITEM_RAINBOW_0;
			if(name == "TUTORIAL_ITEM_RAINBOW_1") return E_MESSAGE.TUTORIAL_ITEM_RAINBOW_1;
			if(name == "TUTORIAL_ITEM_RAINBOW_2") return E_MESSAGE.TUTORIAL_ITEM_RAINBOW_2;
			if(name == "TUTORIAL_ITEM_TELESCOPE_0") return E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_0;
			if(name == "TUTORIAL_ITEM_TELESCOPE_1") return E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_1;
			if(name == "TUTORIAL_ITEM_TELESCOPE_2") return E_MESSAGE.TUTORIAL_ITEM_TELESCOPE_2;
			if(name == "TUTORIAL_SHOOTING_0") return E_MESSAGE.TUTORIAL_SHOOTING_0;
			if(name == "TUTORIAL_SHOOTING_1") return E_MESSAGE.TUTORIAL_SHOOTING_1;
			if(name == "TUTORIAL_SHOOTING_2") return E_MESSAGE.TUTORIAL_SHOOTING_2;
			if(name == "TUTORIAL_SHOOTING_3") return E_MESSAGE.TUTORIAL_SHOOTING_3;
			if(name == "TUTORIAL_SHOOTING_4") return E_MESSAGE.TUTORIAL_SHOOTING_4;
			if(name == "TUTORIAL_SHOOTING_5") return E_MESSAGE.TUTORIAL_SHOOTING_5;
			if(name == "TUTORIAL_SHOOTING_6") return E_MESSAGE.TUTORIAL_SHOOTING_6;
			if(name == "TUTORIAL_COMMON_BOSS") return E_MESSAGE.TUTORIAL_COMMON_BOSS;
			if(name == "TUTORIAL_COMMON_NORMAL_ALL_CLEAR") return E_MESSAGE.TUTORIAL_COMMON_NORMAL_ALL_CLEAR;
			if(name == "TUTORIAL_COMMON_NORMAL_COLLECT") return E_MESSAGE.TUTORIAL_COMMON_NORMAL_COLLECT;
			if(name == "TUTORIAL_COMMON_NORMAL_DROP") return E_MESSAGE.TUTORIAL_COMMON_NORMAL_DROP;
			if(name == "TUTORIAL_COMMON_NORMAL_RESCUE") return E_MESSAGE.TUTORIAL_COMMON_NORMAL_RESCUE;
			if(name == "TUTORIAL_COMMON_NORMAL_SCORE") return E_MESSAGE.TUTORIAL_COMMON_NORMAL_SCORE;
			if(name == "ADDITIONAL_CONFIG_PORTUGAL") return E_MESSAGE.ADDITIONAL_CONFIG_PORTUGAL;
			if(name == "ADDITIONAL_CONFIG_SPAIN") return E_MESSAGE.ADDITIONAL_CONFIG_SPAIN;
			if(name == "ADDITIONAL_INVITE_PERSONS_N") return E_MESSAGE.ADDITIONAL_INVITE_PERSONS_N;
			if(name == "ADDITIONAL_MISSION_FAIL") return E_MESSAGE.ADDITIONAL_MISSION_FAIL;
			if(name == "ADDITIONAL_MISSION_SCORE") return E_MESSAGE.ADDITIONAL_MISSION_SCORE;
			if(name == "ADDITIONAL_UNKNOWN_USER") return E_MESSAGE.ADDITIONAL_UNKNOWN_USER;
			// Last named case; anything that reaches the line after this matched neither a number
			// nor any listed name.
			if(name == "ADDITIONAL_APP_TITLE") return E_MESSAGE.ADDITIONAL_APP_TITLE;
			// SUCCESS doubles as the fallback, so a caller cannot tell from the result alone
			// whether the input really named SUCCESS or was unknown, empty text or null.
			return E_MESSAGE.SUCCESS; // default value
		}
		/// <summary>
		/// Leaves ID at the enum's default value and Desc as a freshly created TString.
		/// </summary>
		public MESSAGE() 
		{
			// Must exist before any Initialize call or Desc assignment, since those forward into
			// this instance.
			_Desc = new TString();
		}
		/// <summary>
		/// Copy constructor; the MESSAGE argument goes to the Initialize overload that takes
		/// IBaseObejct.
		/// </summary>
		public MESSAGE(MESSAGE obj) 
		{
			// Allocated first because Initialize assigns through the Desc setter, which calls
			// _Desc.Initialize and would dereference null otherwise.
			_Desc = new TString();
			// If obj is null the cast inside Initialize yields null, an error is logged and the
			// new object keeps the defaults set so far.
			Initialize(obj);
		}
		/// <summary>
		/// Builds a message from a PropTable, reading the "ID" and "Desc" keys that ToTable writes.
		/// </summary>
		public MESSAGE(PropTable obj) 
		{ 
			// Allocated before Initialize for the same reason as in the copy constructor: the
			// PropTable overload fills _Desc in place.
			_Desc = new TString();
			Initialize(obj);
		}
		/// <summary>
		/// Copies ID and Desc from another MESSAGE. The argument is typed as the shared interface,
		/// so it is narrowed with as; anything that is not a MESSAGE, including null, is rejected
		/// without changing this object.
		/// </summary>
		public void Initialize(IBaseObejct from)
		{
			// as returns null instead of throwing when the runtime type differs, which is what
			// lets the check below handle both a wrong type and a null argument.
			MESSAGE obj = from as MESSAGE;
			// On failure the method logs at ERROR level and returns early; ID and Desc keep
			// whatever values they already had.
			if(obj == null)
			{ 
				Log.Message(LOG_TYPE.ERROR, "Cannot Initialize [name]:MESSAGE");
				return;
			}
			// ID is an enum value, so this copy leaves the two messages with independent
			// identifiers.
			this.ID = obj.ID;
			// Goes through the Desc setter, so the source's description is handed to this object's
			// own _Desc.Initialize rather than making both messages point at one TString field
			// value.
			this.Desc = obj.Desc;
		}
		/// <summary>
		/// Reads the identifier as a string and runs it through Parse, so a table may hold either a
		/// member name or its numeric value; anything else gives SUCCESS.
		/// </summary>
		public void Initialize(PropTable obj)
		{
			// The string comes from ToStr("ID"); ToTable stores ID.ToString() under that same key,
			// so a table produced by ToTable yields the same ID when the name is one of those
			// Parse lists.
			this.ID = Parse(obj.ToStr("ID"));
			// Desc is read as a nested table and passed to the existing TString, matching the
			// TString table that ToTable attaches under "Desc".
			_Desc.Initialize(obj.ToTable("Desc"));
		}
		/// <summary>
		/// Same field mapping as the PropTable overload but from a SimpleJSON node: "ID" is read as
		/// its string value and parsed, "Desc" is passed on as a node.
		/// </summary>
		public void Initialize(JSONNode obj)
		{
			// The .Value text of the node goes through Parse, so a JSON number and a JSON string
			// holding the member name both resolve; any other text becomes SUCCESS.
			ID = Parse(obj["ID"].Value);
			// Hands the "Desc" node straight to the existing TString, so the shape expected there
			// is decided by TString.Initialize, not by this class.
			_Desc.Initialize(obj["Desc"]);
		}
		/// <summary>
		/// Produces JSON-like text of the form {"ID":"UI_COMMON_OK","Desc":...}, where the part
		/// after "Desc": is whatever TString.ToString returns, appended without added quotes.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder ();
			// Opens the object; the closing brace is appended last, after both fields.
			sb.Append("{");
			// ID is written as the enum's ToString inside quotes, giving the member name for a
			// declared value or the digits for an undeclared one, for example "57"; either form is
			// accepted back by Parse through the JSONNode overload.
			sb.Append("\"ID\""); sb.Append(":\""); sb.Append(ID.ToString()); sb.Append("\"");
			sb.Append(","); 
			// The null branch appends nothing after the colon; since every constructor assigns
			// _Desc and nothing reassigns it, objects built here always take the first branch.
			sb.Append("\"Desc\""); sb.Append(":"); if(Desc != null) sb.Append(Desc.ToString()); else sb.Append ("");
			sb.Append(""); 
			// Closes the object begun above, giving exactly one pair of braces around the two
			// fields.
			sb.Append("}");
			return sb.ToString();
		}
		/// <summary>
		/// Builds a PropTable named "MESSAGE" with the same two keys that Initialize(PropTable)
		/// reads, so the result can be passed to the PropTable constructor to rebuild an equal
		/// identifier and description.
		/// </summary>
		public PropTable ToTable()
		{
			// The string passed here is the class name, the same as the type name this table
			// describes.
			PropTable tb = new PropTable("MESSAGE");
			// ID is stored as text with the type name "E_MESSAGE"; the text is ID.ToString(), so
			// an undeclared numeric value is stored as its digits and still parses back.
			tb.Attach("ID", "E_MESSAGE", false, true, ID.ToString());
			// Desc is stored as its own nested table tagged "TString", which the PropTable
			// overload later reads with ToTable("Desc").
			tb.Attach("Desc", "TString", Desc.ToTable());
			// A new table is returned on each call, so later changes to this message are not
			// reflected in a table already built.
			return tb;
		}
	}
} 
