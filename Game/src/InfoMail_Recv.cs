using System;
using Raldevex;

/// <summary>
/// A received mail. When item_id is COIN the amount comes from coin; for other items it comes
/// from count.
/// </summary>
public class InfoMail_Recv
{
	public int type_id;
	/// <summary>
	/// The number the server uses to receive this mail; 0 means receive all.
	/// </summary>
	public int no;
	public string sender_id;
	public E_ITEM item_id;
	public int count;
	public int coin;
	public string event_name;
	public DateTime send_time;
}

public class InfoMail_Send
{
	public string receiver_id;
	public DateTime send_time;
}

public class InfoPrizeSend
{
	public int no;
	public string receiver_id;
	public DateTime send_time;
}
