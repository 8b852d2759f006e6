using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Raldevex;

public class Util
{
#region Platform
    public static bool is_mobile
    {
        get { return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer); }
    }
#endregion
#region Layer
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
    public static Raldevex.E_STORE ToProductTypeID(string _product_id)
    {
        E_STORE _type_id = E_STORE.STORE_CASH_1000;
        if(_product_id.EndsWith("cash_1000")){
            _type_id = E_STORE.STORE_CASH_1000;
        }
        else if(_product_id.EndsWith("cash_5000")){
            _type_id = E_STORE.STORE_CASH_5000;
        }
        else if(_product_id.EndsWith("cash_10000")){
            _type_id = E_STORE.STORE_CASH_10000;
        }
        else if(_product_id.EndsWith("cash_20000")){
            _type_id = E_STORE.STORE_CASH_20000;
        }
        else if(_product_id.EndsWith("cash_50000")){
            _type_id = E_STORE.STORE_CASH_50000;
        }

        return _type_id;
    }
    public static string ToProductID(E_STORE _type_id)
    {
        switch(_type_id)
        {
        case E_STORE.STORE_CASH_1000: return Application.platform == RuntimePlatform.Android ? "cash_1000" : "com.torravo.jungle.cash_1000";
        case E_STORE.STORE_CASH_5000: return Application.platform == RuntimePlatform.Android ? "cash_5000" : "com.torravo.jungle.cash_5000";
        case E_STORE.STORE_CASH_10000: return Application.platform == RuntimePlatform.Android ? "cash_10000" : "com.torravo.jungle.cash_10000";
        case E_STORE.STORE_CASH_20000: return Application.platform == RuntimePlatform.Android ? "cash_20000" : "com.torravo.jungle.cash_20000";
        case E_STORE.STORE_CASH_50000: return Application.platform == RuntimePlatform.Android ? "cash_50000" : "com.torravo.jungle.cash_50000";
        default: return string.Empty;
        }
    }
    public static Raldevex.E_EVENT ToEventTypeID(string _type_name)
    {
        if(_type_name.Equals("fb_like")) return E_EVENT.E_EVENT_FACEBOOK_LIKE;
        if(_type_name.Equals("fb_scrap")) return E_EVENT.E_EVENT_FACEBOOK_SCRAP;
        if(_type_name.Equals("review")) return E_EVENT.E_EVENT_REVIEW;
        if(_type_name.Equals("one_plus_one")) return E_EVENT.E_EVENT_ONE_PLUS_ONE;
        if(_type_name.Equals("first_purchase")) return E_EVENT.E_EVENT_FIRST_PURCHASE;
        if(_type_name.Equals("invite")) return E_EVENT.E_EVENT_INVITE;
        if(_type_name.Equals("episode")) return E_EVENT.E_EVENT_EPISODE;
        if(_type_name.Equals("coupon_hungry")) return E_EVENT.E_EVENT_COUPON_HUNGRY;
        if(_type_name.Equals("coupon_jcg")) return E_EVENT.E_EVENT_COUPON_JCG;
        if(_type_name.Equals("coupon_ytop10")) return E_EVENT.E_EVENT_COUPON_YTOP10;
        if(_type_name.Equals("link_ytop")) return E_EVENT.E_EVENT_LINK_YTOP;
        if(_type_name.Equals("weekly_boss")) return E_EVENT.E_EVENT_BOSS;
        if(_type_name.Equals("welcome")) return E_EVENT.E_EVENT_WELCOME;
        if(_type_name.Equals("apple_review")) return E_EVENT.E_EVENT_APPLE_REVIEW;

        return E_EVENT.E_EVENT_NONE;
    }
    public static string ToEventImageName(Raldevex.E_EVENT _type_id, bool _is_banner)
    {
        switch(_type_id)
        {
            case E_EVENT.E_EVENT_EPISODE: return _is_banner ? "event_banner_episode.png" : "event_page_episode.png";
            case E_EVENT.E_EVENT_INVITE: return _is_banner ? "event_banner_inivite.png" : "event_page_invite.png";
            case E_EVENT.E_EVENT_REVIEW: return _is_banner ? "event_banner_review.png" : "event_page_review.png";
            case E_EVENT.E_EVENT_FIRST_PURCHASE: return _is_banner ? "event_banner_first_purchase.png" : "event_page_first_purchase.png";
            case E_EVENT.E_EVENT_FACEBOOK_LIKE: return _is_banner ? "event_banner_fb_like.png" : "event_page_fb_like.png";
            case E_EVENT.E_EVENT_FACEBOOK_SCRAP: return _is_banner ? "event_banner_fb_scrap.png" : "event_page_fb_scrap.png";
            case E_EVENT.E_EVENT_ONE_PLUS_ONE: return _is_banner ? "event_banner_one_plus_one.png" : "event_page_one_plus_one.png";
            case E_EVENT.E_EVENT_COUPON_JCG: return _is_banner ? "_coupon_jcg.png" : "";
            case E_EVENT.E_EVENT_COUPON_YTOP10: return _is_banner ? "_coupon_ytop.png" : "";
            case E_EVENT.E_EVENT_COUPON_HUNGRY: return _is_banner ? "_coupon_hungry.png" : "";
            case E_EVENT.E_EVENT_LINK_YTOP: return _is_banner ? "_link_ytop.png" : "";
        }

        return string.Empty;
    }

    public static int MakeKey_SaveData(int _episode, int _stage)
    {
        return (_episode * 100 + _stage);
    }
    public static int MakeKey(int row, int col) { return row*1000 + col; }
    public static int MakeRow(int key) { return key/1000; }
    public static int MakeCol(int key) { return key%1000; }
#endregion

#region Sprite
    public static void SetColor(UISprite s, E_CELL clr)
    {
        Util.SetColor(s, clr, false);
    }
    public static void SetColor(UISprite s, E_CELL clr, bool is_pressed)
    {
        bool _is_cell = Information.Instance.GetConfigValue(Raldevex.E_MESSAGE.BUBBLE_NORMAL_COLOR) != 0;
        Util.SetColor(s, clr, is_pressed, _is_cell);
    }
    public static void SetColor(UISprite s, E_CELL clr, bool is_pressed, bool origin_color)
    {
        s.enabled = true;
        switch (clr)
        {
        case E_CELL.PAINT_BUBBLE: s.spriteName = "bubble_empty_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEAR: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_bear_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_bee_002"; break;
        case E_CELL.MOVE_BUBBLE_COIN: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "bubble_coin_bear_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "paint_bubble_bear_part_002"; break;
		case E_CELL.BUBBLE_BASE: s.spriteName = !origin_color ? "bubble_color_blind_mode_bear_002" : "bubble_64x64_002"; break;
        case E_CELL.MOVE_BUBBLE_MINUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "minus_bubble_move_bear_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS: s.spriteName = is_pressed ? "bubble_color_blind_mode_bear_002" : "plus_bubble_move_bear_001"; break;

        case E_CELL.MOVE_BUBBLE_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_bird_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_bee_001"; break;
        case E_CELL.MOVE_BUBBLE_COIN_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "bubble_coin_bird_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "paint_bubble_bird_part_002"; break;
		case E_CELL.BUBBLE_BASE_BIRD: s.spriteName = !origin_color ? "bubble_color_blind_mode_bird_002" : "bubble_64x64_001"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "minus_bubble_move_bird_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_BIRD: s.spriteName = is_pressed ? "bubble_color_blind_mode_bird_002" : "plus_bubble_move_bird_001"; break;

        case E_CELL.MOVE_BUBBLE_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_crocodile_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_bee_006"; break;
        case E_CELL.MOVE_BUBBLE_COIN_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "bubble_coin_crocodile_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "paint_bubble_crocodile_part_002"; break;
		case E_CELL.BUBBLE_BASE_CROCODILE: s.spriteName = !origin_color ? "bubble_color_blind_mode_crocodile_002" : "bubble_64x64_006"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "minus_bubble_move_crocodile_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_CROCODILE: s.spriteName = is_pressed ? "bubble_color_blind_mode_crocodile_002" : "plus_bubble_move_crocodile_001"; break;

        case E_CELL.MOVE_BUBBLE_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_elephant_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_bee_003"; break;
        case E_CELL.MOVE_BUBBLE_COIN_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "bubble_coin_elephant_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "paint_bubble_elephant_part_002"; break;
		case E_CELL.BUBBLE_BASE_ELEPHANT: s.spriteName = !origin_color ? "bubble_color_blind_mode_elephant_002" : "bubble_64x64_003"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "minus_bubble_move_elephant_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_ELEPHANT: s.spriteName = is_pressed ? "bubble_color_blind_mode_elephant_002" : "plus_bubble_move_elephant_001"; break;

        case E_CELL.MOVE_BUBBLE_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_monkey_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_bee_005"; break;
        case E_CELL.MOVE_BUBBLE_COIN_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "bubble_coin_monkey_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "paint_bubble_monkey_part_002"; break;
		case E_CELL.BUBBLE_BASE_MONKEY: s.spriteName = !origin_color ? "bubble_color_blind_mode_monkey_002" : "bubble_64x64_005"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "minus_bubble_move_monkey_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_MONKEY: s.spriteName = is_pressed ? "bubble_color_blind_mode_monkey_002" : "plus_bubble_move_monkey_001"; break;

        case E_CELL.MOVE_BUBBLE_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_pig_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_bee_007"; break;
        case E_CELL.MOVE_BUBBLE_COIN_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "bubble_coin_pig_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "paint_bubble_pig_part_002"; break;
		case E_CELL.BUBBLE_BASE_PIG: s.spriteName = !origin_color ? "bubble_color_blind_mode_pig_002" : "bubble_64x64_004"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "minus_bubble_move_pig_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_PIG: s.spriteName = is_pressed ? "bubble_color_blind_mode_pig_002" : "plus_bubble_move_pig_001"; break;

        case E_CELL.MOVE_BUBBLE_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_tree_squirrel_001_01"; break;
        case E_CELL.MOVE_BUBBLE_BEE_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_bee_007"; break;
        case E_CELL.MOVE_BUBBLE_COIN_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "bubble_coin_squrriel_001"; break;
		case E_CELL.BUBBLE_RUN_ISLAND_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "paint_bubble_squirrel_part_002"; break;
		case E_CELL.BUBBLE_BASE_SQUIRREL: s.spriteName = !origin_color ? "bubble_color_blind_mode_squirrel_002" : "bubble_64x64_007"; break;
        case E_CELL.MOVE_BUBBLE_MINUS_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "minus_bubble_move_squirrel_001"; break;
        case E_CELL.MOVE_BUBBLE_PLUS_SQUIRREL: s.spriteName = is_pressed ? "bubble_color_blind_mode_squirrel_002" : "plus_bubble_move_squirrel_001"; break;

        case E_CELL.MOVE_BUBBLE_LOCK_DOWN_ARROW: s.spriteName = "bubble_down_arrow_001_01"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_LEFT_ARROW: s.spriteName = "bubble_left_arrow_001_01"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_LEFTDOWN_ARROW: s.spriteName = "bubble_left_arrow_down"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_RIGHT_ARROW: s.spriteName = "bubble_right_arrow_001_01"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_RIGHTDOWN_ARROW: s.spriteName = "bubble_right_arrow_down"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_LEFTUP_ARROW: s.spriteName = "bubble_left_arrow_up"; break;
        case E_CELL.MOVE_BUBBLE_LOCK_RIGHTUP_ARROW: s.spriteName = "bubble_right_arrow_up"; break;

        case E_CELL.BUBBLE_BOMB: s.spriteName = "bubble_bomb_001"; break;
        case E_CELL.BUBBLE_BOMB_FINAL: s.spriteName = "bubble_fire_002"; break;
        case E_CELL.BUBBLE_LIGHTNING: s.spriteName = "bubble_jam_002"; break;
        case E_CELL.BUBBLE_LIGHTNING_BOLT: s.spriteName = "bubble_lightning_004"; break;
        case E_CELL.BUBBLE_FIRE: s.spriteName = "bubble_fire_001"; break;
        case E_CELL.BUBBLE_SMOG: s.spriteName = "bubble_smog_001"; break;
        case E_CELL.BUBBLE_ICE: s.spriteName = "bubble_frozen_003"; break;
        case E_CELL.BUBBLE_SKULL: s.spriteName = "bubble_skull_003"; break;
        case E_CELL.BUBBLE_STAR: s.spriteName = "bubble_star_001"; break;
        case E_CELL.BUBBLE_STONE_1: s.spriteName = "stone_001"; break;
        case E_CELL.BUBBLE_STONE_2: s.spriteName = "stone_002"; break;
        case E_CELL.BUBBLE_STONE: s.spriteName = "bubble_steel_64x64_001"; break;
        case E_CELL.BUBBLE_NEEDLE: s.spriteName = "bubble_needle_003"; break;

        case E_CELL.BUBBLE_IRON_WINDOW: s.spriteName = "bubble_iron_window_002"; break;
        case E_CELL.BUBBLE_IRON_WINDOW_SKULL: s.spriteName = "bubble_iron_window_002_02"; break;

        case E_CELL.RANDOM_NORMAL_ANIMAL: s.spriteName = "bubble_cameleon_all_002"; break;
        default: Debug.Log(clr); s.enabled = false; break;
        }
    }
#endregion
#region Color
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
    public static bool IsCrossLeftDown(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberSlash(from_r, from_c);
        var dest_number = _GetNumberSlash(dest_r, dest_c);

        if (from_r >= dest_r)
            return false;

        return (from_number == dest_number);
    }
    public static bool IsCrossRightDown(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberBackSlash(from_r, from_c);
        var dest_number = _GetNumberBackSlash(dest_r, dest_c);

        if (from_r >= dest_r)
            return false;

        return (from_number == dest_number);
    }

    public static bool IsCrossLeftUp(int from_r, int from_c, int dest_r, int dest_c)
    {
        var from_number = _GetNumberSlash(from_r, from_c);
        var dest_number = _GetNumberSlash(dest_r, dest_c);

        if (from_r <= dest_r)
            return false;

        return (from_number == dest_number);
    }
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
	public static bool IsBubbleAnimal(E_CELL _color)
	{
		switch (_color)
		{
            case E_CELL.MOVE_BUBBLE_BIRD: return true;
            case E_CELL.MOVE_BUBBLE_BEAR: return true;
            case E_CELL.MOVE_BUBBLE_CROCODILE: return true;
            case E_CELL.MOVE_BUBBLE_ELEPHANT: return true;
            case E_CELL.MOVE_BUBBLE_MONKEY: return true;
            case E_CELL.MOVE_BUBBLE_SQUIRREL: return true;
            case E_CELL.MOVE_BUBBLE_PIG: return true;
        }
        
        return false;
	}
    public static bool IsBubbleBee(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.MOVE_BUBBLE_BEE_BIRD: return true;
            case E_CELL.MOVE_BUBBLE_BEE: return true;
            case E_CELL.MOVE_BUBBLE_BEE_CROCODILE: return true;
            case E_CELL.MOVE_BUBBLE_BEE_ELEPHANT: return true;
            case E_CELL.MOVE_BUBBLE_BEE_MONKEY: return true;
            case E_CELL.MOVE_BUBBLE_BEE_SQUIRREL: return true;
            case E_CELL.MOVE_BUBBLE_BEE_PIG: return true;
        }

        return false;
    }
    public static bool IsBubbleNormal(E_CELL _color)
    {
        int c = (int)_color;
        if((int)E_CELL.MOVE_BUBBLE_BIRD <= c && c <= (int)E_CELL.MOVE_BUBBLE_PLUS_PIG)
        {
            if(IsBubbleInk(_color) == true)
            {
                return false;
            }

            return true;
        }

        return false;
    }
    public static bool IsBubbleItem(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.RANDOM_NORMAL_ANIMAL: return true;
            case E_CELL.BUBBLE_BOMB: return true;
        }

        return false;
    }
    public static bool IsBubbleCoin(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.MOVE_BUBBLE_COIN_BIRD: return true;
            case E_CELL.MOVE_BUBBLE_COIN: return true;
            case E_CELL.MOVE_BUBBLE_COIN_CROCODILE: return true;
            case E_CELL.MOVE_BUBBLE_COIN_ELEPHANT: return true;
            case E_CELL.MOVE_BUBBLE_COIN_MONKEY: return true;
            case E_CELL.MOVE_BUBBLE_COIN_SQUIRREL: return true;
            case E_CELL.MOVE_BUBBLE_COIN_PIG: return true;
        }

        return false;
    }
    public static bool IsBubbleImmune_Jam(E_CELL _color)
    {
        if(IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.BUBBLE_FIRE: return true;
            case E_CELL.BUBBLE_LIGHTNING: return true;
            case E_CELL.BUBBLE_STONE: return true;
        }

		return false;
    }
    public static bool IsBubbleImmune_Fire(E_CELL _color)
    {
        if (IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.BUBBLE_FIRE: return true;
            case E_CELL.BUBBLE_LIGHTNING: return true;
            case E_CELL.BUBBLE_STONE: return true;
            case E_CELL.BUBBLE_STONE_1: return true;
        }

        return false;
    }
    public static bool IsBubbleImmune_Ink(E_CELL _color)
    {
        if (IsBubbleAnimal(_color) == true)
        {
            return true;
        }

        switch (_color)
        {
            case E_CELL.BUBBLE_STAR: return true;
            case E_CELL.BUBBLE_STONE: return true;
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
            case E_CELL.BUBBLE_RUN_ISLAND_BIRD: return true;
            case E_CELL.BUBBLE_RUN_ISLAND: return true;
            case E_CELL.BUBBLE_RUN_ISLAND_ELEPHANT: return true;
            case E_CELL.BUBBLE_RUN_ISLAND_MONKEY: return true;
            case E_CELL.BUBBLE_RUN_ISLAND_CROCODILE: return true;
            case E_CELL.BUBBLE_RUN_ISLAND_SQUIRREL: return true;
            case E_CELL.BUBBLE_RUN_ISLAND_PIG: return true;
        }

        return false;
    }
    public static bool IsBubblePlus(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.MOVE_BUBBLE_PLUS_BIRD: return true;
            case E_CELL.MOVE_BUBBLE_PLUS: return true;
            case E_CELL.MOVE_BUBBLE_PLUS_CROCODILE: return true;
            case E_CELL.MOVE_BUBBLE_PLUS_ELEPHANT: return true;
            case E_CELL.MOVE_BUBBLE_PLUS_MONKEY: return true;
            case E_CELL.MOVE_BUBBLE_PLUS_SQUIRREL: return true;
            case E_CELL.MOVE_BUBBLE_PLUS_PIG: return true;
        }

        return false;
    }
	public static bool IsBubbleMinus(E_CELL _color)
	{
		switch(_color)
		{
            case E_CELL.MOVE_BUBBLE_MINUS_BIRD: return true;
            case E_CELL.MOVE_BUBBLE_MINUS: return true;
            case E_CELL.MOVE_BUBBLE_MINUS_CROCODILE: return true;
            case E_CELL.MOVE_BUBBLE_MINUS_ELEPHANT: return true;
            case E_CELL.MOVE_BUBBLE_MINUS_MONKEY: return true;
            case E_CELL.MOVE_BUBBLE_MINUS_SQUIRREL: return true;
            case E_CELL.MOVE_BUBBLE_MINUS_PIG: return true;
        }

        return false;
	}

    public static E_CELL InkColor(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.BUBBLE_RUN_ISLAND_BIRD: return E_CELL.BUBBLE_BASE_BIRD;
            case E_CELL.BUBBLE_RUN_ISLAND: return E_CELL.BUBBLE_BASE;
            case E_CELL.BUBBLE_RUN_ISLAND_ELEPHANT: return E_CELL.BUBBLE_BASE_ELEPHANT;
            case E_CELL.BUBBLE_RUN_ISLAND_MONKEY: return E_CELL.BUBBLE_BASE_MONKEY;
            case E_CELL.BUBBLE_RUN_ISLAND_CROCODILE: return E_CELL.BUBBLE_BASE_CROCODILE;
            case E_CELL.BUBBLE_RUN_ISLAND_SQUIRREL: return E_CELL.BUBBLE_BASE_SQUIRREL;
            case E_CELL.BUBBLE_RUN_ISLAND_PIG: return E_CELL.BUBBLE_BASE_PIG;
        }

        return E_CELL.NONE;
    }

    public static E_CELL ToNormalizedColor(E_CELL color)
    {
        switch(color)
        {
            case E_CELL.MOVE_BUBBLE_BEAR:
            case E_CELL.MOVE_BUBBLE_BEE:
            case E_CELL.MOVE_BUBBLE_COIN:
            case E_CELL.MOVE_BUBBLE_MINUS:
            case E_CELL.MOVE_BUBBLE_PLUS:
                return E_CELL.BUBBLE_BASE;

            case E_CELL.MOVE_BUBBLE_BIRD:
            case E_CELL.MOVE_BUBBLE_BEE_BIRD:
            case E_CELL.MOVE_BUBBLE_COIN_BIRD:
            case E_CELL.MOVE_BUBBLE_MINUS_BIRD:
            case E_CELL.MOVE_BUBBLE_PLUS_BIRD:
                return E_CELL.BUBBLE_BASE_BIRD;

            case E_CELL.MOVE_BUBBLE_ELEPHANT:
            case E_CELL.MOVE_BUBBLE_BEE_ELEPHANT:
            case E_CELL.MOVE_BUBBLE_COIN_ELEPHANT:
            case E_CELL.MOVE_BUBBLE_MINUS_ELEPHANT:
            case E_CELL.MOVE_BUBBLE_PLUS_ELEPHANT:
                return E_CELL.BUBBLE_BASE_ELEPHANT;

            case E_CELL.MOVE_BUBBLE_MONKEY:
            case E_CELL.MOVE_BUBBLE_BEE_MONKEY:
            case E_CELL.MOVE_BUBBLE_COIN_MONKEY:
            case E_CELL.MOVE_BUBBLE_MINUS_MONKEY:
            case E_CELL.MOVE_BUBBLE_PLUS_MONKEY:
                return E_CELL.BUBBLE_BASE_MONKEY;

            case E_CELL.MOVE_BUBBLE_CROCODILE:
            case E_CELL.MOVE_BUBBLE_BEE_CROCODILE:
            case E_CELL.MOVE_BUBBLE_COIN_CROCODILE:
            case E_CELL.MOVE_BUBBLE_MINUS_CROCODILE:
            case E_CELL.MOVE_BUBBLE_PLUS_CROCODILE:
                return E_CELL.BUBBLE_BASE_CROCODILE;

            case E_CELL.MOVE_BUBBLE_SQUIRREL:
            case E_CELL.MOVE_BUBBLE_BEE_SQUIRREL:
            case E_CELL.MOVE_BUBBLE_COIN_SQUIRREL:
            case E_CELL.MOVE_BUBBLE_MINUS_SQUIRREL:
            case E_CELL.MOVE_BUBBLE_PLUS_SQUIRREL:
                return E_CELL.BUBBLE_BASE_SQUIRREL;

            case E_CELL.MOVE_BUBBLE_PIG:
            case E_CELL.MOVE_BUBBLE_BEE_PIG:
            case E_CELL.MOVE_BUBBLE_COIN_PIG:
            case E_CELL.MOVE_BUBBLE_MINUS_PIG:
            case E_CELL.MOVE_BUBBLE_PLUS_PIG:
                return E_CELL.BUBBLE_BASE_PIG;
        }

        return color;
    }
    
    public static E_CELL GetChangedColor(E_CELL _from, E_CELL _to)
    {
        int col_from = (int)_from;
        E_CELL col_to = Util.ToNormalizedColor(_to);

        if ( (int)E_CELL.MOVE_BUBBLE_BIRD <= col_from && col_from <= (int)E_CELL.MOVE_BUBBLE_PLUS_PIG)
        {
            if(Util.IsBubbleInk(_from) == true)
            {
                var sub = col_from - (int)Util.InkColor(_from);
                return (E_CELL)((int)_to + sub);
            }
            else
            {
                var sub = col_from - (int)ToNormalizedColor(_from);
               return (E_CELL)((int)_to + sub);
            } 
        }

        switch(_from)
        {
            case E_CELL.MOVE_BUBBLE_LOCK_DOWN_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_LEFT_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTDOWN_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTUP_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHT_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTDOWN_ARROW:
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTUP_ARROW:

            case E_CELL.BUBBLE_LIGHTNING_BOLT:
            case E_CELL.BUBBLE_STAR:
            case E_CELL.NONE:
                return _from;
        }

        return col_to;
    }

    public static bool IsSameColor(E_CELL color1, E_CELL color2)
    {
        var n_color1 = Util.ToNormalizedColor(color1);
        var n_color2 = Util.ToNormalizedColor(color2);
        return (n_color1 == n_color2);
    }
    public static bool IsCombo(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.NONE: return false;
            case E_CELL.BUBBLE_NEEDLE: return false;
        }

        return true;
    }

	public static int GetPriority(E_CELL _color)
	{
        switch (_color)
        {
            case Raldevex.E_CELL.BUBBLE_LIGHTNING_BOLT: return 99;
            case E_CELL.MOVE_BUBBLE_LOCK_DOWN_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFT_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTDOWN_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTUP_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHT_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTDOWN_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTUP_ARROW: return 10;
            case E_CELL.MOVE_BUBBLE_MINUS: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_BIRD: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_BIRD: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_CROCODILE: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_CROCODILE: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_ELEPHANT: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_ELEPHANT: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_MONKEY: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_MONKEY: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_SQUIRREL: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_SQUIRREL: return 9;
            case E_CELL.MOVE_BUBBLE_MINUS_PIG: return 9;
            case E_CELL.MOVE_BUBBLE_PLUS_PIG: return 9;
            case E_CELL.BUBBLE_IRON_WINDOW: return 6;
            case E_CELL.BUBBLE_IRON_WINDOW_SKULL: return 6;
            case E_CELL.BUBBLE_ICE: return 5;
        }

        switch (_color)
        {
            case Raldevex.E_CELL.NONE: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_BIRD: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_BEAR: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_BIRD: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_ELEPHANT: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_ELEPHANT: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_MONKEY: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_MONKEY: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_CROCODILE: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_CROCODILE: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_SQUIRREL: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_SQUIRREL: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_PIG: return 0;
            case Raldevex.E_CELL.MOVE_BUBBLE_COIN_PIG: return 0;
            case Raldevex.E_CELL.RANDOM_NORMAL_ANIMAL: return 0;
            case Raldevex.E_CELL.BUBBLE_BOMB: return 0;
        }

        return 1;
	}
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
    public static string GetProfileImagePath(string _sns_id, bool _install)
    {
        if (_install == true) return string.Format("{0}/image/{1}.jpg", Application.persistentDataPath, _sns_id);
        return string.Format("{0}/image/temp/{1}.jpg", Application.persistentDataPath, _sns_id);
    }

    public static string GetProfileMetaPath(string _sns_id) { return Util.GetProfileMetaPath(_sns_id, true); }
    public static string GetProfileMetaPath(string _sns_id, bool _install)
    {
        if (_install == true) return string.Format("{0}/image/{1}.txt", Application.persistentDataPath, _sns_id);
        return string.Format("{0}/image/temp/{1}.txt", Application.persistentDataPath, _sns_id);
    }

    public static string GetProfileImageUrl(string _sns_id)
    {
        var _metaPath = GetProfileMetaPath(_sns_id);
        if (System.IO.File.Exists(_metaPath) == true)
        {
            try
            {
                UnicodeEncoding _encoding = new UnicodeEncoding();
                System.IO.TextReader _reader = new System.IO.StreamReader(_metaPath, _encoding);

                string _metaUrl = _reader.ReadLine();
                _metaUrl = Util.Decrypt(_metaUrl);

                _reader.Close();

                return _metaUrl;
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
    public static bool ExistsStageFile(int _episode, int _stage)
    {
        string _fullpath = Util.GetStageFileFullPath(_episode, _stage);

        if (System.IO.File.Exists(_fullpath) == true)
        {
            return true;
        }

        return false;
    }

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
    public static int GetBubbleScore(E_CELL _color, bool _is_drop)
    {
        int _score = 10;
        switch (_color)
        {
            case E_CELL.BUBBLE_IRON_WINDOW: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.BUBBLE_IRON_WINDOW_SKULL: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.BUBBLE_FIRE: _score = 100; break;
            case E_CELL.BUBBLE_LIGHTNING: _score = 100; break;
            case E_CELL.BUBBLE_STONE_1: if (_is_drop == true) { _score = 100; } break;

            case E_CELL.MOVE_BUBBLE_LOCK_DOWN_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFT_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTDOWN_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTUP_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHT_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTDOWN_ARROW: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTUP_ARROW: if (_is_drop == false) { _score = 200; } break;

            case E_CELL.BUBBLE_NEEDLE: _score = 100; break;

            case E_CELL.BUBBLE_SKULL: _score = 200; break;

            case E_CELL.BUBBLE_LIGHTNING_BOLT: if (_is_drop == false) { _score = 200; } break;
            case E_CELL.BUBBLE_STAR: if (_is_drop == false) { _score = 200; } break;

            case E_CELL.MOVE_BUBBLE_BIRD: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_BEAR: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_BIRD: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_ELEPHANT: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_ELEPHANT: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MONKEY: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_MONKEY: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_CROCODILE: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_CROCODILE: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_SQUIRREL: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_SQUIRREL: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PIG: _score = 100; break;
            case E_CELL.MOVE_BUBBLE_COIN_PIG: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.RANDOM_NORMAL_ANIMAL: _score = 500; break;

            case E_CELL.BUBBLE_BOMB: _score = 500; break;

            case E_CELL.MOVE_BUBBLE_PLUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_BIRD: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_CROCODILE: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_ELEPHANT: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_MONKEY: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_SQUIRREL: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_PLUS_PIG: if (_is_drop == false) { _score = 100; } break;

            case E_CELL.MOVE_BUBBLE_MINUS: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_BIRD: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_CROCODILE: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_ELEPHANT: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_MONKEY: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_SQUIRREL: if (_is_drop == false) { _score = 100; } break;
            case E_CELL.MOVE_BUBBLE_MINUS_PIG: if (_is_drop == false) { _score = 100; } break;
        }

        return _score;
    }
    public static int GetBubbleScore_Combo(int _combo)
    {
        return 200 * Mathf.Max(0, _combo - 1);
    }
    public static int GetBubbleScore_Drop(int _count)
    {
        return 100 + 200 * _count;
    }
    public static int GetBubbleScore_Spray(int _count)
    {
        return 300 * _count;
    }
    public static int GetBubbleScore_Modify(E_CELL _color)
    {
        switch (_color)
        {
            case E_CELL.BUBBLE_ICE: return 20;
            case E_CELL.BUBBLE_IRON_WINDOW_SKULL: return 100;
        }

        if (IsBubbleInk(_color) == true)
        {
            return 100;
        }

        return 0;
    }
#endregion
#region Bubble Exploding Time
    public static float GetBubbleExplodingTime(E_CELL _color)
	{
		switch(_color)
		{
            case E_CELL.MOVE_BUBBLE_LOCK_DOWN_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFT_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTDOWN_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_LEFTUP_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHT_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTDOWN_ARROW: return 1f;
            case E_CELL.MOVE_BUBBLE_LOCK_RIGHTUP_ARROW: return 1f;

            case E_CELL.BUBBLE_LIGHTNING_BOLT: return 1f;
            case E_CELL.BUBBLE_SKULL: return 2f;

            case E_CELL.RANDOM_NORMAL_ANIMAL: return 0.75f;
            case E_CELL.BUBBLE_BOMB: return 0.75f;
            case E_CELL.BUBBLE_STAR: return 0.75f;

            case E_CELL.BUBBLE_NEEDLE: return 1f;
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
    public static string GetSpriteName_Town(E_ITEM name_id)
    {
        switch (name_id)
        {
        case E_ITEM.E_ITEM_BANANA:		    return "ranking_banana_001";
        case E_ITEM.E_ITEM_BOMB:		    return "bubble_bomb_005";
        case E_ITEM.E_ITEM_COIN:		    return "coin_002";
        case E_ITEM.E_ITEM_GUIDE:		    return "item_icon_part_guid_002";
        case E_ITEM.E_ITEM_RANDOM:		    return "bubble_cameleon_all_002";
        case E_ITEM.E_ITEM_SHIELD:		    return "bubble_shield_001";
        case E_ITEM.E_ITEM_TIMEUP:		    return "telescope_001_resize";
        }
        return string.Empty;
    }
    public static string GetSpriteName_Game(E_ITEM name_id)
    {
        switch (name_id)
        {
        case E_ITEM.E_ITEM_BANANA:          return "ranking_banana_001";
        case E_ITEM.E_ITEM_BOMB:            return "bubble_bomb_001";
        case E_ITEM.E_ITEM_GUIDE:           return "item_icon_part_guid_002";
        case E_ITEM.E_ITEM_RANDOM:          return "bubble_cameleon_all_002";
        case E_ITEM.E_ITEM_SHIELD:          return "bubble_shield_001";
        case E_ITEM.E_ITEM_TIMEUP:          return "telescope_001_resize";
        }
        return string.Empty;
    }
#endregion


#region UISprite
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
    public static void InitEffectPos(UnityEngine.Transform effect, UnityEngine.Vector3 _pos, UnityEngine.Vector3 _scale)
    {
        if (effect != null)
        {
            effect.localPosition = _pos * Util.GetManualHeight() / 960;
            effect.localScale = _scale;
        }
    }
    public static UnityEngine.Vector3 ToEffectPos(UnityEngine.Vector3 _pos)
    {
        return _pos * Util.GetManualHeight() / 960;
    }
#endregion

#region Event Title
    public static string GetEventName(int _type_id, string _event_name)
    {
        switch (_type_id)
        {
        case 0:
            return Util.GetString(E_EVENT.E_EVENT_NONE);
        case 1:
            return Util.GetString(E_EVENT.E_EVENT_INVITE);
        case 2:
            if (_event_name == null)
            {
                return Util.GetString(E_EVENT.E_EVENT_NONE);
            }
            return Util.GetString(Util.ToEventTypeID(_event_name));
        case 3:
            return Util.GetString((Raldevex.E_EVENT)_type_id);
        case 4:
            return Util.GetString(E_EVENT.E_EVENT_REVIEW);
        case 5:
            return Util.GetString(E_EVENT.E_EVENT_EPISODE);
        case 6:
            return Util.GetString(E_EVENT.E_EVENT_FIRST_PURCHASE);
        case 7:
            return Util.GetString(E_EVENT.E_EVENT_REVIEW);
        case 8:
            return Util.GetString(E_EVENT.E_EVENT_BOSS);
        default:
            return Util.GetString(E_EVENT.E_EVENT_NONE);
        }
    }
#endregion

#region server message 
    public static string GetString(E_EVENT id)
    {
        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.SERVICE_LANGUAGE);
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
    public static string GetString(E_ITEM id)
    {
        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.SERVICE_LANGUAGE);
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
    public static string GetString(E_MESSAGE id)
    {
        var _message = Raldevex.T_MESSAGE.LIST.GetAt1(id);
        if(_message == null)
        {
            return string.Empty;
        }

        var _config_value = Information.Instance.GetConfigValue(E_MESSAGE.SERVICE_LANGUAGE);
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
    public static string GetString(E_MESSAGE id, params object[] args)
    {
        return String.Format(Util.GetString(id), args);
    }
#endregion

#region Mathematic
    public static void GetLineComponent(UnityEngine.Vector3 p1, UnityEngine.Vector3 p2, out float A, out float B, out float C)
    {
	    A = (p1.y - p2.y);
	    B = (-p1.x + p2.x);
	    C = (p1.x * p2.y) - (p1.y * p2.x);
    }
    public static void GetCrossLine(UnityEngine.Vector3 pos, float A1, float B1, float C1, out float A2, out float B2, out float C2)
    {
	    A2 = -B1;
	    B2 = A1;
	    C2 = B1 * pos.x - A1 * pos.y;
    }
    public static void GetCrossPoint(float A1, float B1, float C1, float A2, float B2, float C2, out float x, out float y)
    {
	    x = (-B2 * C1 + B1 * C2) / (A1 * B2 - A2 * B1);
	    y = (-A2 * C1 + A1 * C2) / (A2 * B1 - A1 * B2);
    }
#endregion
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
        UnityEngine.Texture2D result = new UnityEngine.Texture2D(targetWidth, targetHeight, source.format, true);

        UnityEngine.Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float) source.width) * ((float)source.width / (float)targetWidth);
        float incY = (1.0f / (float) source.height) * ((float)source.height / (float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++) {
            rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth),
                                                  incY*((float)Mathf.Floor(px/targetWidth)));
        }
        result.SetPixels(rpixels,0);
        result.Apply();
        return result;
    }

    public static void UpdateFonts(UnityEngine.MonoBehaviour _obj)
    {
    }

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

        static System.Text.Encoding encoding = new System.Text.UTF8Encoding();
        static Raldevex.Encrypt.DES ms_encrypt = new Raldevex.Encrypt.DES();

        public static string Encrypt(string _value)
        {
            return Util.ms_encrypt.Encrypt(_value);
        }
        public static string Decrypt(string _value)
        {
            return Util.ms_encrypt.Decrypt(_value);
        }




        static string bbbbb = "gxwM5IT4eucXDO0m8rqFaifCPWdsSH3YljBvEztV=ZUpnQR6192-KyJGNb7oLAhk";
        static string aaaaa = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890=-abcdefghijklmnopqrstuvwxyz";

        static public string enc(string data)
        {
            char[] datachar = Base64Encode(data).ToCharArray();
            char[] achar = aaaaa.ToCharArray();
            char[] bchar = bbbbb.ToCharArray();
            for (int index = 0; index < datachar.Length; index++)
            {
                for (int zzz = 0; zzz < achar.Length; zzz++)
                {
                    if (datachar[index] == achar[zzz])
                    {
                        datachar[index] = bchar[zzz];
                        break;
                    }
                }
            }

            return Base64Encode(new string(datachar));
        }
    #endregion
}
