using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.UI;

/// <summary>
/// The UI root: shows one screen at a time and remembers the ones before it, with the feature
/// view and the dialog. Its Start hides the screens, after theirs have run.
/// </summary>
public class MainUi : MonoBehaviour
{
	public static MainUi Instance;
	// The board tried on in the shop; below 0, the board in use is marked.
	public static int boardMode = -1;

	public AbsUI[] screens;
	public ShopUIManager shop;
	public GameObject featureView;
	public GameObject dialog;
	public UILabel dialogText;
	public GameObject dialogPlay;

	AbsUI shown;
	Stack<AbsUI> before = new Stack<AbsUI>();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		foreach (AbsUI ui in screens)
		{
			ui.Hide();
		}
	}

	public void Show(AbsUI ui)
	{
		if (shown != null)
		{
			shown.Hide();
			before.Push(shown);
		}
		Open(ui);
	}

	public void Back()
	{
		shown.Hide();
		shown = null;
		if (before.Count > 0)
		{
			Open(before.Pop());
		}
	}

	void Open(AbsUI ui)
	{
		shown = ui;
		ui.gameObject.active = true;
		featureView.active = ui.isShowFeatureView;
		dialog.active = false;
		ui.Show();
	}

	/// <summary>
	/// With textOnly false the dialog also offers its play button.
	/// </summary>
	public void ShowDialog(bool textOnly, string text)
	{
		dialog.active = true;
		dialogText.text = text;
		dialogPlay.active = !textOnly;
	}

	public void ShowShop(string item)
	{
		Show(shop);
	}

	/// <summary>
	/// Marks the dart and the board in use among the shop lists' items; for modes, the owned ones.
	/// </summary>
	public void RefreshAllItem(bool darts, bool boards, bool modes)
	{
		if (darts)
		{
			Mark(shop.dartScroll, Singleton<GameContext>.Instance.dart);
		}
		if (boards)
		{
			Mark(shop.boardScroll, boardMode >= 0 ? boardMode : Singleton<GameContext>.Instance.board);
		}
		if (modes)
		{
			shop.Refresh();
		}
	}

	static void Mark(GameObject list, int used)
	{
		for (int i = 0; i < list.transform.children.Count; i ++)
		{
			list.transform.children[i].GetComponent<UISprite>().spriteName = i == used ? "block_green" : "block_blue";
		}
	}
}
