using UnityEngine;

namespace jalriNor.UI
{
	/// <summary>
	/// Sits on each button; the handlers tell the buttons apart by the name of the button it is on.
	/// </summary>
	public class UIEvent : MonoBehaviour
	{
		public UIAction uiAction;
		public string actionValue;

		// NGUI's message for a click on the button.
		void OnClick()
		{
			UIActionHandler.Instance.onHandleAction(uiAction, actionValue, this);
		}
	}
}
