// Stand-in for NGUI's widgets: only the members the scripts call. They keep their state; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public Color color = Color.white;
	public Effect effectStyle = Effect.Shadow;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = Color.white;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	public GameObject container;
}

public class UIStretch : MonoBehaviour
{
	public GameObject container;
}

public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}
}

public class UIImageButton : MonoBehaviour
{
	/// <summary>
	/// The button's sprite shows the first name when state is true, else the second.
	/// </summary>
	public void SetSprite(bool state, string trueName, string falseName)
	{
		GetComponent<UISprite>().spriteName = state ? trueName : falseName;
	}
}
