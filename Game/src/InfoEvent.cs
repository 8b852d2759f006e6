using Raldevex;

/// <summary>
/// One running event from the server's event list.
/// </summary>
public class InfoEvent
{
	public E_EVENT event_id { get; set; }
}
