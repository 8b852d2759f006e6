/*
 * Stateless helpers for a bubble-grid game: they sort cell kinds (E_CELL) into families, map them
 * to sprite names, scores, priorities and timings, pack grid coordinates into integer keys and
 * test diagonal lines on a grid whose odd rows are offset, and build platform-dependent paths for
 * stage and profile files. Several methods depend on each other: the family tests feed
 * ToNormalizedColor, which in turn drives IsSameColor and GetChangedColor, while GetManualHeight
 * supplies the scaling used for effect positions. Language, and the choice of sprites for
 * colour-blind mode, come from config values read through Information.Instance at each call, so a
 * settings change applies on the next call. The only shared state is two static objects: the UTF-8
 * encoding behind the Base64 helpers and the ms_encrypt instance behind Encrypt and Decrypt.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Raldevex;

public class Util
{
    // The bubble grid pitch: rows are ball_height apart, columns ball_width.
    public const float row_height = Config.ball_height;
    /// <summary>
    /// Grid code can multiply a column index by this pitch and a row index by row_height to get
    /// local offsets, so changing Config values moves every bubble placed through these constants.
    /// </summary>
    public const float row_width_full = Config.ball_width;
#region Platform
    /// <summary>
    /// True only for Android and iPhone players; the editor returns false even while it is building
    /// for a mobile target, so mobile-only branches do not run in play mode on a desktop.
    /// </summary>
    public static bool is_mobile
    {
        get { return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer); }
    }
#endregion
#region Layer
    /// <summary>
    /// Sets the layer depth-first, first on this object and then on every descendant, because a
    /// Transform enumerates only its direct children; each child recurses to reach deeper levels.
    /// </summary>
    public static void ChangeLayersRecursively(Transform trans, int _layer)
    {
        trans.gameObject.layer = _layer;

        foreach (Transform _child in trans)
        {
            Util.ChangeLayersRecursively(_child, _layer);
        }
    }
#endregion
#region Screen Manual
    /// <summary>
    /// Returns the design height that UI content is scaled to. At 2:3 (width/height 0.6667) or
    /// wider it stays at 960; narrower screens grow it so that a 640 design width still fits, e.g.
    /// 1080x1920 gives aspect 0.5625, and 640/0.5625 = 1137.8 truncates to 1137. Both branches give
    /// about 960 at exactly 2:3, so the result changes smoothly at the boundary.
    /// </summary>
    public static int GetManualHeight()
    {
        const int MIN_HEIGHT = 640;
        const int MAX_HEIGHT = 960;
        float _aspect = ((float)Screen.width / (float)Screen.height);
        if(_aspect >= 0.6666667f){
            return MAX_HEIGHT;
        }
        else{
            return (int)(MIN_HEIGHT / _aspect);
        }
    }
#endregion
#region Key
    /// <summary>
    /// Matches the product id by suffix, so both the bare id and the prefixed form from ToProductID
    /// resolve to the same pack. Any unmatched id falls back to COIN_001000, which gives the caller
    /// no way to tell an unknown product from the smallest pack. A null id throws on EndsWith.
    /// </summary>
    public static Raldevex.E_STORE ToProductTypeID(string _product_id)
    {
        E_STORE _type_id = E_STORE.COIN_001000;
        // The suffixes cannot collide: "cash_1000" is not a suffix of "cash_10000", because the
        // character before "1000" differs, so the order of these checks does not matter.
        if(_product_id.EndsWith("cash_1000")){
            _type_id = E_STORE.COIN_001000;
        }
        else if(_product_id.EndsWith("cash_5000")){
            _type_id = E_STORE.COIN_005000;
        }
        else if(_product_id.EndsWith("cash_10000")){
            _type_id = E_STORE.COIN_010000;
        }
        else if(_product_id.EndsWith("cash_20000")){
            _type_id = E_STORE.COIN_020000;
        }
        else if(_product_id.EndsWith("cash_50000")){
            _type_id = E_STORE.COIN_050000;
        }

        return _type_id;
    }
    /// <summary>
    /// This is the inverse of ToProductTypeID. On Android the store id is the bare suffix; every
    /// other platform gets the prefixed form. Any value not listed yields an empty string, which no
    /// store product matches.
    /// </summary>
    public static string ToProductID(E_STORE _type_id)
    {
        switch(_type_id)
        {
        case E_STORE.COIN_001000: return Application.platform == RuntimePlatform.Android ? "cash_1000" : "com.torravo.jungle.cash_1000";
        case E_STORE.COIN_005000: return Application.platform == RuntimePlatform.Android ? "cash_5000" : "com.torravo.jungle.cash_5000";
        case E_STORE.COIN_010000: return Application.platform == RuntimePlatform.Android ? "cash_10000" : "com.torravo.jungle.cash_10000";
        case E_STORE.COIN_020000: return Application.platform == RuntimePlatform.Android ? "cash_20000" : "com.torravo.jungle.cash_20000";
        case E_STORE.COIN_050000: return Application.platform == RuntimePlatform.Android ? "cash_50000" : "com.torravo.jungle.cash_50000";
        default: return string.Empty;
        }
    }
    /// <summary>
    /// Exact, case-sensitive matching of server event type names. Any name not listed maps to NONE,
    /// and a null name throws on the first Equals call.
    /// </summary>
    public static Raldevex.E_EVENT ToEventTypeID(string _type_name)
    {
        if(_type_name.Equals("fb_like")) return E_EVENT.FACEBOOK_LIKE;
        if(_type_name.Equals("fb_scrap")) return E_EVENT.FACEBOOK_SCRAP;
        if(_type_name.Equals("review")) return E_EVENT.REVIEW;
        if(_type_name.Equals("one_plus_one")) return E_EVENT.ONE_PLUS_ONE;
        if(_type_name.Equals("first_purchase")) return E_EVENT.FIRST_PURCHASE;
        if(_type_name.Equals("invite")) return E_EVENT.INVITE;
        if(_type_name.Equals("episode")) return E_EVENT.EPISODE;
        if(_type_name.Equals("coupon_hungry")) return E_EVENT.COUPON_HUNGRY;
        if(_type_name.Equals("coupon_jcg")) return E_EVENT.COUPON_JCG;
        if(_type_name.Equals("coupon_ytop10")) return E_EVENT.COUPON_YTOP10;
        if(_type_name.Equals("link_ytop")) return E_EVENT.LINK_YTOP10;
        if(_type_name.Equals("weekly_boss")) return E_EVENT.WEEKLY;
        if(_type_name.Equals("welcome")) return E_EVENT.WELCOME;
        if(_type_name.Equals("apple_review")) return E_EVENT.APPLE_REVIEW;

        return E_EVENT.NONE;
    }
    /// <summary>
    /// The banner/page flag picks between two assets for the same event. The coupon and link events
    /// have only a banner image; their page name is empty. Any unlisted event, including NONE and
    /// WEEKLY, also returns an empty string, so callers need to treat an empty name as "no image".
    /// </summary>
    public static string ToEventImageName(Raldevex.E_EVENT _type_id, bool _is_banner)
    {
        switch(_type_id)
        {
            case E_EVENT.EPISODE: return _is_banner ? "event_banner_episode.png" : "event_page_episode.png";
            case E_EVENT.INVITE: return _is_banner ? "event_banner_inivite.png" : "event_page_invite.png";
            case E_EVENT.REVIEW: return _is_banner ? "event_banner_review.png" : "event_page_review.png";
            case E_EVENT.FIRST_PURCHASE: return _is_banner ? "event_banner_first_purchase.png" : "event_page_first_purchase.png";
            case E_EVENT.FACEBOOK_LIKE: return _is_banner ? "event_banner_fb_like.png" : "event_page_fb_like.png";
            case E_EVENT.FACEBOOK_SCRAP: return _is_banner ? "event_banner_fb_scrap.png" : "event_page_fb_scrap.png";
            case E_EVENT.ONE_PLUS_ONE: return _is_banner ? "event_banner_one_plus_one.png" : "event_page_one_plus_one.png";
            case E_EVENT.COUPON_JCG: return _is_banner ? "_coupon_jcg.png" : "";
            case E_EVENT.COUPON_YTOP10: return _is_banner ? "_coupon_ytop.png" : "";
            case E_EVENT.COUPON_HUNGRY: return _is_banner ? "_coupon_hungry.png" : "";
            case E_EVENT.LINK_YTOP10: return _is_banner ? "_link_ytop.png" : "";
        }

        return string.Empty;
    }

    /// <summary>
    /// Packs episode and stage into one save key, e.g. episode 2, stage 15 -&gt; 215. The key is
    /// unique only while stage stays within 0..99; stage 100 of episode 1 would collide with stage
    /// 0 of episode 2.
    /// </summary>
    public static int MakeKey_SaveData(int _episode, int _stage)
    {
        return (_episode * 100 + _stage);
    }
    /// <summary>
    /// Grid key round trip: row 3, col 7 -&gt; 3007; MakeRow gives 3007/1000 = 3 and MakeCol gives
    /// 3007%1000 = 7. Decoding works only for columns 0..999 and non-negative values, because C#
    /// integer division and % truncate toward zero.
    /// </summary>
    public static int MakeKey(int row, int col) { return row*1000 + col; }
    public static int MakeRow(int key) { return key/1000; }
    public static int MakeCol(int key) { return key%1000; }
#endregion

#region Sprite
    /// <summary>
    /// Default overload for the unpressed state; it still reads the config value through the
    /// three-argument overload.
    /// </summary>
    public static void SetColor(UISprite s, E_CELL clr)
    {
        Util.SetColor(s, clr, false);
    }
    /// <summary>
    /// Reads UI_CONFIG_TITLE_BLIND on each call, and any nonzero value makes origin_color true.
    /// Only the *_EMPTY kinds use that flag in the final overload.
    /// </summary>
    public static void SetColor(UISprite s, E_CELL clr, bool is_pressed)
    {
        bool _origin_color = Information.Instance.GetConfigValue(Raldevex.E_MESSAGE.UI_CONFIG_TITLE_BLIND) != 0;
        Util.SetColor(s, clr, is_pressed, _origin_color);
    }
    public static void SetColor(UISprite s, E_CELL clr, bool is_pressed, bool origin_color)
    {
        // Re-enables the sprite first, because the default branch disables it; a sprite once
        // hidden for an unknown kind reappears when it is given a known one.
        s.enabled = true;
        switch (clr)
        {
        case E_CELL.EMPTY: s.spriteName = "bubble_empty_001_01"; break;
        // For the animal, bee, coin, ink, minus and plus kinds, is_pressed swaps in the
        // colour-blind sprite for that colour. For the _EMPTY kinds, origin_color makes the choice
        // instead, and the colour-blind sprite is used when it is false.
        case E_CELL.YELLOW_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_bear_001_01"; break;
        case E_CELL.YELLOW_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_bee_002"; break;
        case E_CELL.YELLOW_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_coin_bear_001"; break;
		case E_CELL.INK_YELLOW: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "paint_bubble_bear_part_002"; break;
		case E_CELL.YELLOW_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_bear_002" : "bubble_64x64_002"; break;
        case E_CELL.YELLOW_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "minus_bubble_move_bear_001"; break;
        case E_CELL.YELLOW_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "plus_bubble_move_bear_001"; break;

        case E_CELL.RED_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_bird_001_01"; break;
        case E_CELL.RED_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_bee_001"; break;
        case E_CELL.RED_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_coin_bird_001"; break;
		case E_CELL.INK_RED: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "paint_bubble_bird_part_002"; break;
		case E_CELL.RED_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_bird_002" : "bubble_64x64_001"; break;
        case E_CELL.RED_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "minus_bubble_move_bird_001"; break;
        case E_CELL.RED_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "plus_bubble_move_bird_001"; break;

        case E_CELL.GREEN_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_crocodile_001_01"; break;
        case E_CELL.GREEN_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_bee_006"; break;
        case E_CELL.GREEN_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_coin_crocodile_001"; break;
		case E_CELL.INK_GREEN: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "paint_bubble_crocodile_part_002"; break;
		case E_CELL.GREEN_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_crocodile_002" : "bubble_64x64_006"; break;
        case E_CELL.GREEN_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "minus_bubble_move_crocodile_001"; break;
        case E_CELL.GREEN_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "plus_bubble_move_crocodile_001"; break;

        case E_CELL.BLUE_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_elephant_001_01"; break;
        case E_CELL.BLUE_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_bee_003"; break;
        case E_CELL.BLUE_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_coin_elephant_001"; break;
		case E_CELL.INK_BLUE: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "paint_bubble_elephant_part_002"; break;
		case E_CELL.BLUE_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_elephant_002" : "bubble_64x64_003"; break;
        case E_CELL.BLUE_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "minus_bubble_move_elephant_001"; break;
        case E_CELL.BLUE_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "plus_bubble_move_elephant_001"; break;

        case E_CELL.BROWN_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_monkey_001_01"; break;
        case E_CELL.BROWN_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_bee_005"; break;
        case E_CELL.BROWN_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_coin_monkey_001"; break;
		case E_CELL.INK_BROWN: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "paint_bubble_monkey_part_002"; break;
		case E_CELL.BROWN_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_monkey_002" : "bubble_64x64_005"; break;
        case E_CELL.BROWN_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "minus_bubble_move_monkey_001"; break;
        case E_CELL.BROWN_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "plus_bubble_move_monkey_001"; break;

        case E_CELL.PINK_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_pig_001_01"; break;
        case E_CELL.PINK_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_bee_004"; break;
        case E_CELL.PINK_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_coin_pig_001"; break;
		case E_CELL.INK_PINK: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "paint_bubble_pig_part_002"; break;
		case E_CELL.PINK_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_pig_002" : "bubble_64x64_004"; break;
        case E_CELL.PINK_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "minus_bubble_move_pig_001"; break;
        case E_CELL.PINK_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "plus_bubble_move_pig_001"; break;

        case E_CELL.PURPLE_ANIMAL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_tree_squirrel_001_01"; break;
        case E_CELL.PURPLE_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_bee_007"; break;
        case E_CELL.PURPLE_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_coin_squrriel_001"; break;
		case E_CELL.INK_PURPLE: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "paint_bubble_squirrel_part_002"; break;
		case E_CELL.PURPLE_EMPTY: s.spriteName = !origin_color ? "bubble_color_blind_mode_squirrel_002" : "bubble_64x64_007"; break;
        case E_CELL.PURPLE_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "minus_bubble_move_squirrel_001"; break;
        case E_CELL.PURPLE_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "plus_bubble_move_squirrel_001"; break;

        // From here on, the arrow, obstacle and item kinds have one fixed sprite and ignore both
        // flags.
        case E_CELL.ARROW_DOWN: s.spriteName = "bubble_down_arrow_001_01"; break;
        case E_CELL.ARROW_LEFT: s.spriteName = "bubble_left_arrow_001_01"; break;
        case E_CELL.ARROW_LEFT_DOWN: s.spriteName = "bubble_left_arrow_down"; break;
        case E_CELL.ARROW_RIGHT: s.spriteName = "bubble_right_arrow_001_01"; break;
        case E_CELL.ARROW_RIGHT_DOWN: s.spriteName = "bubble_right_arrow_down"; break;
        case E_CELL.ARROW_LEFT_UP: s.spriteName = "bubble_left_arrow_up"; break;
        case E_CELL.ARROW_RIGHT_UP: s.spriteName = "bubble_right_arrow_up"; break;

        case E_CELL.BOMB: s.spriteName = "bubble_bomb_001"; break;
        case E_CELL.BURN: s.spriteName = "bubble_fire_002"; break;
        case E_CELL.JAM: s.spriteName = "bubble_jam_002"; break;
        case E_CELL.LIGHTNING: s.spriteName = "bubble_lightning_004"; break;
        case E_CELL.FIRE: s.spriteName = "bubble_fire_001"; break;
        case E_CELL.FOG: s.spriteName = "bubble_smog_001"; break;
        case E_CELL.ICE_1: s.spriteName = "bubble_frozen_003"; break;
        case E_CELL.SKELETON: s.spriteName = "bubble_skull_003"; break;
        case E_CELL.STAR: s.spriteName = "bubble_star_001"; break;
        case E_CELL.STONE: s.spriteName = "stone_001"; break;
        case E_CELL.STONE_2: s.spriteName = "stone_002"; break;
        case E_CELL.STEEL: s.spriteName = "bubble_steel_64x64_001"; break;
        case E_CELL.THORN: s.spriteName = "bubble_needle_003"; break;

        case E_CELL.WOOD: s.spriteName = "bubble_iron_window_002"; break;
        case E_CELL.WOOD_2: s.spriteName = "bubble_iron_window_002_02"; break;

        case E_CELL.RAINBOW: s.spriteName = "bubble_cameleon_all_002"; break;
        // Any kind with no sprite, such as DELETED, is logged and hidden rather than left showing
        // its previous sprite.
        default: Debug.Log(clr); s.enabled = false; break;
        }
    }
#endregion
#region Color
    /// <summary>
    /// Numbers the back-slash diagonal a cell lies on: -row + col, plus 1 on odd rows to account
    /// for their offset. (0,0), (1,0) and (2,2) all give 0, so they lie on one line. A negative odd
    /// row gives a remainder of -1 in C#, so it takes the odd branch as well.
    /// </summary>
    private static int _GetNumberBackSlash(int _row, int _col)
    {
        if (_row % 2 == 0)
        {
            return (-_row + _col);
        }
        else
        {
            return (-_row + _col + 1);
        }
    }
    /// <summary>
    /// The same idea for the slash direction: row + col, plus 1 on odd rows. (0,2), (1,0) and (2,0)
    /// all give 2.
    /// </summary>
    private static int _GetNumberSlash(int _row, int _col)
    {
        if (_row % 2 == 0)
        {
            return (_row + _col);
        }
        else
        {
            return (_row + _col + 1);
        }
    }
    /// <summary>
    /// True when dest is strictly below from on the same slash diagonal, e.g. (0,2) -&gt; (1,0)
    /// gives 2 == 2 and from_r 0 &lt; 1. Equal rows return false even for the same cell.
    /// </summary>
    public static bool IsCrossLeftDown(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberSlash(from_r, from_c);
        var dest_number = _GetNumberSlash(dest_r, dest_c);

        if (from_r >= dest_r)
            return false;

        return (from_number == dest_number);
    }
    /// <summary>
    /// Uses the back-slash number with the same downward rule; (0,0) -&gt; (2,2) is true because
    /// both give 0 and row 0 &lt; 2.
    /// </summary>
    public static bool IsCrossRightDown(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberBackSlash(from_r, from_c);
        var dest_number = _GetNumberBackSlash(dest_r, dest_c);

        if (from_r >= dest_r)
            return false;

        return (from_number == dest_number);
    }

    /// <summary>
    /// This mirrors IsCrossLeftDown: the slash numbers must match, but dest must be strictly above,
    /// so (1,0) -&gt; (0,2) is true.
    /// </summary>
    public static bool IsCrossLeftUp(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberSlash(from_r, from_c);
        var dest_number = _GetNumberSlash(dest_r, dest_c);

        if (from_r <= dest_r)
            return false;

        return (from_number == dest_number);
    }
    /// <summary>
    /// Back-slash match with dest strictly above; (2,2) -&gt; (0,0) is true.
    /// </summary>
    public static bool IsCrossRightUp(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberBackSlash(from_r, from_c);
        var dest_number = _GetNumberBackSlash(dest_r, dest_c);

        if (from_r <= dest_r)
            return false;

        return (from_number == dest_number);
    }
#endregion

#region Color Defines
	/// <summary>
	/// The seven *_ANIMAL kinds. The Immune_* tests below reuse this one, so adding an animal
	/// colour here makes it immune to jam, fire and ink at once.
	/// </summary>
	public static bool IsBubbleAnimal(E_CELL _color)
	{
		switch (_color)
		{
            case E_CELL.RED_ANIMAL: return true;
            case E_CELL.YELLOW_ANIMAL: return true;
            case E_CELL.GREEN_ANIMAL: return true;
            case E_CELL.BLUE_ANIMAL: return true;
            case E_CELL.BROWN_ANIMAL: return true;
            case E_CELL.PURPLE_ANIMAL: return true;
            case E_CELL.PINK_ANIMAL: return true;
        }
        
        return false;
	}
    public static bool IsBubbleBee(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.RED_BEE: return true;
            case E_CELL.YELLOW_BEE: return true;
            case E_CELL.GREEN_BEE: return true;
            case E_CELL.BLUE_BEE: return true;
            case E_CELL.BROWN_BEE: return true;
            case E_CELL.PURPLE_BEE: return true;
            case E_CELL.PINK_BEE: return true;
        }

        return false;
    }
    /// <summary>
    /// Depends on the enum order: every value from RED_ANIMAL through PINK_PLUS counts as a normal
    /// coloured bubble, except any ink kind inside that range. Inserting a new E_CELL value between
    /// those bounds silently makes it "normal".
    /// </summary>
    public static bool IsBubbleNormal(E_CELL _color)
    {
        int c = (int)_color;
        if((int)E_CELL.RED_ANIMAL <= c && c <= (int)E_CELL.PINK_PLUS)
        {
            if(IsBubbleInk(_color) == true)
            {
                return false;
            }

            return true;
        }

        return false;
    }
    /// <summary>
    /// Only RAINBOW and BOMB count as item bubbles; E_ITEM values are a separate enum and are not
    /// checked here.
    /// </summary>
    public static bool IsBubbleItem(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.RAINBOW: return true;
            case E_CELL.BOMB: return true;
        }

        return false;
    }
    public static bool IsBubbleCoin(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.RED_COIN: return true;
            case E_CELL.YELLOW_COIN: return true;
            case E_CELL.GREEN_COIN: return true;
            case E_CELL.BLUE_COIN: return true;
            case E_CELL.BROWN_COIN: return true;
            case E_CELL.PURPLE_COIN: return true;
            case E_CELL.PINK_COIN: return true;
        }

        return false;
    }
    /// <summary>
    /// Cells for which this returns true are exempt from jam: all animals plus FIRE, JAM and STEEL.
    /// </summary>
    public static bool IsBubbleImmune_Jam(E_CELL _color)
    {
        if(IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.FIRE: return true;
            case E_CELL.JAM: return true;
            case E_CELL.STEEL: return true;
        }

		return false;
    }
    /// <summary>
    /// Same set as the jam check plus STONE.
    /// </summary>
    public static bool IsBubbleImmune_Fire(E_CELL _color)
    {
        if (IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.FIRE: return true;
            case E_CELL.JAM: return true;
            case E_CELL.STEEL: return true;
            case E_CELL.STONE: return true;
        }

        return false;
    }
    /// <summary>
    /// Animals, STAR, STEEL and cells that are already ink are exempt, so ink never repaints ink.
    /// </summary>
    public static bool IsBubbleImmune_Ink(E_CELL _color)
    {
        if (IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.STAR: return true;
            case E_CELL.STEEL: return true;
        }

        if (IsBubbleInk(_color) == true)
        {
            return true;
        }

        return false;
    }
    public static bool IsBubbleInk(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.INK_RED: return true;
            case E_CELL.INK_YELLOW: return true;
            case E_CELL.INK_BLUE: return true;
            case E_CELL.INK_BROWN: return true;
            case E_CELL.INK_GREEN: return true;
            case E_CELL.INK_PURPLE: return true;
            case E_CELL.INK_PINK: return true;
        }

        return false;
    }
    public static bool IsBubblePlus(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.RED_PLUS: return true;
            case E_CELL.YELLOW_PLUS: return true;
            case E_CELL.GREEN_PLUS: return true;
            case E_CELL.BLUE_PLUS: return true;
            case E_CELL.BROWN_PLUS: return true;
            case E_CELL.PURPLE_PLUS: return true;
            case E_CELL.PINK_PLUS: return true;
        }

        return false;
    }
	public static bool IsBubbleMinus(E_CELL _color)
	{
		switch(_color)
		{
            case E_CELL.RED_MINUS: return true;
            case E_CELL.YELLOW_MINUS: return true;
            case E_CELL.GREEN_MINUS: return true;
            case E_CELL.BLUE_MINUS: return true;
            case E_CELL.BROWN_MINUS: return true;
            case E_CELL.PURPLE_MINUS: return true;
            case E_CELL.PINK_MINUS: return true;
        }

        return false;
	}

    /// <summary>
    /// Maps an ink kind to the base (_EMPTY) value of its colour. GetChangedColor uses that base to
    /// find the ink's offset. Any other kind returns DELETED.
    /// </summary>
    public static E_CELL InkColor(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.INK_RED: return E_CELL.RED_EMPTY;
            case E_CELL.INK_YELLOW: return E_CELL.YELLOW_EMPTY;
            case E_CELL.INK_BLUE: return E_CELL.BLUE_EMPTY;
            case E_CELL.INK_BROWN: return E_CELL.BROWN_EMPTY;
            case E_CELL.INK_GREEN: return E_CELL.GREEN_EMPTY;
            case E_CELL.INK_PURPLE: return E_CELL.PURPLE_EMPTY;
            case E_CELL.INK_PINK: return E_CELL.PINK_EMPTY;
        }

        return E_CELL.DELETED;
    }

    /// <summary>
    /// Collapses every animal, bee, coin, minus and plus kind to the _EMPTY base of its colour,
    /// e.g. BLUE_COIN -&gt; BLUE_EMPTY. Ink kinds and all non-colour kinds come back unchanged, so
    /// IsSameColor(INK_RED, RED_ANIMAL) is false.
    /// </summary>
    public static E_CELL ToNormalizedColor(E_CELL color)
    {
        switch(color)
        {
            case E_CELL.YELLOW_ANIMAL:
            case E_CELL.YELLOW_BEE:
            case E_CELL.YELLOW_COIN:
            case E_CELL.YELLOW_MINUS:
            case E_CELL.YELLOW_PLUS:
                return E_CELL.YELLOW_EMPTY;

            case E_CELL.RED_ANIMAL:
            case E_CELL.RED_BEE:
            case E_CELL.RED_COIN:
            case E_CELL.RED_MINUS:
            case E_CELL.RED_PLUS:
                return E_CELL.RED_EMPTY;

            case E_CELL.BLUE_ANIMAL:
            case E_CELL.BLUE_BEE:
            case E_CELL.BLUE_COIN:
            case E_CELL.BLUE_MINUS:
            case E_CELL.BLUE_PLUS:
                return E_CELL.BLUE_EMPTY;

            case E_CELL.BROWN_ANIMAL:
            case E_CELL.BROWN_BEE:
            case E_CELL.BROWN_COIN:
            case E_CELL.BROWN_MINUS:
            case E_CELL.BROWN_PLUS:
                return E_CELL.BROWN_EMPTY;

            case E_CELL.GREEN_ANIMAL:
            case E_CELL.GREEN_BEE:
            case E_CELL.GREEN_COIN:
            case E_CELL.GREEN_MINUS:
            case E_CELL.GREEN_PLUS:
                return E_CELL.GREEN_EMPTY;

            case E_CELL.PURPLE_ANIMAL:
            case E_CELL.PURPLE_BEE:
            case E_CELL.PURPLE_COIN:
            case E_CELL.PURPLE_MINUS:
            case E_CELL.PURPLE_PLUS:
                return E_CELL.PURPLE_EMPTY;

            case E_CELL.PINK_ANIMAL:
            case E_CELL.PINK_BEE:
            case E_CELL.PINK_COIN:
            case E_CELL.PINK_MINUS:
            case E_CELL.PINK_PLUS:
                return E_CELL.PINK_EMPTY;
        }

        return color;
    }
    
    /// <summary>
    /// Recolours a cell while keeping its kind. For a coloured from, the offset of from above its
    /// colour's base is added to the raw value of to, e.g. if RED_COIN sits k values above
    /// RED_EMPTY, then GetChangedColor(RED_COIN, BLUE_EMPTY) = BLUE_EMPTY + k. This keeps the kind
    /// only when to is a base value and every colour lays out its kinds at the same offsets.
    /// </summary>
    public static E_CELL GetChangedColor(E_CELL _from, E_CELL _to)
    {
        int col_from = (int)_from;
        E_CELL col_to = Util.ToNormalizedColor(_to);

        if ( (int)E_CELL.RED_ANIMAL <= col_from && col_from <= (int)E_CELL.PINK_PLUS)
        {
            if(Util.IsBubbleInk(_from) == true)
            {
                // Ink does not normalize through ToNormalizedColor, so its base comes from
                // InkColor instead.
                var sub = col_from - (int)Util.InkColor(_from);
                return (E_CELL)((int)_to + sub);
            }
            else
            {
                var sub = col_from - (int)ToNormalizedColor(_from);
               return (E_CELL)((int)_to + sub);
            } 
        }

        // Arrows, lightning, star and DELETED keep their own identity whatever the new colour.
        switch(_from)
        {
            case E_CELL.ARROW_DOWN:
            case E_CELL.ARROW_LEFT:
            case E_CELL.ARROW_LEFT_DOWN:
            case E_CELL.ARROW_LEFT_UP:
            case E_CELL.ARROW_RIGHT:
            case E_CELL.ARROW_RIGHT_DOWN:
            case E_CELL.ARROW_RIGHT_UP:

            case E_CELL.LIGHTNING:
            case E_CELL.STAR:
            case E_CELL.DELETED:
                return _from;
        }

        // Every other non-colour kind, such as obstacles or RAINBOW, is replaced by the normalized
        // target colour itself.
        return col_to;
    }

    public static bool IsSameColor(E_CELL color1, E_CELL color2)
    {
        var n_color1 = Util.ToNormalizedColor(color1);
        var n_color2 = Util.ToNormalizedColor(color2);
        return (n_color1 == n_color2);
    }
    /// <summary>
    /// Every kind except DELETED and THORN keeps a combo going.
    /// </summary>
    public static bool IsCombo(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.DELETED: return false;
            case E_CELL.THORN: return false;
        }

        return true;
    }

	/// <summary>
	/// A higher value wins in GetPriorityColor: LIGHTNING 99, arrows 10, plus/minus 9, wood 6, ice
	/// 5. DELETED, animals, coins, RAINBOW and BOMB get 0, and anything unlisted, such as bees,
	/// gets 1. The two switches cover disjoint sets, so their order does not matter.
	/// </summary>
	public static int GetPriority(E_CELL _color)
	{
        switch (_color)
        {
            case Raldevex.E_CELL.LIGHTNING: return 99;
            case E_CELL.ARROW_DOWN: return 10;
            case E_CELL.ARROW_LEFT: return 10;
            case E_CELL.ARROW_LEFT_DOWN: return 10;
            case E_CELL.ARROW_LEFT_UP: return 10;
            case E_CELL.ARROW_RIGHT: return 10;
            case E_CELL.ARROW_RIGHT_DOWN: return 10;
            case E_CELL.ARROW_RIGHT_UP: return 10;
            case E_CELL.YELLOW_MINUS: return 9;
            case E_CELL.YELLOW_PLUS: return 9;
            case E_CELL.RED_MINUS: return 9;
            case E_CELL.RED_PLUS: return 9;
            case E_CELL.GREEN_MINUS: return 9;
            case E_CELL.GREEN_PLUS: return 9;
            case E_CELL.BLUE_MINUS: return 9;
            case E_CELL.BLUE_PLUS: return 9;
            case E_CELL.BROWN_MINUS: return 9;
            case E_CELL.BROWN_PLUS: return 9;
            case E_CELL.PURPLE_MINUS: return 9;
            case E_CELL.PURPLE_PLUS: return 9;
            case E_CELL.PINK_MINUS: return 9;
            case E_CELL.PINK_PLUS: return 9;
            case E_CELL.WOOD: return 6;
            case E_CELL.WOOD_2: return 6;
            case E_CELL.ICE_1: return 5;
        }

        switch (_color)
        {
            case Raldevex.E_CELL.DELETED: return 0;
            case Raldevex.E_CELL.RED_ANIMAL: return 0;
            case Raldevex.E_CELL.YELLOW_COIN: return 0;
            case Raldevex.E_CELL.YELLOW_ANIMAL: return 0;
            case Raldevex.E_CELL.RED_COIN: return 0;
            case Raldevex.E_CELL.BLUE_ANIMAL: return 0;
            case Raldevex.E_CELL.BLUE_COIN: return 0;
            case Raldevex.E_CELL.BROWN_ANIMAL: return 0;
            case Raldevex.E_CELL.BROWN_COIN: return 0;
            case Raldevex.E_CELL.GREEN_ANIMAL: return 0;
            case Raldevex.E_CELL.GREEN_COIN: return 0;
            case Raldevex.E_CELL.PURPLE_ANIMAL: return 0;
            case Raldevex.E_CELL.PURPLE_COIN: return 0;
            case Raldevex.E_CELL.PINK_ANIMAL: return 0;
            case Raldevex.E_CELL.PINK_COIN: return 0;
            case Raldevex.E_CELL.RAINBOW: return 0;
            case Raldevex.E_CELL.BOMB: return 0;
        }

        return 1;
	}
	/// <summary>
	/// Returns color_1 unless color_2 has a strictly higher priority, so ties go to the first
	/// argument. For example, ARROW_LEFT (10) against RED_PLUS (9) returns ARROW_LEFT.
	/// </summary>
	public static E_CELL GetPriorityColor(Raldevex.E_CELL _color_1, Raldevex.E_CELL _color_2)
	{
		if(GetPriority(_color_1) < GetPriority(_color_2) == false)
		{
			return _color_1;
		}
		return _color_2;
	}
	#endregion

#region User Database
    /// <summary>
    /// Plain data on the desktop editors and desktop players, and encrypted data on every other
    /// platform, including mobile.
    /// </summary>
    public static bool IsUseEncryptedData
    {
        get
        {
            if (Application.platform == RuntimePlatform.OSXEditor) return false;
            if (Application.platform == RuntimePlatform.WindowsEditor) return false;

            if (Application.platform == RuntimePlatform.WindowsPlayer) return false;
            if (Application.platform == RuntimePlatform.OSXPlayer) return false;

            return true;
        }
    }
    public static string GetProfileImagePath(string _sns_id) { return Util.GetProfileImagePath(_sns_id, true); }
    /// <summary>
    /// install=true points at the kept image folder and false at its temp subfolder, e.g. id "abc"
    /// -&gt; {persistentDataPath}/image/abc.jpg or {persistentDataPath}/image/temp/abc.jpg.
    /// </summary>
    public static string GetProfileImagePath(string _sns_id, bool _install)
    {
        if (_install == true) return string.Format("{0}/image/{1}.jpg", Application.persistentDataPath, _sns_id);
        return string.Format("{0}/image/temp/{1}.jpg", Application.persistentDataPath, _sns_id);
    }

    public static string GetProfileMetaPath(string _sns_id) { return Util.GetProfileMetaPath(_sns_id, true); }
    /// <summary>
    /// This is the metadata counterpart of GetProfileImagePath and uses the same folder rule with a
    /// .txt extension.
    /// </summary>
    public static string GetProfileMetaPath(string _sns_id, bool _install)
    {
        if (_install == true) return string.Format("{0}/image/{1}.txt", Application.persistentDataPath, _sns_id);
        return string.Format("{0}/image/temp/{1}.txt", Application.persistentDataPath, _sns_id);
    }

    /// <summary>
    /// Looks only at the installed meta file, because the one-argument overload passes
    /// install=true. Its first line is read as UTF-16 text and passed through Decrypt. A missing
    /// file, or any exception while reading or decrypting, yields an empty string; exceptions are
    /// logged.
    /// </summary>
    public static string GetProfileImageUrl(string _sns_id)
    {
        var _metaPath = GetProfileMetaPath(_sns_id);
        if (System.IO.File.Exists(_metaPath) == true)
        {
            try
            {
                UnicodeEncoding _encoding = new UnicodeEncoding();
                using (System.IO.TextReader _reader = new System.IO.StreamReader(_metaPath, _encoding))
                {
                    string _metaUrl = _reader.ReadLine();
                    _metaUrl = Util.Decrypt(_metaUrl);

                    return _metaUrl;
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        return string.Empty;
    }
#endregion

#region StageDatabase
    /// <summary>
    /// Checks the same full path that GetStageFileFullPath builds, so the platform-specific folder
    /// and extension rules apply here too.
    /// </summary>
    public static bool ExistsStageFile(int _episode, int _stage)
    {
        string _fullpath = Util.GetStageFileFullPath(_episode, _stage);

        if (System.IO.File.Exists(_fullpath) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A stage above 0 names a normal stage and 0 or less names an event file, e.g. episode 3,
    /// stage 7 -&gt; "stage_003_07". Desktop editors and players use .txt and every other platform
    /// uses .pak. D3/D2 only pad numbers; episode 1234 still prints all four digits.
    /// </summary>
    public static string GetStageFileName(int _episode, int _stage)
    {
        if(_stage > 0)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor: return string.Format("stage_{0:D3}_{1:D2}.txt", _episode, _stage);
                case RuntimePlatform.WindowsEditor: return string.Format("stage_{0:D3}_{1:D2}.txt", _episode, _stage);

                case RuntimePlatform.WindowsPlayer: return string.Format("stage_{0:D3}_{1:D2}.txt", _episode, _stage);
                case RuntimePlatform.OSXPlayer: return string.Format("stage_{0:D3}_{1:D2}.txt", _episode, _stage);
            }

            return string.Format("stage_{0:D3}_{1:D2}.pak", _episode, _stage);
        }
        else
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor: return string.Format("event_{0:D3}.txt", _episode);
                case RuntimePlatform.WindowsEditor: return string.Format("event_{0:D3}.txt", _episode);

                case RuntimePlatform.WindowsPlayer: return string.Format("event_{0:D3}.txt", _episode);
                case RuntimePlatform.OSXPlayer: return string.Format("event_{0:D3}.txt", _episode);
            }

            return string.Format("event_{0:D3}.pak", _episode);
        }
    }

    /// <summary>
    /// Editors read from Assets/_Export and desktop players from the data folder's Resources. Every
    /// other platform reads from import/ under persistentDataPath. Stages and events go to Database
    /// and weekly_update respectively.
    /// </summary>
    public static string GetStageFileFullPath(int _episode, int _stage)
    {
        string _filename = Util.GetStageFileName(_episode, _stage);
        
        if(_stage > 0)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor: return string.Format("{0}/_Export/Database/{1}", Application.dataPath, _filename);
                case RuntimePlatform.WindowsEditor: return string.Format("{0}/_Export/Database/{1}", Application.dataPath, _filename);

                case RuntimePlatform.WindowsPlayer: return string.Format("{0}/Resources/Database/{1}", Application.dataPath, _filename);
                case RuntimePlatform.OSXPlayer: return string.Format("{0}/Resources/Database/{1}", Application.dataPath, _filename);
            }

            return string.Format("{0}/import/Database/{1}", Application.persistentDataPath, _filename);
        }
        else
        {
            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor: return string.Format("{0}/_Export/weekly_update/{1}", Application.dataPath, _filename);
                case RuntimePlatform.WindowsEditor: return string.Format("{0}/_Export/weekly_update/{1}", Application.dataPath, _filename);

                case RuntimePlatform.WindowsPlayer: return string.Format("{0}/Resources/weekly_update/{1}", Application.dataPath, _filename);
                case RuntimePlatform.OSXPlayer: return string.Format("{0}/Resources/weekly_update/{1}", Application.dataPath, _filename);
            }

            return string.Format("{0}/import/weekly_update/{1}", Application.persistentDataPath, _filename);
        }

    }
#endregion
#region BubbleScore
    /// <summary>
    /// Base score 10. Some kinds score more only when popped (WOOD 100, arrows 200, coins and
    /// plus/minus 100), so they drop for 10. STONE scores 100 only when dropped. Others score the
    /// same either way, e.g. RAINBOW 500, SKELETON 200.
    /// </summary>
    public static int GetBubbleScore(E_CELL _color, bool _is_drop)
    {
        int _score = 10;
        switch (_color)
        {
            case E_CELL.WOOD: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.WOOD_2: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.FIRE: _score = 100; break;
            case E_CELL.JAM: _score = 100; break;
            case E_CELL.STONE: if (_is_drop == true) { _score = 100; } break;

            case E_CELL.ARROW_DOWN: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_LEFT: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_LEFT_DOWN: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_LEFT_UP: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_RIGHT: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_RIGHT_DOWN: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.ARROW_RIGHT_UP: if (_is_drop == false) { _score = 200; } break;

            case E_CELL.THORN: _score = 100; break;

            case E_CELL.SKELETON: _score = 200; break;

            case E_CELL.LIGHTNING: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.STAR: if (_is_drop == false) { _score = 200; } break;

            case E_CELL.RED_ANIMAL: _score = 100; break;
            case E_CELL.YELLOW_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.YELLOW_ANIMAL: _score = 100; break;
            case E_CELL.RED_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BLUE_ANIMAL: _score = 100; break;
            case E_CELL.BLUE_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BROWN_ANIMAL: _score = 100; break;
            case E_CELL.BROWN_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.GREEN_ANIMAL: _score = 100; break;
            case E_CELL.GREEN_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PURPLE_ANIMAL: _score = 100; break;
            case E_CELL.PURPLE_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PINK_ANIMAL: _score = 100; break;
            case E_CELL.PINK_COIN: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.RAINBOW: _score = 500; break;

            case E_CELL.BOMB: _score = 500; break;

            case E_CELL.YELLOW_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.RED_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.GREEN_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BLUE_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BROWN_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PURPLE_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PINK_PLUS: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.YELLOW_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.RED_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.GREEN_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BLUE_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BROWN_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PURPLE_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.PINK_MINUS: if (_is_drop == false) { _score = 100; } break;
        }

        return _score;
    }
    /// <summary>
    /// The first hit of a combo earns nothing extra: combo 1 -&gt; 0, combo 3 -&gt; 200*2 = 400.
    /// Zero or negative combos clamp to 0.
    /// </summary>
    public static int GetBubbleScore_Combo(int _combo)
    {
        return 200 * Mathf.Max(0, _combo - 1);
    }
    /// <summary>
    /// A fixed 100 plus 200 per dropped bubble: 0 -&gt; 100, 5 -&gt; 1100. The 100 applies even
    /// when count is 0.
    /// </summary>
    public static int GetBubbleScore_Drop(int _count)
    {
        return 100 + 200 * _count;
    }
    /// <summary>
    /// Linear in count with no base: 4 -&gt; 1200.
    /// </summary>
    public static int GetBubbleScore_Spray(int _count)
    {
        return 300 * _count;
    }
    /// <summary>
    /// Points for a cell that is changed rather than removed: ICE_1 20, WOOD_2 100, any ink kind
    /// 100, everything else 0.
    /// </summary>
    public static int GetBubbleScore_Modify(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.ICE_1: return 20;
            case E_CELL.WOOD_2: return 100;
        }

        if (IsBubbleInk(_color) == true)
        {
            return 100;
        }

        return 0;
    }
#endregion
#region Bubble Exploding Time
    /// <summary>
    /// Arrows, LIGHTNING and THORN take 1, SKELETON 2, RAINBOW/BOMB/STAR 0.75. Plus and minus kinds
    /// fall through the switch to 1.5, and every other kind defaults to 0.5.
    /// </summary>
    public static float GetBubbleExplodingTime(E_CELL _color)
	{
		switch(_color)
		{
            case E_CELL.ARROW_DOWN: return 1f;
            case E_CELL.ARROW_LEFT: return 1f;
            case E_CELL.ARROW_LEFT_DOWN: return 1f;
            case E_CELL.ARROW_LEFT_UP: return 1f;
            case E_CELL.ARROW_RIGHT: return 1f;
            case E_CELL.ARROW_RIGHT_DOWN: return 1f;
            case E_CELL.ARROW_RIGHT_UP: return 1f;

            case E_CELL.LIGHTNING: return 1f;
            case E_CELL.SKELETON: return 2f;

            case E_CELL.RAINBOW: return 0.75f;
            case E_CELL.BOMB: return 0.75f;
            case E_CELL.STAR: return 0.75f;

            case E_CELL.THORN: return 1f;
		}

        if (IsBubbleMinus(_color) == true)
        {
            return 1.5f;
        }
        else if (IsBubblePlus(_color) == true)
        {
            return 1.5f;
        }
		
		return 0.5f;
	}
#endregion
#region Item
    /// <summary>
    /// Town-screen icon for an item; unlike the in-game table it also covers COIN and uses a
    /// different bomb sprite. Any unlisted item gives an empty name.
    /// </summary>
    public static string GetSpriteName_Town(E_ITEM name_id)
    {
        switch (name_id)
        {
        case E_ITEM.BANANA:		    return "ranking_banana_001";
        case E_ITEM.BOMB:		    return "bubble_bomb_005";
        case E_ITEM.COIN:		    return "coin_002";
        case E_ITEM.GUIDE:		    return "item_icon_part_guid_002";
        case E_ITEM.RAINBOW:		    return "bubble_cameleon_all_002";
        case E_ITEM.SHIELD:		    return "bubble_shield_001";
        case E_ITEM.TELESCOPE:		    return "telescope_001_resize";
        }
        return string.Empty;
    }
    /// <summary>
    /// In-game icon; COIN and any unlisted item return an empty string.
    /// </summary>
    public static string GetSpriteName_Game(E_ITEM name_id)
    {
        switch (name_id)
        {
        case E_ITEM.BANANA:          return "ranking_banana_001";
        case E_ITEM.BOMB:            return "bubble_bomb_001";
        case E_ITEM.GUIDE:           return "item_icon_part_guid_002";
        case E_ITEM.RAINBOW:          return "bubble_cameleon_all_002";
        case E_ITEM.SHIELD:          return "bubble_shield_001";
        case E_ITEM.TELESCOPE:          return "telescope_001_resize";
        }
        return string.Empty;
    }
#endregion


#region UISprite
    /// <summary>
    /// Resizes the widget to the native size of its atlas sprite. A null sprite, or one whose atlas
    /// entry is missing, is left unchanged.
    /// </summary>
    public static void InitSize(UISprite s)
    {
        var _data = (s != null ? s.GetAtlasSprite() : null);
        if (_data != null)
        {
            s.width = _data.width;
            s.height = _data.height;
        }
    }
    public static void InitEffectPos(UnityEngine.Transform effect, UnityEngine.Vector3 _pos) { Util.InitEffectPos(effect, _pos, UnityEngine.Vector3.one); }
    /// <summary>
    /// Positions are authored for a 960-high layout and scaled by GetManualHeight()/960, e.g.
    /// manual height 1137 stretches (0,100,0) to about (0,118.4,0). Scale is applied as given and
    /// not adjusted.
    /// </summary>
    public static void InitEffectPos(UnityEngine.Transform effect, UnityEngine.Vector3 _pos, UnityEngine.Vector3 _scale)
    {
        if (effect != null)
        {
            effect.localPosition = _pos * Util.GetManualHeight() / 960;
            effect.localScale = _scale;
        }
    }
    /// <summary>
    /// Applies the same 960-based scaling as InitEffectPos but returns the vector instead of moving
    /// a transform.
    /// </summary>
    public static UnityEngine.Vector3 ToEffectPos(UnityEngine.Vector3 _pos)
    {
        return _pos * Util.GetManualHeight() / 960;
    }
#endregion

#region Event Title
    /// <summary>
    /// Maps a numeric event type to a localized title. Only type 2 uses the name, which goes
    /// through ToEventTypeID, and a null name there gives the NONE title. Type 3 casts the number
    /// straight to E_EVENT, and unknown types give NONE.
    /// </summary>
    public static string GetEventName(int _type_id, string _event_name)
    {
        switch (_type_id)
        {
        case 0:
            return Util.GetString(E_EVENT.NONE);
        case 1:
            return Util.GetString(E_EVENT.INVITE);
        case 2:
            if (_event_name == null)
            {
                return Util.GetString(E_EVENT.NONE);
            }
            return Util.GetString(Util.ToEventTypeID(_event_name));
        case 3:
            return Util.GetString((Raldevex.E_EVENT)_type_id);
        case 4:
            return Util.GetString(E_EVENT.REVIEW);
        case 5:
            return Util.GetString(E_EVENT.EPISODE);
        case 6:
            return Util.GetString(E_EVENT.FIRST_PURCHASE);
        case 7:
            return Util.GetString(E_EVENT.REVIEW);
        case 8:
            return Util.GetString(E_EVENT.WEEKLY);
        default:
            return Util.GetString(E_EVENT.NONE);
        }
    }
#endregion

#region server message 
    /// <summary>
    /// The language config value picks one translation field of the event table entry, and any
    /// unrecognised value falls back to the KOR field. string.Format with no arguments still parses
    /// the text, so a literal brace in a description must be doubled.
    /// </summary>
    public static string GetString(E_EVENT id)
    {
        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE);
        switch (_config_value)
        {
            case (int)E_LANGUAGE.ENG: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.ENG);
            case (int)E_LANGUAGE.CHN: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.CHN);
            case (int)E_LANGUAGE.JPN: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.JPN);
            case (int)E_LANGUAGE.SP: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.SP);
            case (int)E_LANGUAGE.PT: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.PT);
            default: return string.Format(Raldevex.T_EVENT.LIST.GetAt1(id).Desc.KOR);
        }
    }
    /// <summary>
    /// Uses the same language selection and the same brace rule as the event overload, applied to
    /// the item table.
    /// </summary>
    public static string GetString(E_ITEM id)
    {
        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE);
        switch (_config_value)
        {
            case (int)E_LANGUAGE.ENG: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.ENG);
            case (int)E_LANGUAGE.CHN: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.CHN);
            case (int)E_LANGUAGE.JPN: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.JPN);
            case (int)E_LANGUAGE.SP: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.SP);
            case (int)E_LANGUAGE.PT: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.PT);
            default: return string.Format(Raldevex.T_ITEM.LIST.GetAt1(id).Desc.KOR);
        }
    }
    /// <summary>
    /// A missing message id yields an empty string before any config lookup; otherwise the language
    /// value picks the field, with KOR as the fallback.
    /// </summary>
    public static string GetString(E_MESSAGE id)
    {
        var _message = Raldevex.T_MESSAGE.LIST.GetAt1(id);
        if(_message == null)
        {
            return string.Empty;
        }

        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.UI_CONFIG_TITLE_LANGUAGE);
        {
            switch (_config_value)
            {
            case (int)E_LANGUAGE.ENG: return _message.Desc.ENG;
            case (int)E_LANGUAGE.CHN: return _message.Desc.CHN;
            case (int)E_LANGUAGE.JPN: return _message.Desc.JPN;
            case (int)E_LANGUAGE.SP: return _message.Desc.SP;
            case (int)E_LANGUAGE.PT: return _message.Desc.PT;
            default: return _message.Desc.KOR;
            }
        }
    }
    /// <summary>
    /// Formats a localized template, e.g. "{0} coins" with 5 -&gt; "5 coins". A missing message
    /// formats as an empty string.
    /// </summary>
    public static string GetString(E_MESSAGE id, params object[] args)
    {
        return String.Format(Util.GetString(id), args);
    }
#endregion

#region Mathematic
    /// <summary>
    /// Writes the line through p1 and p2 as A*x + B*y + C = 0, using only x and y. For p1 (0,0) and
    /// p2 (2,2): A = -2, B = 2, C = 0, i.e. y = x. Substituting either point gives 0.
    /// </summary>
    public static void GetLineComponent(UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, out float A, out float B, out float C)
    {
	    A = (p1.y - p2.y);
	    B = (-p1.x + p2.x);
	    C = (p1.x * p2.y) - (p1.y * p2.x);
    }
    /// <summary>
    /// Builds the perpendicular through pos by turning the normal (A1,B1) into (-B1,A1) and solving
    /// C2 so that pos lies on the line. For y = x and pos (1,3): A2 = -2, B2 = -2, C2 = 8, i.e. x +
    /// y = 4. C1 is not needed.
    /// </summary>
    public static void GetCrossLine(UnityEngine.Vector3 pos, float A1, float B1, float C1, out float A2, out float B2, out float C2)
    {
	    A2 = -B1;
	    B2 = A1;
	    C2 = B1 * pos.x - A1 * pos.y;
    }
    /// <summary>
    /// Intersects two lines by Cramer's rule. With the two lines above: x = 16/8 = 2 and y = -16/-8
    /// = 2, giving (2,2). The lines must not be parallel, because their denominators are then zero.
    /// </summary>
    public static void GetCrossPoint(float A1, float B1, float C1, float A2, float B2, float C2, out float x, out float y)
    {
	    x = (-B2 * C1 + B1 * C2) / (A1 * B2 - A2 * B1);
	    y = (-A2 * C1 + A1 * C2) / (A2 * B1 - A1 * B2);
    }
#endregion
    /// <summary>
    /// Removes every character other than ASCII letters, digits and the Hangul range in the class,
    /// e.g. "a b!1" -&gt; "ab1". Null input becomes an empty string through SafeString.
    /// </summary>
    public static string DispatchString(string _input)
    {
        return Regex.Replace(Util.SafeString(_input), "[^a-zA-Z0-9ㄱ-힣]", string.Empty);
    }
    public static string SafeString(string _value)
    {
        return (_value != null ? _value : string.Empty);
    }

    /// <summary>
    /// Scales texture by bilinear sampling of the source
    /// </summary>
    /// <param name="source">Source.</param>
    /// <param name="targetWidth">Target width.</param>
    /// <param name="targetHeight">Target height.</param>
    public static UnityEngine.Texture2D ScaleTexture(UnityEngine.Texture2D source, int targetWidth, int targetHeight) {
        // The result is created with mipmaps; only level 0 is filled here.
        UnityEngine.Texture2D result = new UnityEngine.Texture2D(targetWidth, targetHeight, source.format, true);

        UnityEngine.Color[] rpixels = result.GetPixels(0);
        // The source dimensions cancel, leaving 1/targetWidth and 1/targetHeight as normalized
        // steps. For a target width of 4, u runs 0, 0.25, 0.5 and 0.75.
        float incX = (1.0f / (float) source.width) * ((float)source.width / (float)targetWidth);
        float incY = (1.0f / (float) source.height) * ((float)source.height / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++) {
            // Walks the flat pixel array row by row: px % targetWidth gives the column and px /
            // targetWidth the row. Each sample interpolates the source at those normalized
            // coordinates.
            rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth),
                                                  incY*Mathf.Floor(px/targetWidth));
        }
        result.SetPixels(rpixels,0);
        // SetPixels changes only the CPU copy; Apply uploads the pixels so the texture shows the
        // scaled image.
        result.Apply();
        return result;
    }

    public static void UpdateFonts(UnityEngine.MonoBehaviour _obj)
    {
    }

	/// <summary>
	/// Uses the current culture's calendar, week rule and first weekday, after shifting the time
	/// back one day, so the first day of each week is counted with the week before. The key is
	/// year*100 + week, e.g. week 5 of year Y -&gt; Y*100 + 5, so keys sort in time order within
	/// and across years.
	/// </summary>
	public static int GetWeekNumber(System.DateTime _time)
	{
        System.Globalization.DateTimeFormatInfo _info = System.Globalization.DateTimeFormatInfo.CurrentInfo;
		System.Globalization.Calendar _calendar = _info.Calendar;
		DateTime _adjusted = _time - System.TimeSpan.FromDays(1);

		int _calendar_year = _calendar.GetYear(_adjusted);
		int _weekid = (_calendar_year*100) + _calendar.GetWeekOfYear(_adjusted, _info.CalendarWeekRule, _info.FirstDayOfWeek);
		return _weekid;
	}

    #region encryptor decryptor helper
        /// <summary>
        /// Encodes the text as UTF-8 and then as Base64 through the static encoding field;
        /// Base64Decode reverses both steps.
        /// </summary>
        public static string Base64Encode(string src)
        {
            byte[] bytes = encoding.GetBytes(src);

            return System.Convert.ToBase64String(bytes);
        }
        public static string Base64Decode(string src)
        {
            byte[] bytes = System.Convert.FromBase64String(src);
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// These are the only shared state in the class and are created once before any static
        /// member of Util is first used.
        /// </summary>
        static System.Text.Encoding encoding = new System.Text.UTF8Encoding();
        static Raldevex.Encrypt.DES ms_encrypt = new Raldevex.Encrypt.DES();

        /// <summary>
        /// Both directions go through the one shared ms_encrypt instance, so data written with
        /// Encrypt here can be read back with Decrypt, as GetProfileImageUrl does for meta files.
        /// </summary>
        public static string Encrypt(string _value)
        {
            return Util.ms_encrypt.Encrypt(_value);
        }
        public static string Decrypt(string _value)
        {
            return Util.ms_encrypt.Decrypt(_value);
        }




        static string cipher_chars = "gxwM5IT4eucXDO0m8rqFaifCPWdsSH3YljBvEztV=ZUpnQR6192-KyJGNb7oLAhk";
        static string plain_chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890=-abcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// Base64-encodes the data and then substitutes each character that appears in plain_chars
        /// with the character at the same index in cipher_chars. Characters outside plain_chars,
        /// such as '+' and '/', pass through unchanged. The substituted text is then Base64-encoded
        /// again.
        /// </summary>
        static public string enc(string data)
        {
            char[] datachar = Base64Encode(data).ToCharArray();
            char[] plain = plain_chars.ToCharArray();
            char[] cipher = cipher_chars.ToCharArray();
            for (int index = 0; index < datachar.Length; index++)
            {
                // A linear search for each character, with break so that a character already
                // replaced is not matched again later in the same scan.
                for (int k = 0; k < plain.Length; k++)
                {
                    if (datachar[index] == plain[k])
                    {
                        datachar[index] = cipher[k];
                        break;
                    }
                }
            }

            return Base64Encode(new string(datachar));
        }
    #endregion
}
