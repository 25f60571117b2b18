using System;
using System.Collections.Generic;
using UnityEngine;

namespace jalriNor.Excel
{
	/// <summary>
	/// The game's tables: tab-separated text in Resources/Config, a header line first.
	/// </summary>
	public class ConfigData
	{
		List<StageInfo> stageList;
		List<string[]> offers;

		public List<StageInfo> GetStageList()
		{
			if (stageList == null)
			{
				stageList = new List<StageInfo>();
				foreach (string[] row in Load("Stage"))
				{
					stageList.Add(new StageInfo { id = int.Parse(row[0]) });
				}
			}
			return stageList;
		}

		/// <summary>
		/// The offer running now: the offers run one after another, each for its hours, from the
		/// first time this is asked; the number of offers once all are over.
		/// </summary>
		public int GetSpecialOfferIndex()
		{
			double left;
			return CurrentOffer(out left);
		}

		/// <summary>
		/// Seconds left of the offer running now.
		/// </summary>
		public float GetSpecialLeftTime()
		{
			double left;
			CurrentOffer(out left);
			return (float)left;
		}

		int CurrentOffer(out double left)
		{
			string start = PlayerPrefs.GetString("special_offer_start");
			if (start == "")
			{
				start = DateTime.UtcNow.Ticks.ToString();
				PlayerPrefs.SetString("special_offer_start", start);
			}
			left = -(DateTime.UtcNow - new DateTime(long.Parse(start))).TotalSeconds;
			if (offers == null)
			{
				offers = Load("SpecialOffer");
			}
			for (int i = 0; i < offers.Count; i ++)
			{
				left += double.Parse(offers[i][1]) * 3600;
				if (left > 0)
				{
					return i;
				}
			}
			left = 0;
			return offers.Count;
		}

		static List<string[]> Load(string name)
		{
			TextAsset table = (TextAsset)Resources.Load("Config/" + name);
			List<string[]> rows = new List<string[]>();
			foreach (string line in table.text.Split('\n'))
			{
				if (line.Trim() != "")
				{
					rows.Add(line.Trim().Split('\t'));
				}
			}
			rows.RemoveAt(0);
			return rows;
		}
	}
}
