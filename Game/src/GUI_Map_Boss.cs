/*
 * Holds an episode number and tests whether a point lies inside its circle collider.
 */
using UnityEngine;

public class GUI_Map_Boss : MonoBehaviour
{
	public	int						number_episode;

	public CircleCollider2D			colid;

	public bool Touching( Vector2 point )
	{
		if( colid.OverlapPoint( point ) ) {
			return true;
		}
		return false;
	}
}
