// Stand-in for NGUI 2's UIPanel, UIDraggablePanel, SpringPanel, UIAnchor and UICamera: panel positions and clip ranges, no rendering or touch input (the host sends the events).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Clip rectangle: x, y = centre, z, w = size.
	[SerializeField] Vector4 mClipRange;

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}

public class UIDraggablePanel : MonoBehaviour
{
	bool mHasStart;
	Vector3 mStartPosition;
	Vector4 mStartClip;

	void Awake() { RememberStart(); }

	void RememberStart()
	{
		if (mHasStart) return;
		mHasStart = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) mStartClip = panel.clipRange;
	}

	// Moves the panel's content, keeping the clipped area where it is on screen.
	public void MoveRelative(Vector3 relative)
	{
		RememberStart();
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null) return;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
	}

	// Brings the content back to where it started.
	public void ResetPosition()
	{
		RememberStart();
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipRange = mStartClip;
	}
}

public class SpringPanel : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
	// Offset relative to the screen size (not applied: there is no screen layout here).
	public Vector2 relativeOffset = Vector2.zero;
}

public class UICamera : MonoBehaviour { }
