// Stand-in for the UIToolkit touch UI library, not the library: widgets placed in its screen frame
// (x from the left, y from the top and negative downward) and touchable buttons. A touch that ends
// inside a visible, enabled touchable widget calls its handler. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISprite
{
	public Vector3 position;
	public float width;
	public float height;
	public bool hidden;

	public UISprite(float x, float y, float width, float height)
	{
		position = new Vector3(x, y, 0);
		this.width = width;
		this.height = height;
	}

	/// <summary>
	/// Whether a point in Unity's touch frame (y up from the bottom) lies on the widget.
	/// </summary>
	public bool Contains(Vector2 point)
	{
		float fY = point.y - Screen.height;
		return point.x >= position.x && point.x <= position.x + width && fY <= position.y && fY >= position.y - height;
	}
}

public class UITouchableSprite : UISprite
{
	static List<UITouchableSprite> touchables = new List<UITouchableSprite>();
	static UITouchDispatcher dispatcher;
	public bool disabled;
	public Action onTouchUpInside;

	public UITouchableSprite(float x, float y, float width, float height) : base(x, y, width, height)
	{
		touchables.Add(this);
		if (!dispatcher) dispatcher = new GameObject("UIToolkit").AddComponent<UITouchDispatcher>();
	}

	internal static void TouchEnded(Vector2 point)
	{
		UITouchableSprite touched = touchables.Find(w => !w.hidden && !w.disabled && w.Contains(point));
		if (touched != null && touched.onTouchUpInside != null) touched.onTouchUpInside();
	}
}

public class UIStateButton : UITouchableSprite
{
	public int state;

	public UIStateButton(float x, float y, float width, float height) : base(x, y, width, height)
	{
	}
}

public class UITouchDispatcher : MonoBehaviour
{
	void Update()
	{
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Ended) UITouchableSprite.TouchEnded(touch.position);
	}
}
