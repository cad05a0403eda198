/*
 * Xunit tests drive a Player through scripted taps and waits, then check its log, the texts it
 * shows and its saved values for the time attack mode. The Premium helper sets the premium answer,
 * applies save edits, restarts, opens the time attack menu and clears the answer again before
 * returning. The tests then run courses and compare prizes and experience with the course table
 * from RaceData.
 */
using AlvitroSDK;
using Xunit;

public class TimeAttackTests
{
	[Fact]
	public void WithoutPremiumTheMenuStays()
	{
		using (Player p = new Player())
		{
			// Without premium the course button only logs the auth result, and the race button
			// still loads Play.
			p.Do("tap Btn_TimeAtack", "wait 1", "tap Btn_TimeAtack1", "wait 3");
			Assert.Contains("[AlvitroSDK] Auth: not premium", p.Log);
			Assert.DoesNotContain("[scene] Play", p.Log);
			p.Do("tap Btn_Race", "wait 3");
			Assert.Contains("[scene] Play", p.Log);
		}
	}

	// The SDK stand-in answers premium only for these tests' own call.
	static Player Premium(params string[] save)
	{
		AlvitroHelper.AnswerPremiumInTests(true);
		Player p = new Player();
		// Each entry is written as key=value, so "Tat=1.5, ..." writes the text after '=' under
		// the key Tat.
		foreach (string line in save) p.EditSave(line.Split('=')[0], line.Split('=')[1]);
		p.Start();
		p.Do("tap Btn_TimeAtack", "tap Btn_TimeAtack", "wait 1");
		// The answer is cleared once setup ends, so later calls and tests see not premium again.
		AlvitroHelper.AnswerPremiumInTests(false);
		return p;
	}

	[Fact]
	public void PremiumRunsACourseAgainstTheClockAndSavesTheRecord()
	{
		using (Player p = Premium())
		{
			p.Do("tap Btn_Back", "wait 1", "tap Btn_TimeAtack1", "wait 3");
			Assert.DoesNotContain("[scene] Play", p.Log);
			p.Do("tap Btn_TimeAtack", "wait 1", "tap Btn_TimeAtack2", "wait 5");
			Assert.Contains("[scene] Play", p.Log);
			Assert.Equal("", p.Shows("SetPos_cp1"));
			Assert.Matches(@"^\d+ \d\d$", p.Shows("TATime"));
			Assert.NotEqual("0 00", p.Shows("TATime"));
			string kinds = "";
			// Answer(true) yields one match per question until null; group 2 holds the kind sign,
			// and the course needs ten or more with both + and -.
			for (var q = p.Answer(true); q != null; q = p.Answer(true)) kinds += q.Groups[2].Value;
			Assert.True(kinds.Length >= 10);
			Assert.Contains("+", kinds);
			Assert.Contains("-", kinds);
			// Read before the final wait, so the goal prize is measured against this count.
			int tane = p.Number("HaveTane");
			p.Do("wait 3");
			float time = float.Parse(p.SaveValue("Tat").Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
			Assert.True(time < 999);
			Assert.Contains("new record", p.Shows("ResultGrp"));
			RaceInfo ta = new RaceData().GetTimeAtackCourseData(TAKIND.TIMEATACK2);
			Assert.Equal((tane + ta.Prizes[0]).ToString(), p.SaveValue("Tne"));
			Assert.Equal(ta.PrizeExp[0].ToString(), p.SaveValue("Exp"));
			p.Do("tap Btn_Title", "wait 3");
			// The record shows as whole seconds in three digits and hundredths in two, so 12.5
			// becomes "012 50".
			Assert.Equal(((int)time).ToString("000") + " " + ((int)((time - (int)time) * 100)).ToString("00"), p.Shows("TAHiScore2"));
		}
	}

	[Fact]
	public void SlowerGoalKeepsTheRecordAndAMissIsARetireWithTheLastPrizeSlot()
	{
		// A stored 1.5 on the first course is too fast to beat, so the goal keeps the record text
		// unchanged.
		using (Player p = Premium("Tat=1.5, 999.99, 999.99, 999.99"))
		{
			p.Do("tap Btn_TimeAtack1", "wait 5");
			p.RaceToBoard();
			p.Do("wait 3");
			Assert.DoesNotContain("new record", p.Shows("ResultGrp"));
			Assert.Equal("1.5, 999.99, 999.99, 999.99", p.SaveValue("Tat"));

			RaceInfo ta = new RaceData().GetTimeAtackCourseData(TAKIND.TIMEATACK1);
			int exp = int.Parse(p.SaveValue("Exp"));
			p.Do("tap Btn_NextRace", "wait 3");
			// A wrong answer at index 0 ends as a retire, paid from prize slot 3 for both seeds
			// and experience.
			p.RaceToBoard(wrongAt: 0);
			int tane = p.Number("HaveTane");
			p.Do("wait 3");
			Assert.Contains("retire", p.Shows("ResultGrp"));
			Assert.Equal((tane + ta.Prizes[3]).ToString(), p.SaveValue("Tne"));
			Assert.Equal((exp + ta.PrizeExp[3]).ToString(), p.SaveValue("Exp"));
			Assert.Equal("1.5, 999.99, 999.99, 999.99", p.SaveValue("Tat"));
		}
	}
}
