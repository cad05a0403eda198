/*
 * Tests for the Title scene check the defaults of a new save and that edited values load back on
 * restart. They also check array round trips through DataManager, the login bonus box, the hamster
 * touch reaction, and that a single tagged sound object survives scene changes while each scene
 * starts its own bgm.
 */
using System.Text.RegularExpressions;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstStartWritesNewSaveThatLaterStartsLoad()
	{
		using (Player p = new Player())
		{
			Assert.Equal("100", p.SaveValue("Tne"));
			Assert.Equal("0", p.SaveValue("Rnk"));
			Assert.Equal("0", p.SaveValue("Cid"));
			// Hch holds 32 values: a leading 1 and then 31 zeros.
			Assert.Equal("1" + string.Concat(System.Linq.Enumerable.Repeat(", 0", 31)), p.SaveValue("Hch"));
			Assert.Equal("999.99, 999.99, 999.99, 999.99", p.SaveValue("Tat"));
			Assert.Equal("100", p.Shows("HaveTane"));
			Assert.Equal("rank E", p.Shows("Rank"));
			Assert.Equal("hamster0", p.Shows("PlayerSelectChara"));
			// 999.99 as a float is slightly below 999.99, so its hundredths truncate to 98 and
			// show as "999 98".
			Assert.Equal("999 98", p.Shows("TAHiScore4"));
			Assert.Null(p.Look("PBoxBody"));
			Assert.Contains("[audio] title bgm (loop)", p.Log);

			p.EditSave("Tne", "260");
			p.EditSave("Exp", "20");
			p.EditSave("Rnk", "1");
			p.EditSave("Tat", "12.5, 999.99, 999.99, 999.99");
			// Start reloads from the edited save rather than writing a new one.
			p.Start();
			Assert.Equal("260", p.Shows("HaveTane"));
			Assert.Equal("rank D", p.Shows("Rank"));
			// Exp 20 at rank 1 gives ExpBar an x scale of 0.25.
			Assert.Contains("scale (0.25, 1.00)", p.Look("ExpBar"));
			Assert.Equal("012 50", p.Shows("TAHiScore1"));
		}
	}

	[Fact]
	public void SavedArraysLoadBackAsSaved()
	{
		using (Player p = new Player())
		{
			// The NoCommit calls only stage values; CommitSaveData writes them. The empty arrays
			// must load back as empty arrays.
			DataManager.SaveStringArrayNoCommit("strs", new string[] { "a", "b c" });
			DataManager.SaveIntArray("ints", new int[0]);
			DataManager.SaveFloatArrayNoCommit("floats", new float[0]);
			DataManager.CommitSaveData();
			Assert.Equal(new string[] { "a", "b c" }, DataManager.LoadStringArray("strs"));
			Assert.Empty(DataManager.LoadIntArray("ints"));
			Assert.Empty(DataManager.LoadFloatArray("floats"));
		}
	}

	[Fact]
	public void LoginBonusAddsSavedSeedsAndHidesTheBoxAfterRestart()
	{
		using (Player p = new Player())
		{
			// A zero Lgb makes the next Start show the present box.
			p.EditSave("Lgb", "0");
			p.Start();
			Assert.Equal("present box", p.Shows("PBoxBody"));
			p.Do("tap PBoxBody");
			Assert.Null(p.Look("PBoxBody"));
			int saved = int.Parse(p.SaveValue("Tne"));
			// A new save starts at 100, so the difference must be one of the configured bonus
			// amounts.
			Assert.Contains(saved - 100, GameSettingData.LoginBonusGetPoints);
			Assert.NotEqual("0", p.SaveValue("Lgb"));
			p.Do("wait 3");
			// The shown count only reaches the saved total after the wait.
			Assert.Equal(saved, p.Number("HaveTane"));
			Assert.Matches(@"^\d+ 59 5\d$", p.Shows("PresentBoxPop"));

			// Lgb is now non-zero, so a restart neither shows the box nor adds seeds again.
			p.Start();
			Assert.Null(p.Look("PBoxBody"));
			Assert.Equal(saved, p.Number("HaveTane"));
		}
	}

	[Fact]
	public void TouchingTheHamsterPlaysHamhunForTwoSeconds()
	{
		using (Player p = new Player())
		{
			p.Do("tap HamsterCollider");
			Assert.Equal("hamster0 hamhun", p.Shows("ChrGrp"));
			Assert.Contains("[audio] hamhun se", p.Log);
			p.Do("wait 2");
			Assert.Equal("hamster0", p.Shows("ChrGrp"));
		}
	}

	[Fact]
	public void OneSoundObjectIsKeptAndEachScenePlaysItsBgm()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Chara", "wait 3");
			Assert.Contains("[scene] CharaSelect", p.Log);
			p.Do("tap Btn_OK", "wait 2");
			// Going to CharaSelect and back leaves exactly one object with this tag.
			Assert.Single(UnityEngine.GameObject.FindGameObjectsWithTag("DontDestroyObject"));
			// Checks the order: title bgm, button se, CharaSelect with its bgm, another button se,
			// then Title with its bgm again.
			Assert.Matches(new Regex(@"title bgm \(loop\)\s+\[audio\] button se[\s\S]*\[scene\] CharaSelect\s+\[audio\] chara select bgm \(loop\)[\s\S]*button se[\s\S]*\[scene\] Title\s+\[audio\] title bgm"), p.Log);
		}
	}
}
