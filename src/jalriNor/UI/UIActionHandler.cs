namespace jalriNor.UI
{
	public enum UIAction { Click }

	public delegate bool HandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent);

	/// <summary>
	/// Hands every button event to all the screens that subscribed to onHandleAction.
	/// </summary>
	public class UIActionHandler
	{
		public static readonly UIActionHandler Instance = new UIActionHandler();

		public HandleAction onHandleAction;
	}
}
