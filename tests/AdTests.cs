/*
 * Plays a race to its result board with the first box answered wrong, then taps the ad button on
 * that board. The test checks that the seeds go up by the ad amount, both on screen and in the
 * save, and that the ad time is recorded. After that the button is grayed, a second tap adds
 * nothing, and the title screen still shows the raised count.
 */
using System;
using UnityEngine;
using Xunit;

public class AdTests
{
	[Fact]
	public void AdVideoAddsSavedSeedsGraysTheButtonAndTheBoardStillWorks()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 5");
			p.RaceToBoard(wrongAt: 0);
			p.Do("wait 3");
			int before = p.Number("ResultHaveTane");
			Assert.Equal("ad video", p.Shows("Btn_Ad"));
			p.Do("tap Btn_Ad", "wait 2");
			Assert.Contains("[ad] video played", p.Log);
			Assert.Equal(before + GameSettingData.GetAdPoint, p.Number("ResultHaveTane"));
			Assert.Equal((before + GameSettingData.GetAdPoint).ToString(), p.SaveValue("Tne"));
			// The save keeps the ad time as the long from DateTime.ToBinary, so it is read back
			// through FromBinary.
			DateTime adTime = DateTime.FromBinary(long.Parse(p.SaveValue("Pad")));
			Assert.True((DateTime.Now - adTime).TotalSeconds < 60);
			Assert.Matches(@"^ad video\(gray\) 01 [23]\d$", p.Shows("Btn_Ad"));

			// A tap on the grayed button must leave the saved seeds as they were.
			p.Do("tap Btn_Ad", "wait 2");
			Assert.Equal((before + GameSettingData.GetAdPoint).ToString(), p.SaveValue("Tne"));
			p.Do("tap Btn_Title", "wait 3");
			Assert.Equal(before + GameSettingData.GetAdPoint, p.Number("HaveTane"));
		}
	}
}
