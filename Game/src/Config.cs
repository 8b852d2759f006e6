using UnityEngine;

public static class Config
{
	public static int res_index = 0;
	// The game server's address: GAME_SERVER, else this machine.
	public static string server = System.Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:11150/";
	public static string[] res_aos_list = new string[]
	{
		server + "map_aos/"
		,server + "map_aos/"
	};
	
	public static string[] res_ios_list = new string[]
        {
            server + "map_ios/"
		    ,server + "map_ios/"
        };
	
    public static string url_agreement_privacy  = "http://game-server.example:11140/agreement/privacy_policy_kr.htm";
    public static string url_agreement_service  = "http://game-server.example:11140/agreement/terms_of_service_kr.htm";
    public const string url_external_marketing_create = "http://event-server.example/rd_set.php?cpid=test1";
    /// <summary>
    /// {0} is a format placeholder that must be filled before the URL is requested.
    /// </summary>
    public const string url_external_marketing_consume_n = "http://event-server.example/rd_get.php?uid={0}";

    public const int VERSION_INSTALL  = 12;
    public const int VERSION_MAP      = 21;
    public const int VERSION_TILE     =  7;
    public const int VERSION_GAME_BG =  1;
    public const int VERSION_EVENT   =  1;

    public static     string url_market
    {
        get
        {
            RuntimePlatform platform = Application.platform;
			if (platform == RuntimePlatform.Android)
			{
				return "market://details?id=ANDROID_PACKAGE_ID";
			}
			// Every platform except Android, the editor included, gets the App Store link.
			return "https://itunes.apple.com/us/app/jeong-geulbeobeulseutoli-for/idAPP_STORE_ID?mt=8";
        }
    }

	public static string url_resource
    {
        get
        {
			// res_index must be a valid index into both lists; each has two entries, so only 0 or
			// 1 works.
			string _url_aos = res_aos_list[res_index];
			string _url_ios =  res_ios_list[res_index];
			
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return _url_ios;
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsWebPlayer:
                case RuntimePlatform.Android:
				// Every platform except iPhone, including any platform not listed, uses the
				// Android resource list.
				default:
                     return _url_aos;
 			}
        }
    }

	public const string url_service_center_board = "http://event-server.example/webapp/board.php";

    /// <summary>
    /// {0} is a format placeholder for the uidx query value.
    /// </summary>
    public const string url_facebook_like       = "http://event-server.example/event/event7.php?uidx={0}";

    public static string url_server = server + "protocol.php";
    public const int ERR_CONNECTION = -100;
    public const int ERR_PROTOCOL = -101;

	// 게임화면 가로폭
    public const float half_width = 288f;
	// 구슬 가로폭
    public const float ball_width = 64f;
	
    public const float ball_height = 55f;
    public const float ball_collision = 38.5f; // ball_height = 55f * 0.7f
    public const int ball_center = 5;
    public const int max_ball_width_count = 10;
	
	// 쏜 구슬이 도탄에 맞을 시 방향 변환 탄성력
    public const float bounce_min = -40f;
    /// <summary>
    /// Both bounds are negative and bounce_min is the lower one; keep that order when changing the
    /// range.
    /// </summary>
    public const float bounce_max = -10f;
	
    public const float boss_block_time = 1.2f;	// 보스가 보드에 도달하여 응징을위해 플레이어 공간으로 내려왔다가 다시 올라가기까지의 시간
    public const float bullet_time_appear_1 = 0.3f;	// 구슬이 이동하는 시간(보드의 입구에서부터 수집대까지)
    public const float bullet_time_appear_2 = 0.3f;	// 구슬이 이동하는 시간(보드의 입구에서부터 수집대까지)
    public const float bullet_time_prepare_1 = 0f;
    public const float bullet_time_prepare_2 = 0.3f;
    public const float bullet_time_shoot_delay = 0f;
    public const float bullet_time_replace = 0.3f;
    public const float ball_speed_2 = 2000f;

    public const int max_background = 21;	// 배경그림의 종 겠수

    public const int page_size = 30;
    public const int page_count_up = 14;
    public const int page_count_down = 15;

    public const int max_energy = 7;

    // 이벤트 메일의 경우 이벤트 시작 시점으로부터 전후 하루동안에 받아온 이벤트 메일을 유효한 것으로간주한다
    public const int max_mail_interval = 24 * 60 * 60;
    public const float energy_time = 900f;

    public const int refresh_minutes = 105;	// 하루에 한번받도록 명시되어진 재화는 오늘 받아갔는지 여부와 그 시각을 조사하여야 하는데 
    public const int refresh_stage_time = 15 * 60;	// 스테이지당 최소 플레이 15분 한번만 기록
    public const int refresh_weekly_time = 60;	// 주간랑킹을 갱신하기위해 체력이 한대씩 깎일때마다 갱신요청을 보내야 하는데 서버코스트절감을위해 1분에 한번으로 제한한다. 

    public const float map_scale_default = 1.8f;
    public const float map_scale_closeup = 1.2f;
    public const float www_wait_time = 10f;
};
