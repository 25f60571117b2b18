/*
 * Scrolls a vertical list of cells by moving its anchor's relativeOffset.y with touch input.
 * Dragging with the first finger moves the list directly and resists past the ends. A swipe sets a
 * velocity that decays each frame. When no finger is down, Update pulls an overscrolled list back
 * inside the range 0.5 to -4.15.
 */
using UnityEngine;
using System;

public class StageBlocksScroll : MonoBehaviour
{
	bool isFingerDown;
	float lastSwipeVel;
	public GameObject pnCellGroup;

	UIAnchor anchor;
	Vector2 lastPosition = new Vector2();
	float screenH;

	// Use this for initialization
	void Start ()
	{
		screenH = Screen.height;
		anchor = pnCellGroup.GetComponent<UIAnchor>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float top = anchor.relativeOffset.y;
		if (!isFingerDown)
		{
			if (top > 0.5f)
			{
				lastSwipeVel = 0;
				// The pull-back speed grows with the overshoot; at 0.7 the list moves up by 5 ×
				// 0.2 = 1 unit per second at that moment.
				anchor.relativeOffset.y -= 5f * Time.deltaTime * (top - 0.5f);
			}
			else if (top < -4.15f)
			{
				lastSwipeVel = 0;
				anchor.relativeOffset.y += 5f * Time.deltaTime * (-4.15f - top);
			}
			else if (Mathf.Abs(lastSwipeVel) > 0.001f)
			{
				anchor.relativeOffset.y += lastSwipeVel;
				// The velocity is per frame and is multiplied by 0.92 each frame until it drops to
				// 0.001 or less.
				lastSwipeVel *= 0.92f;
			}
		}
	}

	void OnFingerDown(FingerDownEvent e)
	{
		if (e.Finger.Index == 0)
		{
			isFingerDown = true;
			lastPosition = e.Position;
			lastSwipeVel = 0;
		}
	}

	void OnFingerUp(FingerUpEvent e)
	{
		if (e.Finger.Index == 0)
		{
			isFingerDown = false;
		}
	}

	void OnDrag(DragGesture gesture)
	{
		if (isFingerDown)
		{
			// Pixel delta divided by screen height below. Movement past 0.5 or -4.15 is halved,
			// and past 1 or -4.5 it stops.
			float delta = gesture.Position.y - lastPosition.y;
			lastPosition = gesture.Position;
			float top = anchor.relativeOffset.y;
			if (delta > 0)
			{
				if (top >= 1)
				{
					delta = 0;
				}
				else if (top >= 0.5f)
				{
					delta *= 0.5f;
				}
			}
			else
			{
				if (top < -4.5f)
				{
					delta = 0;
				}
				else if (top < -4.15)
				{
					delta *= 0.5f;
				}
			}

			anchor.relativeOffset.y += delta / screenH;
		}
	}

	void OnSwipe(SwipeGesture gesture)
	{
		if (anchor.relativeOffset.y >= 0.5 || anchor.relativeOffset.y <= -5.5)
		{
			return;
		}

		if (gesture.Direction == FingerGestures.SwipeDirection.Up)
		{
			// A swipe velocity of 1000 gives 0.02 per frame.
			lastSwipeVel = gesture.Velocity / 50000;
		}
		else if (gesture.Direction == FingerGestures.SwipeDirection.Down)
		{
			lastSwipeVel = -gesture.Velocity / 50000;
		}
	}
}
