// Stands in for SmoothMoves' BoneAnimation (bone-animated characters): a clip played by name counts as playing for a
// set time; nothing is drawn.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		public const float clipTime = 1;
		float end = -1;
		public string clip { get; private set; }

		public bool isPlaying { get { return Time.time < end; } }
		public void Play(string clipName) { clip = clipName; end = Time.time + clipTime; }
		public void Stop() { end = -1; }
		public void Sample() { }
	}
}
