// Stand-in for FingerGestures' touch events: the host fills them in and sends them as messages.
using UnityEngine;

public class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public class Finger
	{
		public int Index;
	}
}

public class FingerDownEvent
{
	public FingerGestures.Finger Finger;
	public Vector2 Position;
}

public class FingerUpEvent
{
	public FingerGestures.Finger Finger;
}

public class DragGesture
{
	public Vector2 Position;
}

public class SwipeGesture
{
	public FingerGestures.SwipeDirection Direction;
	public float Velocity;
}
