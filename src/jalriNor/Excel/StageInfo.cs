using System;
using UnityEngine;

namespace jalriNor.Excel
{
	/// <summary>
	/// One row of the Stage table.
	/// </summary>
	public class StageInfo
	{
		public int id;

		/// <summary>
		/// The stage game writes PlayerPrefs stage_played_ID with the date (yyyy-MM-dd) it is played.
		/// </summary>
		public bool TodayPlayed
		{
			get { return PlayerPrefs.GetString("stage_played_" + id) == DateTime.Now.ToString("yyyy-MM-dd"); }
		}
	}
}
