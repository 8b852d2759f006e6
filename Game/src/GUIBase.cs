using UnityEngine;
using System.Collections.Generic;

// NGUI와 다르게 Vertex의 중심에 ポジション을 유지함
public abstract class GUIBase : MonoBehaviour
{
	/// <summary>
	/// A value of -1 means no finger is tracked; every Show and Hide call resets it to -1.
	/// </summary>
	private int mFingerID								= -1;
	private Vector2 mFingerPos							= new Vector2();
	private Rect mFrameRect								= new Rect();
	private Rect mOutletRect							= new Rect();

    /// <summary>
    /// This list holds every installed panel; the static Tick and TouchedWindow walk it in the
    /// order of install.
    /// </summary>
    private static List<GUIBase> msWinList = new List<GUIBase>();
	/// <summary>
	/// Clears hover and click flags on every panel, so no release that arrives later sends a click.
	/// </summary>
	public static void Reset()
	{
		foreach (GUIBase _win in msWinList)
		{
			_win.mWasMouseOver	= false;
			_win.mClicked		= false;
		}
	}
    private MeshRenderer mRenderer;
    public MeshRenderer Renderer { get { return mRenderer; } }
    private GUI_STATE mState;
	private bool mInstalled;
	private bool mWasMouseOver;
	private bool mClicked;
	public GUI_STATE State { get { return mState; } }
	public bool IsClicked { get { return mClicked; } }

	private float mOldScreenWidth;
	private float mOldScreenHeight;
	private float mOldClickMoveX;
	private float mOldClickMoveY;

	private float mMeshWidth;        			// 메쉬의 Width
	private float mMeshHeight;       			// 메쉬의 Height
	private float mCameraSize;       			// 카메라의 size
	private float mWidth;            			// 화면 크기에 따른 실제 출력될 Width
	private float mHeight;							// 화면 크기에 따른 실제 출력될 Height
	private float mCenterX;							// 화면 크기에 따른 실제 출력될 Center.X
	private float mCenterY;							// 화면 크기에 따른 실제 출력될 Center.Y
	private float mPosX;							// Left Bottom 기준으로 화면 크기에 따른 실제 출력될 ポジション.X
	private float mPosY;							// Left Bottom 기준으로 화면 크기에 따른 실제 출력될 ポジション.Y
	private Vector3 mInitPos;
	private float mDelay;							// Show\Hide 명령에 Delay TIME_OUT
	private float mSpeedX;							// Show_From, Hide_To 에서 사용되는 속도.X
	private float mSpeedY;							// Show_From, Hide_To 에서 사용되는 속도.Y
	private float mDeltaX;
	private float mDeltaY;
	private bool mIgnoreMouseEvent;
	public void IgnoreMouseEvent(bool value) { mIgnoreMouseEvent = value; }

	public Rect FrameRect { get { return mFrameRect; } }
	public Rect OutletRect { get { return mOutletRect; } }

	public float Width { get { return mWidth; } }   
	public float Height { get { return mHeight; } }
	public float CenterX { get { return mCenterX; } }
	public float CenterY { get { return mCenterY; } }
	public float PosX { get { return mPosX; } }
	public float PosY { get { return mPosY; } }

	//! 초기화 처리
	public void Install(float width, float height, float camera_size)
	{
		// Install runs only once, until UnInstall is called; later calls keep the first mesh size
		// and position.
		if (mInstalled) return;

		mInstalled				= true;
		mState					= GUI_STATE.INIT;
		mWasMouseOver 			= false;
		mClicked				= false;
		mMeshWidth				= width;
		mMeshHeight				= height;
		mCameraSize 			= camera_size;
		mOldScreenWidth			= Screen.width;
		mOldScreenHeight		= Screen.height;
		// mInitPos is the resting position; all slide offsets are added to it and never written
		// back.
		mInitPos				= transform.localPosition;

		mRenderer				= gameObject.GetComponent<MeshRenderer>();

		if (mRenderer != null) mRenderer.enabled = false; 

		if (msWinList.Contains(this) == false) msWinList.Add(this);
		_EnableRenderers (false);
		// Sizes and rects must be set before Hide, because the hide path reads them.
		_UpdatePosition ();
		Hide();
	}

	//! 객체 정보를 제거합니다.
	public void UnInstall()
	{
		if (mInstalled == false) return;
		mInstalled = false;

		if (msWinList.Contains(this)) msWinList.Remove(this);
	}

	//! 윈도우의 ポジション을 Vector3 형 값으로 변경시킵니다.
	public void Reposition(Vector3 pos)
	{
		mInitPos				= pos;
		transform.localPosition = pos;

		_UpdatePosition();
	}

	/*!
	 * 윈도우의 ポジション를 float형 값으로 변경시킨다
	 *
	 * \param base_x
	 * Reposition 할 화면 기준에 따른 Center.X 값
	 * \param base_y
	 * Reposition 할 화면 기준에 따른 Center.Y 값
	 * \param dx
	 * base_x에 의한 ポジション 보정 값
	 * \param dy
	 * base_y에 의한 ポジション 보정 값
	 * \param base_height
	 * 화면 높이를 나타내는 값
	 */
	public void Reposition(float base_x, float base_y, float dx, float dy, float base_height)
	{
		// Positions are in units of one tenth. With base_height 960, a screen height of 480, a
		// width of 800 and base_x 1, x is 0.1 * (0.5 * 800 * 2 + dx), which is 80 + dx/10.
		float screen_scale = base_height / Screen.height;
		float x = 0.1f * ( 0.5f * base_x * Screen.width * screen_scale + dx );
		float y = 0.1f * ( 0.5f * base_y * Screen.height * screen_scale + dy );
		Vector3 pos = new Vector3(x, y, 0);

		Reposition(pos);
    }

	//! Show 관련 상태일 때 true, 그 외 status 일때 false을 반환
	public bool IsShow()
	{
		switch (mState)
		{
			case GUI_STATE.SHOW:
			case GUI_STATE.SHOWING:
			case GUI_STATE.SHOW_FROM_LEFT:
			case GUI_STATE.SHOW_FROM_RIGHT:
			case GUI_STATE.SHOW_FROM_TOP:
			case GUI_STATE.SHOW_FROM_BOTTOM: return true;
		}

		return false;
	}

	//! Show_From or Hide_To 상태 일 때 true를 반환
	public bool IsMoving()
	{
		switch (mState)
		{
			case GUI_STATE.SHOW_FROM_LEFT:
			case GUI_STATE.SHOW_FROM_RIGHT:
			case GUI_STATE.SHOW_FROM_TOP:
			case GUI_STATE.SHOW_FROM_BOTTOM:
			case GUI_STATE.HIDE_LEFT:
			case GUI_STATE.HIDE_RIGHT:
			case GUI_STATE.HIDE_TOP:
			case GUI_STATE.HIDE_BOTTOM: return true;
		}

		return false;
	}

	//! 윈도우를 화면에 Show 시킨다.
	public void Show()
	{
		Show(0.0f);
	}

	//! 윈도우를 화면에 설정된 delay 로 Show 시킨다.
	public void Show(float delay)
	{
		if (mInstalled == false) return;
		// Calling Show while already shown does nothing and keeps any click that is in progress.
		if (mState == GUI_STATE.SHOW) return;

		mDelay			= delay;
		mWasMouseOver	= false;
		mClicked		= false;
		mFingerID		= -1;
		mState			= GUI_STATE.SHOWING;

		// With a zero delay, this tick moves the panel to SHOW at once and calls OnShowing and
		// OnShow in the same call.
		_Tick(0.0f);
	}

	//! 윈도우를 화면에서 Hide 시킨다.
	public void Hide()
	{
		Hide(0.0f);
	}

	//! 윈도우를 화면에 설정된 delay 로 Hide 시킨다.
	public void Hide(float delay)
	{
		if (mInstalled == false) return;
		if (mState == GUI_STATE.HIDE) return;

		mDelay			= delay;
		mWasMouseOver	= false;
		mClicked		= false;
		mFingerID		= -1;
		mState			= GUI_STATE.HIDING;

		OnHiding();
		_Tick(0.0f);
	}

	//! 윈도우를 화면에 상단으로 부터 Show 시킨다.
	public void Show_FromTop()
	{
		Show_FromTop(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 상단으로 부터 Show 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Show_FromTop(float time_out, float delay)
	{
		// The distance is measured in pixels, with mInitPos scaled by 10 and mHeight taken from
		// the last position update. A time_out of zero gives an infinite speed.
		mSpeedY			= (0.5f * Screen.height - mInitPos.y * 10 + (mHeight * 0.5f)) / time_out;
		mDelay			= delay;


		if (mState != GUI_STATE.SHOW)
		{
			mWasMouseOver = false;
			mClicked = false;
			// If the panel is already sliding, it keeps its current offset and turns around from
			// where it is instead of jumping.
			if (IsMoving() == false)
			{
				mDeltaX = 0;
				// The start offset puts the panel just above the top edge of the screen.
				mDeltaY = -(mInitPos.y * 10) + Screen.height / 2 + mHeight / 2;
			}
			mFingerID = -1;
			mState = GUI_STATE.SHOW_FROM_TOP;
			if (mRenderer != null) mRenderer.enabled = true;
			_EnableRenderers(true);

			OnShowing();
			_Tick (0.0f);
		}
	}

	//! 윈도우를 화면에 상단으로 부터 Hide 시킨다.
	public void Hide_Top()
	{
		Hide_Top(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 상단으로 부터 Hide 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Hide_Top(float time_out, float delay)
	{
		mSpeedY			= (0.5f * Screen.height - mInitPos.y * 10 + (mHeight * 0.5f)) / time_out;
		mDelay			= delay;

		if (State != GUI_STATE.HIDE)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				// A hide starts from the resting position, so the offset begins at zero.
				mDeltaX = mDeltaY = 0f;
			}
			mFingerID = -1;
			mState = GUI_STATE.HIDE_TOP;

			OnHiding();
			_Tick(0.0f);
		}
	}

	//! 윈도우를 화면에 하단으로 부터 Show 시킨다.
	public void Show_FromBottom()
	{
		Show_FromBottom(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 하단으로 부터 Show 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Show_FromBottom(float time_out, float delay)
	{
		mSpeedY			= (0.5f * Screen.height + mInitPos.y * 10 + (mHeight * 0.5f)) / time_out;
		mDelay			= delay;

		if (mState != GUI_STATE.SHOW)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = 0;
				mDeltaY = -(mInitPos.y * 10) - Screen.height / 2 - mHeight / 2;
			}
			mFingerID = -1;
			mState = GUI_STATE.SHOW_FROM_BOTTOM;
			if (mRenderer != null) mRenderer.enabled = true;
			_EnableRenderers(true);

			OnShowing();
			_Tick (0.0f);
		}
	}

	//! 윈도우를 화면에 하단으로 부터 Hide 시킨다.
	public void Hide_Bottom()
	{
		Hide_Bottom(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 하단으로 부터 Hide 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Hide_Bottom(float time_out, float delay)
	{
		mSpeedY			= (0.5f * Screen.height + mInitPos.y * 10 + (mHeight * 0.5f)) / time_out;
		mDelay			= delay;

		if (State != GUI_STATE.HIDE)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = mDeltaY = 0f;
			}
			mFingerID = -1;
			mState = GUI_STATE.HIDE_BOTTOM;

			OnHiding();
			_Tick(0.0f);
		}
	}

	//! 윈도우를 화면에 우측 부터 Show 시킨다.
	public void Show_FromRight()
	{
		Show_FromRight(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 우측부터 Show 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Show_FromRight(float time_out, float delay)
	{
		mSpeedX			= (0.5f * Screen.width - mInitPos.x * 10 + (mWidth * 0.5f)) / time_out;
		mDelay			= delay;

		if (mState != GUI_STATE.SHOW)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = -(mInitPos.x * 10) + Screen.width / 2 + Width / 2;
				mDeltaY = 0;
			}
			mFingerID = -1;
			mState = GUI_STATE.SHOW_FROM_RIGHT;
			if (mRenderer != null) mRenderer.enabled = true;
			_EnableRenderers(true);

			OnShowing();
			_Tick (0.0f);
		}
	}

	//! 윈도우를 화면에 우측 부터 Hide 시킨다.
	public void Hide_Right()
	{
		Hide_Right(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 우측 부터 Hide 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Hide_Right(float time_out, float delay)
	{
		mSpeedX			= (0.5f * Screen.width - mInitPos.x * 10 + (mWidth * 0.5f)) / time_out;
		mDelay			= delay;

		if (State != GUI_STATE.HIDE)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = mDeltaY = 0f;
			}
			mFingerID = -1;
			mState = GUI_STATE.HIDE_RIGHT;

			OnHiding();
			_Tick(0.0f);
		}
	}

	//! 윈도우를 화면에 좌측 부터 Show 시킨다.
	public void Show_FromLeft()
	{
		Show_FromLeft(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 좌측부터 Show 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Show_FromLeft(float time_out, float delay)
	{
		mSpeedX			= (0.5f * Screen.width + mInitPos.x * 10 + (mWidth * 0.5f)) / time_out;
		mDelay			= delay;

		if (mState != GUI_STATE.SHOW)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = -(mInitPos.x * 10) - Width / 2 - Screen.width / 2;
				mDeltaY = 0f;
			}
			mFingerID = -1;
			mState = GUI_STATE.SHOW_FROM_LEFT;
			if (mRenderer != null) mRenderer.enabled = true;
			_EnableRenderers(true);

			OnShowing();
			_Tick (0.0f);
		}
	}

	//! 윈도우를 화면에 좌측 부터 Hide 시킨다.
	public void Hide_Left()
	{
		Hide_Left(0.5f, 0.0f);
	}

	/*!
	 * 윈도우를 delay 인자값으로 좌측 부터 Hide 시킨다.
	 * \param time_out
	 * 화면에 출력되기 까지 소요되어질 시간
	 */
	public void Hide_Left(float time_out, float delay)
	{
		mSpeedX			= (0.5f * Screen.width + mInitPos.x * 10 + (mWidth * 0.5f)) / time_out;
		mDelay			= delay;

		if (State != GUI_STATE.HIDE)
		{
			mWasMouseOver = false;
			mClicked = false;
			if (IsMoving() == false)
			{
				mDeltaX = mDeltaY = 0f;
			}
			mFingerID = -1;
			mState = GUI_STATE.HIDE_LEFT;

			OnHiding();
			_Tick(0.0f);
		}
	}

	/// <summary>
	/// On mobile this reads touch 0 and fails if there is no touch. The next release then counts as
	/// a click inside the panel.
	/// </summary>
	public void ForceClick()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
		{
			Touch _touch = Input.GetTouch(0);

			mFingerID			= _touch.fingerId;
			mFingerPos			= _touch.position;

			mOldClickMoveX		= mFingerPos.x;
			mOldClickMoveY		= mFingerPos.y;
		}
		break;

		default:
		{
			mOldClickMoveX		= Input.mousePosition.x;
			mOldClickMoveY		= Input.mousePosition.y;
		}
		break;
		}

		mClicked			= true;
		mWasMouseOver		= true;
	}

	private bool _IsTouching()
	{
		// Only a press that OnClicking accepted is followed.
		if (mClicked == false) return false;

		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i=0; i<Input.touchCount; ++i)
			{
				Touch _touch				= Input.GetTouch(i);
				// Only the finger that started the click is followed; other touches are ignored.
				if (_touch.fingerId != mFingerID) continue;

				switch ( _touch.phase )
				{
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
				{
					return false;
				}

				default:
				{
					mFingerPos			= _touch.position;
					return true;
				}
				}
			}
		}
		else if (Input.GetMouseButton(0)) return true;

		return false;
	}

	private bool _IsTouchDown()
	{
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i=0; i<Input.touchCount; ++i)
			{
				Touch _touch					= Input.GetTouch(i);

				if (_touch.phase == TouchPhase.Began)
				{
					// A press counts only when it starts inside FrameRect; on mobile, the first
					// finger that matches is taken.
					if (FrameRect.Contains(_touch.position))
					{
						mFingerID			= _touch.fingerId;
						mFingerPos			= _touch.position;
						return true;
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			return FrameRect.Contains( Input.mousePosition );
		}

		return false;
	}

	private bool _IsTouchUp()
	{
		if (mClicked == false) return false;

		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			for (int i=0; i<Input.touchCount; ++i)
			{
				Touch _touch					= Input.GetTouch(i);

				if (_touch.phase == TouchPhase.Canceled ||
					_touch.phase == TouchPhase.Ended)
				{
					if (_touch.fingerId == mFingerID) return true;
				}
			}
		}
		else if (Input.GetMouseButtonUp(0)) return true;

		return false;
	}

	protected abstract void OnShowing();
	protected abstract void OnShow();
	protected abstract void OnHiding();
	protected abstract void OnHide();
	protected abstract void OnMouseEnter();
	protected abstract void OnMouseLeave();
	/// <summary>
	/// Returning true starts a click; returning false ignores the press.
	/// </summary>
	protected abstract bool OnClicking(float x, float y);
	protected abstract void OnClickMove(float x, float y);
	protected abstract void OnClick(bool success);

	//! GUI_STATE 따른 부가 기능을 수행함 MouseClick 신호 처리
	private void _Tick(float deltaTime)
	{
		// The state is taken before any change, so the panel is moved on the same tick that a
		// slide ends.
		GUI_STATE _state = State;

		// Input is handled only when the panel is fully shown, not while it slides or waits on a
		// delay.
		if (State == GUI_STATE.SHOW && mIgnoreMouseEvent == false)
		{
			if (_IsTouchDown())
			{
				if (Application.platform == RuntimePlatform.Android ||
					Application.platform == RuntimePlatform.IPhonePlayer)
				{
					mOldClickMoveX				= mFingerPos.x;
					mOldClickMoveY				= mFingerPos.y;

					if (OnClicking(mFingerPos.x, mFingerPos.y))
					{
						mClicked				= true;
						mWasMouseOver			= true;
					}
				}
				else
				{
					mOldClickMoveX				= Input.mousePosition.x;
					mOldClickMoveY				= Input.mousePosition.y;

					if (OnClicking(Input.mousePosition.x, Input.mousePosition.y))
					{
						mClicked				= true;
						mWasMouseOver			= true;
					}
				}
			}
			else if (_IsTouchUp())
			{
				// The flag is true only if the release happened inside OutletRect or ForceClick
				// was called.
				OnClick(mWasMouseOver);

				mClicked						= false;
				mWasMouseOver					= false;
			}
			else if (_IsTouching())
			{
				if (mWasMouseOver == false)
				{
					mWasMouseOver				= true;
					OnMouseEnter();
				}

				if (Application.platform == RuntimePlatform.Android ||
					Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if (mOldClickMoveX != mFingerPos.x ||
						mOldClickMoveY != mFingerPos.y)
					{
						OnClickMove ( mFingerPos.x, mFingerPos.y );
						mOldClickMoveX 			= mFingerPos.x;
						mOldClickMoveY 			= mFingerPos.y;
					}

					// OutletRect is 10 pixels wider than the frame on each side, so a small drift
					// past the edge still counts as inside.
					if (OutletRect.Contains(mFingerPos))
					{
						mWasMouseOver 			= true;
					}
					else
					{
						mWasMouseOver 			= false;
					}
				}
				else
				{
					if (mOldClickMoveX != Input.mousePosition.x ||
						mOldClickMoveY != Input.mousePosition.y)
					{
						OnClickMove(Input.mousePosition.x, Input.mousePosition.y);
						mOldClickMoveX 			= Input.mousePosition.x;
						mOldClickMoveY 			= Input.mousePosition.y;
					}

					if (OutletRect.Contains(Input.mousePosition))
					{
						mWasMouseOver 			= true;
					}
					else
					{
						mWasMouseOver 			= false;
					}
				}
			}
			else if (mClicked && mWasMouseOver)
			{
				// Once the press stops being tracked without a release, a leave event fires a
				// single time.
				mWasMouseOver					= false;
				OnMouseLeave();
			}
		}

		// ! Delay 기능 수행
		if (mDelay > 0.0f)
		{
			// Whatever time is left after the delay runs out is used by the slide on this same
			// tick.
			if (mDelay <= deltaTime)
			{
				deltaTime			-= mDelay;
				mDelay				= 0.0f;
			}
			else
			{
				mDelay				-= deltaTime;
			}
		}

		// Delay 시간 처리 끝
		if (mDelay == 0.0f)
		{
			switch (mState)
			{
			case GUI_STATE.SHOWING:
				if (renderer != null)
				{
					renderer.enabled = true;
				}

				_EnableRenderers(true);
				mDeltaX				= mDeltaY = 0.0f;

				mState				= GUI_STATE.SHOW;

				// A plain Show calls OnShowing here, but a slide calls it when it starts.
				OnShowing();
				OnShow();
				break;

			case GUI_STATE.HIDING:
				mDeltaX				= mDeltaY = 0.0f;
				mState				= GUI_STATE.HIDE;

				if (mRenderer != null) mRenderer.enabled = false;
				_EnableRenderers(false);

				OnHide();
				break;

			case GUI_STATE.SHOW_FROM_LEFT:
				mDeltaX				+= mSpeedX * deltaTime;

				if (mDeltaX >= 0.0f)
				{
					mDeltaX			= mDeltaY = 0.0f;
					mState			= GUI_STATE.SHOW;

					OnShow();
				}
				break;

			case GUI_STATE.HIDE_LEFT:
			{
				mDeltaX					-= mSpeedX * deltaTime;

				// The panel is hidden once its right edge passes the left edge of the screen.
				if (mDeltaX + mInitPos.x * 10 + (Width / 2) <= -Screen.width / 2)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.HIDE;

					if (mRenderer != null) mRenderer.enabled = false;
					_EnableRenderers(false);

					OnHide();
				}
			} break;

			case GUI_STATE.SHOW_FROM_RIGHT:
			{
				mDeltaX					-= mSpeedX * deltaTime;

				if (mDeltaX <= 0.0f)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.SHOW;

					OnShow();
				}
			} break;

			case GUI_STATE.HIDE_RIGHT:
			{
				mDeltaX					+= mSpeedX * deltaTime;

				// The panel is hidden once its left edge passes the right edge of the screen.
				if (mDeltaX + mInitPos.x * 10 - (Width / 2) >= Screen.width / 2)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.HIDE;

					if (mRenderer != null) mRenderer.enabled = false;
					_EnableRenderers(false);

					OnHide();
				}
			} break;

			case GUI_STATE.SHOW_FROM_TOP:
				mDeltaY					-= mSpeedY * deltaTime;
				if (mDeltaY <= 0.0f)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.SHOW;

					OnShow();
				}
				break;

			case GUI_STATE.HIDE_TOP:
			{
				mDeltaY				+= mSpeedY * deltaTime;
				// The check uses the bottom edge of the panel against the top of the screen, so it
				// is hidden only when fully off screen.
				if (mDeltaY + mInitPos.y * 10 - (mHeight / 2) >= Screen.height / 2)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.HIDE;

					if (mRenderer != null) mRenderer.enabled = false;
					_EnableRenderers(false);

					OnHide();
				}
			} break;

			case GUI_STATE.SHOW_FROM_BOTTOM:
			{
				mDeltaY					+= mSpeedY * deltaTime;
				if (mDeltaY >= 0.0f)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.SHOW;

					OnShow();
				}
			} break;

			case GUI_STATE.HIDE_BOTTOM:
			{
				mDeltaY					-= mSpeedY * deltaTime;
				if (mDeltaY + mInitPos.y * 10 + (mHeight / 2) < -Screen.height / 2)
				{
					mDeltaX				= mDeltaY = 0.0f;
					mState				= GUI_STATE.HIDE;

					if (mRenderer != null) mRenderer.enabled = false;
					_EnableRenderers(false);

					OnHide();
				}
			} break;

			default: break;
			}
		}


		// While the panel is at rest, it is moved only when the resolution changes.
		if ( _state!=GUI_STATE.SHOW && _state!=GUI_STATE.HIDE )
		{
			_UpdatePosition ();
		}
		else if ( mOldScreenHeight != Screen.height || mOldScreenWidth != Screen.width )
		{
			_UpdatePosition ();
		}
	}

	private void _UpdatePosition()
	{
		Vector3 _pos				= mInitPos;
		// 윈도우 위치를 delta 값 만큼 변경 처리 시킨다.
		_pos.x						+= (mDeltaX / Screen.height) * 2 * mCameraSize;
		_pos.y						+= (mDeltaY / Screen.height) * 2 * mCameraSize;
		transform.localPosition		= _pos;

		// 현재 Resolution 정보을 갱신 처리한다.
		mOldScreenWidth				= Screen.width;
		mOldScreenHeight			= Screen.height;

		// 윈도우 메쉬 크기를 Height 기준에 따른 OnScreen 크기로 변경
		mWidth						= (mMeshWidth / mCameraSize) * Screen.height;
		mHeight						= (mMeshHeight / mCameraSize) * Screen.height;

		// 현재 윈도우 Width 기준에 따른 OnScreen 의 Center 값 계산
		mCenterX 					= (Screen.width * 0.5f) + (_pos.x / mCameraSize) * Screen.height;
		mCenterY					= (Screen.height * 0.5f) + (_pos.y / mCameraSize) * Screen.height;

		// 현재 윈도우의 OnScreen 의 Left,Bottom 위치 계산
		// Left,Bottom WorldPosition Vector3(-1,-1,0)
		mPosX 						= mCenterX - (mWidth * 0.5f);
		mPosY						= mCenterY - (mHeight * 0.5f);

		// MouseClick 의 위치 정보를 갱신처리 시킨다
		mFrameRect.x 				= mPosX + mDeltaX;
		mFrameRect.y 				= mPosY + mDeltaY;
		mFrameRect.width 			= mWidth;
		mFrameRect.height			= mHeight;

		mOutletRect.x	 			= mFrameRect.x - 10.0f;
		mOutletRect.y	 			= mFrameRect.y - 10.0f;
		mOutletRect.width 			= mFrameRect.width + 20.0f;
		mOutletRect.height			= mFrameRect.height + 20.0f;
	}

	public static void Tick(float elapsed_time)
	{
		// A copy of the list is walked, so a callback may install or uninstall panels during the
		// tick.
		foreach (GUIBase _win in msWinList.ToArray())
		{
			_win._Tick(elapsed_time);
		}
	}

	public static GUIBase TouchedWindow
	{
		get
		{
			// The first shown panel in install order with a tracked press wins.
			foreach (GUIBase _win in msWinList)
			{
				if (_win.IsShow() == false) continue;
				if (_win.mIgnoreMouseEvent) continue;
				if (_win._IsTouching())
				{
					return _win;
				}
			}
			return null;
		}
	}

	private void _EnableRenderers(bool value)
	{
		// Only the children are changed; the renderer on the panel itself is handled on its own.
		for (int i=0; i<gameObject.transform.childCount; ++i)
		{
			Transform _child			= transform.GetChild(i);

			MeshRenderer[] _mrs		= _child.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer _mr in _mrs)
			{
				_mr.enabled			= value;
			}

			SkinnedMeshRenderer[] _smrs = _child.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer _smr in _smrs)
			{
				_smr.enabled		= value;
			}
		}
	}
}
