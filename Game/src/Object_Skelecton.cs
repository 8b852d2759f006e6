using UnityEngine;

public class Object_Skelecton : MonoBehaviour
{
	public SmoothMoves.BoneAnimation anim;
	
	// Use this for initialization
	void Start()
	{
		anim.Play("Skull");
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
