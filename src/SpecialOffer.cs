/*
 * Shows a limited-time offer chosen by ConfigData, with a picture, a price and a countdown. Show
 * loads the offer by index and resets the timer. Update ticks the timer down and calls Show again
 * when it runs out or when the static update flag is set elsewhere.
 */
using UnityEngine;

using jalriNor.UI;
using jalriNor.Unity;
using jalriNor.Cs;
using jalriNor.Excel;

public class SpecialOffer : AbsUI
{
	public GameObject imPic;
	public GameObject lbPrice;
	public UILabel lbTimer;
	public static bool update;

	float timer;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{

	}

	public override void Show()
	{
		int index = Singleton<ConfigData>.Instance.GetSpecialOfferIndex();
		// Indexes above 4 mean there is no offer to show, so the screen goes back instead of
		// drawing.
		if (index > 4)
		{
			MainUi.Instance.Back();
			return;
		}

		timer = Singleton<ConfigData>.Instance.GetSpecialLeftTime();
		// The picture path uses the index plus one, so index 0 loads Pics/bg_lto1.
		Texture t = Resources.Load("Pics/bg_lto" + (index + 1)) as Texture;
		imPic.GetComponent<UITexture>().mainTexture = t;
		lbPrice.GetComponent<UILabel>().text = index == 0 ? "$1.99" : "$2.99";
		base.Show();
	}

	// Update is called once per frame
	void Update()
	{
		if (timer <= 0)
		{
			Show();
		}
		else
		{
			timer -= Time.deltaTime;
			lbTimer.text = GetTimeText(timer);
		}

		if (update)
		{
			update = false;
			Show();
		}
	}

	/// <summary>
	/// Formats whole seconds as hh:mm:ss, padding each part to two digits. For example, 3725 gives
	/// 1 hour, 2 minutes and 5 seconds, which prints as 01:02:05.
	/// </summary>
	public static string GetTimeText(float timer)
	{
		int numTime = (int)timer;
		int numSecond = numTime % 60;
		int numMinute = (numTime / 60) % 60;
		int numHour = numTime / 3600;
		return (numHour > 9 ? "" + numHour : "0" + numHour) + ":"
			+ (numMinute > 9 ? "" + numMinute : "0" + numMinute) + ":"
				+ (numSecond > 9 ? "" + numSecond : "0" + numSecond);
	}
}
