/*
 * Plays a colored animal's bone animation, then flies it along a quadratic Bezier curve from the
 * start point, past a random point below and to the right, to 600 units above the start, and
 * returns it to Root via PushAnimal when done.
 */
using UnityEngine;

public class Object_Animal : MonoBehaviour {
	public SmoothMoves.BoneAnimation anim;

	float m_elapsedTime;
	Vector3[] m_pos = new Vector3[3];

	public void Play( Raldevex.E_CELL _color ,Vector3 _pos) {
		this.gameObject.SetActive( true );
		// Resetting the clock restarts the curve at its start point.
		m_elapsedTime = 0;
		switch( _color )
		{
		case Raldevex.E_CELL.RED_ANIMAL:
			anim.Play( "Bird" );
			break;
		case Raldevex.E_CELL.YELLOW_ANIMAL:
			anim.Play( "Bear" );
			break;
		case Raldevex.E_CELL.BLUE_ANIMAL:
			anim.Play( "Elephant" );
			break;
		case Raldevex.E_CELL.BROWN_ANIMAL:
			anim.Play( "Monkey" );
			break;
		case Raldevex.E_CELL.GREEN_ANIMAL:
			anim.Play( "Crocodile" );
			break;
		case Raldevex.E_CELL.PURPLE_ANIMAL:
			anim.Play( "Squirrel" );
			break;
		case Raldevex.E_CELL.PINK_ANIMAL:
			anim.Play( "Pig" );
			break;
		default:
			break;
		}

		m_pos [0] = _pos;
		// Middle control point; the path bends toward it but does not pass through it.
		m_pos [1] = _pos + new Vector3 (UnityEngine.Random.Range (100, 300), UnityEngine.Random.Range (-500, -400));
		m_pos [2] = _pos + new Vector3 (0, 600);
	}

	public void Hide()
	{
		anim.Stop ();
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		m_elapsedTime += Time.deltaTime;

		// t stays 0 for 0.2 s, then rises linearly to reach 1 at 1.7 s.
		float t = Mathf.Min( 1f, Mathf.Max( 0f, m_elapsedTime - 0.2f ) / 1.5f );

		// At t = 0.5 this gives 0.25·p0 + 0.5·p1 + 0.25·p2.
		float x = (1f - t) * (1f - t) * m_pos[0].x + 2f * t * (1f - t) * m_pos[1].x + t * t * m_pos[2].x;
		float y = (1f - t) * (1f - t) * m_pos[0].y + 2f * t * (1f - t) * m_pos[1].y + t * t * m_pos[2].y;

		transform.localPosition = new Vector3 (x, y, 0);

		if (t >= 1f) {
			Root.Instance.PushAnimal ( this );
		}
	}
}
