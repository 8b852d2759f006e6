/*
 * Plain data holder for one player's ranking entry with profile fields.
 */
using UnityEngine;

public class InfoRank
{
	public string sns_id { get; set; }
	public string nickname { get; set; }
	public string icon_url { get; set; }
	public int score { get; set; }
	public bool agree { get; set; }
}
