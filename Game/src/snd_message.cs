/// <summary>
/// A queued sound request; SoundMgr.Update lowers delay and plays it once delay reaches zero or
/// below.
/// </summary>
internal class snd_message
{
	public SOUND channel;
	public string sound_name;
	public bool   repeat;
	public float  delay;
	public float  volume;
}
