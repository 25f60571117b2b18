using UnityEngine;

/// <summary>
/// The saved game: each field is read from and written to PlayerPrefs.
/// </summary>
public class GameContext
{
	public int opermode { get { return PlayerPrefs.GetInt("opermode"); } set { PlayerPrefs.SetInt("opermode", value); } }
	public int stage_pass { get { return PlayerPrefs.GetInt("stage_pass"); } set { PlayerPrefs.SetInt("stage_pass", value); } }
	public int coins { get { return PlayerPrefs.GetInt("coins"); } set { PlayerPrefs.SetInt("coins", value); } }
	// The dart and the board in use, numbered from 0 in the order of the shop's lists.
	public int dart { get { return PlayerPrefs.GetInt("dart"); } set { PlayerPrefs.SetInt("dart", value); } }
	public int board { get { return PlayerPrefs.GetInt("board"); } set { PlayerPrefs.SetInt("board", value); } }
	public bool setting_mode_pressed { get { return Get("setting_mode_pressed", false); } set { Set("setting_mode_pressed", value); } }
	public bool soundon { get { return Get("soundon", true); } set { Set("soundon", value); } }
	public bool musicon { get { return Get("musicon", true); } set { Set("musicon", value); } }
	public bool notificationon { get { return Get("notificationon", true); } set { Set("notificationon", value); } }
	public bool mode_snooker { get { return Get("mode_snooker", false); } set { Set("mode_snooker", value); } }
	public bool mode_golf { get { return Get("mode_golf", false); } set { Set("mode_golf", value); } }

	static bool Get(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void Set(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
