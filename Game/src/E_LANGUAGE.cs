/// <summary>
/// The language config value: 0 is Korean, the default of every switch, and 1 is English, as the
/// config frame's labels and the locale number count them. EN_US is English under its locale name.
/// </summary>
public enum E_LANGUAGE {
	KOR,
	ENG,
	JPN,
	CHN,
	PT,
	SP,
	EN_US = ENG,
}
