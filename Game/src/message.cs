/// <summary>
/// A board message waiting in Object_Ball_List's queue until remain_time runs out.
/// </summary>
public class message
{
	public MSG msg;
	public int key;
	public float remain_time;
}
