/*
 * Holds data records that each move between three forms. A record is filled from a PropTable, a
 * SimpleJSON node or another instance of the same class through its Initialize overloads. It goes
 * back out through ToTable and a JSON-style ToString. SNS and STORE pair an enum ID with a
 * localized TString description, the Doc classes hold flat fields, and TString holds six language
 * strings that can also be read from and written to a BinTable in a fixed order. The T_ subclasses
 * expose an enum key to a static Container_C1 list through GetKey1 and OnAlloc, and enum fields
 * are read through the static Parse methods.
 */
using Raldevex;

namespace Raldevex
{
	/// <summary>
	/// Record that pairs an E_SNS value with a description in six languages; the PropTable, JSON
	/// and copy paths all end in ID plus _Desc.
	/// </summary>
	public class SNS : IBaseObejct
	{ 
		public E_SNS ID;
		/// <summary>
		/// Set in every constructor and never reassigned, so Desc always returns this same object
		/// and writes only copy strings into it.
		/// </summary>
		private TString _Desc;
	
		/// <summary>
		/// Tries a number first, then an exact, case-sensitive name. For example, "1" gives
		/// (E_SNS)1 through a plain cast, "GUEST" gives E_SNS.GUEST, and "guest" matches nothing.
		/// </summary>
		public static E_SNS Parse(string name)
		{
			int v;
			if (int.TryParse(name, out v))
			{
				return (E_SNS)v;
			}

			if (name == "KAKAO") return E_SNS.KAKAO;
			if (name == "FACEBOOK") return E_SNS.FACEBOOK;
			if (name == "GUEST") return E_SNS.GUEST;

			// Any other text, including an empty string, falls back to KAKAO rather than failing.
			return E_SNS.KAKAO;
		}



	/// <summary>
	/// The setter copies the given TString's six strings into _Desc instead of storing the
	/// reference, so two SNS objects never end up sharing one description.
	/// </summary>
	public TString Desc
		{ 
			get { return _Desc; }
			set { _Desc.Initialize(value); }
		} 

		// Basic Constructor 
		public SNS() 
		{
			_Desc = new TString();

		}

		// Constructor from other instance
		public SNS(SNS obj)
		{
 			// _Desc has to exist before Initialize runs, because Initialize writes into it through
 			// the Desc setter; without this line the copy would hit a null reference.
 			_Desc = new TString();
			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public SNS(PropTable obj)
		{
			_Desc = new TString();
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as SNS;
			// A null argument or an object of another type logs a warning and returns, leaving ID
			// and Desc as they were.
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:SNS");
				return;
			}

            ID = another.ID;
            // Goes through the Desc setter, so the strings are copied into this object's own
            // TString.
            Desc = another.Desc;
		}
 
		public void Initialize(PropTable obj){
			// ID is stored as text and run through Parse, so a table may hold either the enum name
			// or its number; Desc is a nested table.
			ID = Parse(obj.ToStr("ID")); 
			_Desc.Initialize(obj.ToTable("Desc")); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            // The Value text goes through Parse, so a missing key falls to the default member
            // unless its Value is a number or a listed name.
            ID = Parse(obj["ID"].Value); 
			_Desc.Initialize(obj["Desc"]);
		}

        /// <summary>
        /// Builds JSON-like text such as {"ID":"GUEST","Desc":{...}}. The enum is written by name,
        /// or as its number when the value has no member, and Desc is embedded as an unquoted
        /// object.
        /// </summary>
        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"ID\"");
			sb.Append (":\"");
		    sb.Append (ID);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"Desc\"");
			sb.Append (":");
		    sb.Append (Desc != null ? Desc.ToString() : "");
			sb.Append ("");

		    sb.Append("}");
		    return sb.ToString();
    	}
		/// <summary>
		/// Writes ID as its name, which Parse maps back to the same value for the three names it
		/// lists. Desc goes in as a nested table, which Initialize(PropTable) reads back with
		/// ToTable("Desc").
		/// </summary>
		public PropTable ToTable(){
			var propTable = new PropTable ("SNS");

			// Only the ID field passes true as the fourth argument; the plain fields of the Doc
			// classes pass false.
			propTable.Attach ("ID", "E_SNS", false, true, ID.ToString());
			propTable.Attach ("Desc", "TString", Desc.ToTable());

			return propTable;
		}
 
	}

	/// <summary>
	/// Makes SNS records storable in a container keyed by their E_SNS value.
	/// </summary>
	public class T_SNS : SNS , IContents<E_SNS>, System.IDisposable
	{ 
        /// <summary>
        /// Static, so all T_SNS instances share one list.
        /// </summary>
        public static Container_C1<T_SNS, E_SNS> LIST = new Container_C1<T_SNS, E_SNS>(); 
        public T_SNS() : base() {}
		/// <summary>
		/// Returns ID, so the key always follows whatever the last Initialize or OnAlloc wrote.
		/// </summary>
		public E_SNS GetKey1()
		{
			return ID;
		}

		/// <summary>
		/// Stores the allocation key in ID, so GetKey1 returns that same key afterwards.
		/// </summary>
		public void OnAlloc(E_SNS key)
		{
		    ID = key;
		}

		public void OnFree()
		{ 
		}
	
		public void Dispose()
		{ 
		}
	}



	/// <summary>
	/// Flat account record; its enum field is parsed with SNS.Parse and its ints are read from
	/// text.
	/// </summary>
	public class DocAccountInfo : IBaseObejct
	{ 
		public E_SNS sns_type;
		public string sns_id;
		public int uidx;
		public int rndkey;
		public string profile_image_url;
	


	// Basic Constructor 
		public DocAccountInfo() 
		{
			// Only the basic constructor gives the strings empty defaults; the other constructors
			// rely on Initialize.
			sns_id = "";
			profile_image_url = "";

		}

		// Constructor from other instance
		public DocAccountInfo(DocAccountInfo obj)
		{
 			// If obj is null, Initialize only logs, so sns_id and profile_image_url stay null.
 			// ToString writes those nulls as empty text.
 			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public DocAccountInfo(PropTable obj)
		{
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as DocAccountInfo;
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:DocAccountInfo");
				return;
			}

            sns_type = another.sns_type;
            sns_id = another.sns_id;
            uidx = another.uidx;
            rndkey = another.rndkey;
            profile_image_url = another.profile_image_url;
		}
 
		public void Initialize(PropTable obj){
			// Uses the same number-or-name rules as SNS.Parse, including the KAKAO fallback.
			sns_type = SNS.Parse(obj.ToStr("sns_type")); 
			sns_id = obj.ToStr("sns_id"); 
			uidx = obj.ToInt32("uidx"); 
			rndkey = obj.ToInt32("rndkey"); 
			profile_image_url = obj.ToStr("profile_image_url"); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            sns_type = SNS.Parse(obj["sns_type"].Value); 
            sns_id = obj["sns_id"].Value; 
            // int.TryParse sets the field to 0 when the text is missing or not a number; "abc"
            // gives uidx 0.
            int.TryParse(obj["uidx"].Value, out uidx);
            int.TryParse(obj["rndkey"].Value, out rndkey);
            profile_image_url = obj["profile_image_url"].Value; 
		}

        /// <summary>
        /// Every value is quoted, numbers included; uidx 42 is written as "uidx":"42".
        /// </summary>
        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"sns_type\"");
			sb.Append (":\"");
            sb.Append (sns_type);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"sns_id\"");
			sb.Append (":\"");
		    sb.Append (sns_id != null ? sns_id.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"uidx\"");
			sb.Append (":\"");
		    sb.Append (uidx);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"rndkey\"");
			sb.Append (":\"");
		    sb.Append (rndkey);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"profile_image_url\"");
			sb.Append (":\"");
		    sb.Append (profile_image_url != null ? profile_image_url.ToString() : "");
			sb.Append ("\"");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
			var propTable = new PropTable ("DocAccountInfo");

			// Numbers are attached as decimal text, which Initialize(PropTable) reads back with
			// ToInt32.
			propTable.Attach ("sns_type", "E_SNS", false, false, sns_type.ToString());
			propTable.Attach ("sns_id", "string", false, false, sns_id);
			propTable.Attach ("uidx", "int", false, false, uidx.ToString());
			propTable.Attach ("rndkey", "int", false, false, rndkey.ToString());
			propTable.Attach ("profile_image_url", "string", false, false, profile_image_url);

			return propTable;
		}
 
 	}



	/// <summary>
	/// Per-stage save record holding score, stars and two ranking strings.
	/// </summary>
	public class DocSaveStageData : IBaseObejct
	{ 
		public int score;
		public int stars;
		public string rank_info;
		public string rank_update_time;
	


	// Basic Constructor 
		public DocSaveStageData() 
		{
			// Only the basic constructor gives the strings empty defaults; copying from null
			// leaves them null.
			rank_info = "";
			rank_update_time = "";

		}

		// Constructor from other instance
		public DocSaveStageData(DocSaveStageData obj)
		{
 			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public DocSaveStageData(PropTable obj)
		{
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as DocSaveStageData;
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:DocSaveStageData");
				return;
			}

            score = another.score;
            stars = another.stars;
            rank_info = another.rank_info;
            rank_update_time = another.rank_update_time;
		}
 
		public void Initialize(PropTable obj){
			score = obj.ToInt32("score"); 
			stars = obj.ToInt32("stars"); 
			rank_info = obj.ToStr("rank_info"); 
			rank_update_time = obj.ToStr("rank_update_time"); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            // Missing or non-numeric score or stars become 0 through TryParse.
            int.TryParse(obj["score"].Value, out score);
            int.TryParse(obj["stars"].Value, out stars);
            rank_info = obj["rank_info"].Value; 
            rank_update_time = obj["rank_update_time"].Value; 
		}

        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"score\"");
			sb.Append (":\"");
		    sb.Append (score);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"stars\"");
			sb.Append (":\"");
		    sb.Append (stars);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"rank_info\"");
			sb.Append (":\"");
		    sb.Append (rank_info != null ? rank_info.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"rank_update_time\"");
			sb.Append (":\"");
		    sb.Append (rank_update_time != null ? rank_update_time.ToString() : "");
			sb.Append ("\"");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
			var propTable = new PropTable ("DocSaveStageData");

			propTable.Attach ("score", "int", false, false, score.ToString());
			propTable.Attach ("stars", "int", false, false, stars.ToString());
			propTable.Attach ("rank_info", "string", false, false, rank_info);
			propTable.Attach ("rank_update_time", "string", false, false, rank_update_time);

			return propTable;
		}
 
 	}



	/// <summary>
	/// Per-user profile record; the JSON path reads ints and bools from their text.
	/// </summary>
	public class DocUserData : IBaseObejct
	{ 
		public string sns_id;
		public string nickname;
		public int current_episode;
		public int current_stage;
		public string icon_url;
		public bool blocked;
		public bool message_blocked;
		public bool supported_device;
		public bool installed;
		public string locale;
	


	// Basic Constructor 
		public DocUserData() 
		{
			// Empty defaults apply only here; the copy and table constructors take whatever
			// Initialize sets.
			sns_id = "";
			nickname = "";
			icon_url = "";
			locale = "";

		}

		// Constructor from other instance
		public DocUserData(DocUserData obj)
		{
 			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public DocUserData(PropTable obj)
		{
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as DocUserData;
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:DocUserData");
				return;
			}

            sns_id = another.sns_id;
            nickname = another.nickname;
            current_episode = another.current_episode;
            current_stage = another.current_stage;
            icon_url = another.icon_url;
            blocked = another.blocked;
            message_blocked = another.message_blocked;
            supported_device = another.supported_device;
            installed = another.installed;
            locale = another.locale;
		}
 
		public void Initialize(PropTable obj){
			sns_id = obj.ToStr("sns_id"); 
			nickname = obj.ToStr("nickname"); 
			current_episode = obj.ToInt32("current_episode"); 
			current_stage = obj.ToInt32("current_stage"); 
			icon_url = obj.ToStr("icon_url"); 
			blocked = obj.ToBoolean("blocked"); 
			message_blocked = obj.ToBoolean("message_blocked"); 
			supported_device = obj.ToBoolean("supported_device"); 
			installed = obj.ToBoolean("installed"); 
			locale = obj.ToStr("locale"); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            sns_id = obj["sns_id"].Value; 
            nickname = obj["nickname"].Value; 
            int.TryParse(obj["current_episode"].Value, out current_episode);
            int.TryParse(obj["current_stage"].Value, out current_stage);
            icon_url = obj["icon_url"].Value; 
            // bool.TryParse accepts "true" or "True" in any case; "1", "yes" or a missing key give
            // false.
            bool.TryParse(obj["blocked"].Value, out blocked);
            bool.TryParse(obj["message_blocked"].Value, out message_blocked);
            bool.TryParse(obj["supported_device"].Value, out supported_device);
            bool.TryParse(obj["installed"].Value, out installed);
            locale = obj["locale"].Value; 
		}

        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"sns_id\"");
			sb.Append (":\"");
		    sb.Append (sns_id != null ? sns_id.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"nickname\"");
			sb.Append (":\"");
		    sb.Append (nickname != null ? nickname.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"current_episode\"");
			sb.Append (":\"");
		    sb.Append (current_episode);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"current_stage\"");
			sb.Append (":\"");
		    sb.Append (current_stage);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"icon_url\"");
			sb.Append (":\"");
		    sb.Append (icon_url != null ? icon_url.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"blocked\"");
			sb.Append (":\"");
		    // StringBuilder writes a bool as "True" or "False", which bool.TryParse reads back.
		    sb.Append (blocked);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"message_blocked\"");
			sb.Append (":\"");
		    sb.Append (message_blocked);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"supported_device\"");
			sb.Append (":\"");
		    sb.Append (supported_device);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"installed\"");
			sb.Append (":\"");
		    sb.Append (installed);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"locale\"");
			sb.Append (":\"");
		    sb.Append (locale != null ? locale.ToString() : "");
			sb.Append ("\"");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
			var propTable = new PropTable ("DocUserData");

			propTable.Attach ("sns_id", "string", false, false, sns_id);
			propTable.Attach ("nickname", "string", false, false, nickname);
			propTable.Attach ("current_episode", "int", false, false, current_episode.ToString());
			propTable.Attach ("current_stage", "int", false, false, current_stage.ToString());
			propTable.Attach ("icon_url", "string", false, false, icon_url);
			// Bools are attached as "True"/"False" text for ToBoolean to read.
			propTable.Attach ("blocked", "bool", false, false, blocked.ToString());
			propTable.Attach ("message_blocked", "bool", false, false, message_blocked.ToString());
			propTable.Attach ("supported_device", "bool", false, false, supported_device.ToString());
			propTable.Attach ("installed", "bool", false, false, installed.ToString());
			propTable.Attach ("locale", "string", false, false, locale);

			return propTable;
		}
 
 	}


	/// <summary>
	/// Same shape as SNS, keyed by E_STORE instead of E_SNS.
	/// </summary>
	public class STORE : IBaseObejct
	{ 
		public E_STORE ID;
		private TString _Desc;
	
		/// <summary>
		/// "COIN_005000" gives E_STORE.COIN_005000, "3" gives (E_STORE)3 through a plain cast, and
		/// any other text gives the default below.
		/// </summary>
		public static E_STORE Parse(string name)
		{
			int v;
			if (int.TryParse(name, out v))
			{
				return (E_STORE)v;
			}

			if (name == "COIN_001000") return E_STORE.COIN_001000;
			if (name == "COIN_005000") return E_STORE.COIN_005000;
			if (name == "COIN_010000") return E_STORE.COIN_010000;
			if (name == "COIN_020000") return E_STORE.COIN_020000;
			if (name == "COIN_050000") return E_STORE.COIN_050000;

			return E_STORE.COIN_001000;
		}



	public TString Desc
		{ 
			get { return _Desc; }
			set { _Desc.Initialize(value); }
		} 

		// Basic Constructor 
		public STORE() 
		{
			_Desc = new TString();

		}

		// Constructor from other instance
		public STORE(STORE obj)
		{
 			// Allocated before Initialize for the same reason as in SNS: Initialize writes into
 			// it.
 			_Desc = new TString();
			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public STORE(PropTable obj)
		{
			_Desc = new TString();
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as STORE;
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:STORE");
				return;
			}

            ID = another.ID;
            // Copies strings through the setter, so the two STORE objects keep separate
            // descriptions.
            Desc = another.Desc;
		}
 
		public void Initialize(PropTable obj){
			ID = Parse(obj.ToStr("ID")); 
			_Desc.Initialize(obj.ToTable("Desc")); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            ID = Parse(obj["ID"].Value); 
			_Desc.Initialize(obj["Desc"]);
		}

        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"ID\"");
			sb.Append (":\"");
		    sb.Append (ID);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"Desc\"");
			sb.Append (":");
		    sb.Append (Desc != null ? Desc.ToString() : "");
			sb.Append ("");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
			var propTable = new PropTable ("STORE");

			// As with SNS, the name written here reads back through Parse for the five names it
			// lists.
			propTable.Attach ("ID", "E_STORE", false, true, ID.ToString());
			propTable.Attach ("Desc", "TString", Desc.ToTable());

			return propTable;
		}
 
	}

	/// <summary>
	/// Keys STORE records by ID for the shared static LIST.
	/// </summary>
	public class T_STORE : STORE , IContents<E_STORE>, System.IDisposable
	{ 
        public static Container_C1<T_STORE, E_STORE> LIST = new Container_C1<T_STORE, E_STORE>(); 
        public T_STORE() : base() {}
		public E_STORE GetKey1()
		{
			return ID;
		}

		public void OnAlloc(E_STORE key)
		{
		    ID = key;
		}

		public void OnFree()
		{ 
		}
	
		public void Dispose()
		{ 
		}
	}



	/// <summary>
	/// Store product record whose type_id is parsed with STORE.Parse.
	/// </summary>
	public class DocStoreData : IBaseObejct
	{ 
		public E_STORE type_id;
		public string product_id;
		public int coin;
		public string currency_text;
		public bool dispatched;
	


	// Basic Constructor 
		public DocStoreData() 
		{
			product_id = "";
			currency_text = "";

		}

		// Constructor from other instance
		public DocStoreData(DocStoreData obj)
		{
 			// A null obj only triggers the logged warning, leaving product_id and currency_text
 			// null.
 			Initialize(obj);
		}

		// Constructor from Loaded Bin Table
		public DocStoreData(PropTable obj)
		{
			Initialize(obj);
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as DocStoreData;
			if (another == null) {
				Log.Message(LOG_TYPE.WARNING, "Cannot Initialize [name]:DocStoreData");
				return;
			}

            type_id = another.type_id;
            product_id = another.product_id;
            coin = another.coin;
            currency_text = another.currency_text;
            dispatched = another.dispatched;
		}
 
		public void Initialize(PropTable obj){
			// Non-matching text falls back to COIN_001000, so several rows can end up with the
			// same key.
			type_id = STORE.Parse(obj.ToStr("type_id")); 
			product_id = obj.ToStr("product_id"); 
			coin = obj.ToInt32("coin"); 
			currency_text = obj.ToStr("currency_text"); 
			dispatched = obj.ToBoolean("dispatched"); 
		} 

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
            type_id = STORE.Parse(obj["type_id"].Value); 
            product_id = obj["product_id"].Value; 
            int.TryParse(obj["coin"].Value, out coin);
            currency_text = obj["currency_text"].Value; 
            // Anything but "true" in any case, including a missing key, leaves dispatched false.
            bool.TryParse(obj["dispatched"].Value, out dispatched);
		}

        public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"type_id\"");
			sb.Append (":\"");
            sb.Append (type_id);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"product_id\"");
			sb.Append (":\"");
		    sb.Append (product_id != null ? product_id.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"coin\"");
			sb.Append (":\"");
		    sb.Append (coin);
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"currency_text\"");
			sb.Append (":\"");
		    sb.Append (currency_text != null ? currency_text.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"dispatched\"");
			sb.Append (":\"");
		    sb.Append (dispatched);
			sb.Append ("\"");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
			var propTable = new PropTable ("DocStoreData");

			// type_id is the only field here that passes true as the fourth argument, matching the
			// ID fields of SNS and STORE.
			propTable.Attach ("type_id", "E_STORE", false, true, type_id.ToString());
			propTable.Attach ("product_id", "string", false, false, product_id);
			propTable.Attach ("coin", "int", false, false, coin.ToString());
			propTable.Attach ("currency_text", "string", false, false, currency_text);
			propTable.Attach ("dispatched", "bool", false, false, dispatched.ToString());

			return propTable;
		}
 
 	}

	/// <summary>
	/// Uses type_id as the container key, so records with the same E_STORE value share one key.
	/// </summary>
	public class T_DocStoreData : DocStoreData , IContents<E_STORE>, System.IDisposable
	{ 
        public static Container_C1<T_DocStoreData, E_STORE> LIST = new Container_C1<T_DocStoreData, E_STORE>(); 
        public T_DocStoreData() : base() {}
		public E_STORE GetKey1()
		{
			return type_id;
		}

		/// <summary>
		/// Writes the key into type_id, the same field GetKey1 reads.
		/// </summary>
		public void OnAlloc(E_STORE key)
		{
		    type_id = key;
		}

		public void OnFree()
		{ 
		}
	
		public void Dispose()
		{ 
		}
	}



	/// <summary>
	/// One string per language slot; the empty defaults apply only in the basic constructor.
	/// </summary>
	public class TString : IBaseObejct
	{ 
		public string KOR;
		public string CHN;
		public string ENG;
		public string JPN;
		public string SP;
		public string PT;
	


	// Basic Constructor 
		public TString() 
		{
			KOR = "";
			CHN = "";
			ENG = "";
			JPN = "";
			SP = "";
			PT = "";

		}

		// Constructor from other instance
		public TString(TString obj)
		{
			KOR = obj.KOR;
			CHN = obj.CHN;
			ENG = obj.ENG;
			JPN = obj.JPN;
			SP = obj.SP;
			PT = obj.PT;
		}

		// Constructor from Loaded Bin Table
		public TString(PropTable obj)
		{
			KOR = obj.ToStr("KOR");
			CHN = obj.ToStr("CHN");
			ENG = obj.ToStr("ENG");
			JPN = obj.ToStr("JPN");
			SP = obj.ToStr("SP");
			PT = obj.ToStr("PT");
		}

		// Construct from Other Instance
		public void Initialize(IBaseObejct from)
		{
			var another = from as TString;

			KOR = another.KOR;
			CHN = another.CHN;
			ENG = another.ENG;
			JPN = another.JPN;
			SP = another.SP;
			PT = another.PT;
		}

		public void Initialize(PropTable obj)
		{
			KOR = obj.ToStr("KOR");
			CHN = obj.ToStr("CHN");
			ENG = obj.ToStr("ENG");
			JPN = obj.ToStr("JPN");
			SP = obj.ToStr("SP");
			PT = obj.ToStr("PT");
		}

		// Construct from Json Object
		public void Initialize(SimpleJSON.JSONNode obj)
		{
			// Assigns each JSON node to a string through SimpleJSON's implicit conversion.
			KOR = obj["KOR"];
			CHN = obj["CHN"];
			ENG = obj["ENG"];
			JPN = obj["JPN"];
			SP = obj["SP"];
			PT = obj["PT"];
		}

		/// <summary>
		/// Reads six strings in sequence with no field names, so the order must match WriteTo
		/// exactly; swapping any two lines in either method mixes languages up on reload.
		/// </summary>
		public void Initialize(BinTable obj)
		{
			KOR = obj.ToStr();
			CHN = obj.ToStr();
			ENG = obj.ToStr();
			JPN = obj.ToStr();
			SP = obj.ToStr();
			PT = obj.ToStr();
		}

		/// <summary>
		/// Writes in the same fixed order that Initialize(BinTable) reads.
		/// </summary>
		public void WriteTo(BinTable obj)
		{
			obj.Write(KOR);
			obj.Write(CHN);
			obj.Write(ENG);
			obj.Write(JPN);
			obj.Write(SP);
			obj.Write(PT);
		}

	    /// <summary>
	    /// Every slot is quoted; a null slot is written as an empty string.
	    /// </summary>
	    public override string ToString()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		    sb.Append ("{");

			sb.Append ("\"KOR\"");
			sb.Append (":\"");
		    sb.Append (KOR != null ? KOR.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"CHN\"");
			sb.Append (":\"");
		    sb.Append (CHN != null ? CHN.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"ENG\"");
			sb.Append (":\"");
		    sb.Append (ENG != null ? ENG.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"JPN\"");
			sb.Append (":\"");
		    sb.Append (JPN != null ? JPN.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"SP\"");
			sb.Append (":\"");
		    sb.Append (SP != null ? SP.ToString() : "");
			sb.Append ("\"");
			sb.Append (",");

			sb.Append ("\"PT\"");
			sb.Append (":\"");
		    sb.Append (PT != null ? PT.ToString() : "");
			sb.Append ("\"");

		    sb.Append("}");
		    return sb.ToString();
    	}
		public PropTable ToTable(){
 			// Built without a table name, unlike the record classes; it is attached as the nested
 			// "Desc" entry.
 			var propTable = new PropTable ();

			// Slots are tagged "str" here, while the Doc classes tag their string fields "string".
			propTable.Attach ("KOR", "str", false, false, KOR);
			propTable.Attach ("CHN", "str", false, false, CHN);
			propTable.Attach ("ENG", "str", false, false, ENG);
			propTable.Attach ("JPN", "str", false, false, JPN);
			propTable.Attach ("SP", "str", false, false, SP);
			propTable.Attach ("PT", "str", false, false, PT);

			return propTable;
		}
 
 	}


     
}
