/*
 * Tests the special-offer schedule, the offer countdown text and the stage table by setting
 * PlayerPrefs keys and reading the results back through ConfigData, SpecialOffer and StageInfo.
 */
using System;
using jalriNor.Cs;
using jalriNor.Excel;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the real classes.
public class RuleTests
{
	public RuleTests()
	{
		// xUnit builds a new instance for each test, so every test starts with no stored offer
		// start or stage dates.
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void OffersRunOneAfterAnotherFromTheFirstAsk()
	{
		ConfigData config = Singleton<ConfigData>.Instance;
		Assert.Equal(0, config.GetSpecialOfferIndex());
		// The five-second margin allows for time passing between the first ask and this read.
		Assert.InRange(config.GetSpecialLeftTime(), 24 * 3600 - 5, 24 * 3600);
		PlayerPrefs.SetString("special_offer_start", DateTime.UtcNow.AddHours(-80).Ticks.ToString());
		Assert.Equal(3, config.GetSpecialOfferIndex());
		Assert.InRange(config.GetSpecialLeftTime(), 40 * 3600 - 5, 40 * 3600);
		PlayerPrefs.SetString("special_offer_start", DateTime.UtcNow.AddHours(-169).Ticks.ToString());
		Assert.Equal(5, config.GetSpecialOfferIndex());
		Assert.Equal(0, config.GetSpecialLeftTime());
	}

	[Theory]
	[InlineData(3725.4f, "01:02:05")]
	[InlineData(360000, "100:00:00")]
	public void TimeTextIsHoursMinutesSeconds(float seconds, string text)
	{
		Assert.Equal(text, SpecialOffer.GetTimeText(seconds));
	}

	[Fact]
	public void StageTableHas99StagesAndKnowsWhatWasPlayedToday()
	{
		StageInfo fifth = Singleton<ConfigData>.Instance.GetStageList()[4];
		Assert.Equal(99, Singleton<ConfigData>.Instance.GetStageList().Count);
		Assert.False(fifth.TodayPlayed);
		// A date from yesterday must not count as played today.
		PlayerPrefs.SetString("stage_played_5", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
		Assert.False(fifth.TodayPlayed);
		PlayerPrefs.SetString("stage_played_5", DateTime.Now.ToString("yyyy-MM-dd"));
		Assert.True(fifth.TodayPlayed);
	}
}
