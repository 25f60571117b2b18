using UnityEngine;

namespace jalriNor.UI
{
	/// <summary>
	/// A screen that MainUi shows; isShowFeatureView asks MainUi to show its feature view with it.
	/// </summary>
	public class AbsUI : MonoBehaviour
	{
		public bool isShowFeatureView;

		public virtual void Show()
		{
			gameObject.SetActiveRecursively(true);
		}

		public virtual bool Hide()
		{
			gameObject.active = false;
			return true;
		}
	}
}
