/*
 * Plays races through the Player's typed commands and also reaches into the live scene for
 * PlayMainScript. The tests cover winning and losing, with prizes, Exp and per-place result counts
 * written to the save. Right answers speed the run up and a wrong one stops it. A race left
 * unanswered ends with the CPs ahead, and reaching the rank points ranks up. Every rank's course
 * and CP data set up correctly, and question boxes obey each rank's limits.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// PlayMain is the scene object that holds the race managers the last two tests drive directly.
	/// </summary>
	static PlayMainScript Play() { return Engine.SceneObjects().Find(o => o.name == "PlayMain").GetComponent<PlayMainScript>(); }

	[Fact]
	public void RightAnswersWinTheRaceAndTheResultIsSaved()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 3");
			RaceInfo race = AppData.SelectRaceInfo;
			Assert.Equal(race.Kyori, p.Number("LastKyori"));
			Assert.Equal("course " + ((int)race.CourseId / 2 + 1), p.Shows("Course").Split(' ')[0] + " " + p.Shows("Course").Split(' ')[1]);
			// Exactly three of the CP start slots show a hamster.
			Assert.Equal(3, System.Linq.Enumerable.Count(new[] { "SetPos_cp1", "SetPos_cp2", "SetPos_cp3" }, n => p.Shows(n).StartsWith("hamster")));
			p.Do("wait 2");

			p.RaceToBoard();
			p.Do("wait 4");
			// The title count, less the 100 starting seeds and the first prize, leaves the seeds
			// picked up on the course; with a 300 count and a 150 prize that is 50.
			int seeds = p.Number("HaveTane") - 100 - race.Prizes[0];
			Assert.True(seeds > 0, "no seed was picked up");
			Assert.Contains("1st", p.Shows("ResultGrp"));
			Assert.Equal(100 + seeds + race.Prizes[0], p.Number("ResultHaveTane"));
			Assert.Equal((100 + seeds + race.Prizes[0]).ToString(), p.SaveValue("Tne"));
			Assert.Equal(race.PrizeExp[0].ToString(), p.SaveValue("Exp"));
			// Res counts finishes by place: one 1st so far; after the 4th place below, the last
			// entry becomes 1 too.
			Assert.Equal("1, 0, 0, 0", p.SaveValue("Res"));

			p.Do("tap Btn_NextRace", "wait 0.5");
			Assert.Null(p.Look("ResultGrp"));
			Assert.Equal(AppData.SelectRaceInfo.Kyori, p.Number("LastKyori"));
			p.Do("wait 4");
			// Only the third box is answered wrong, which is enough to finish 4th.
			p.RaceToBoard(wrongAt: 2);
			p.Do("wait 2");
			Assert.Contains("4th", p.Shows("ResultGrp"));
			Assert.Contains("[audio] miss se", p.Log);
			Assert.Equal("1, 0, 0, 1", p.SaveValue("Res"));

			int tane = int.Parse(p.SaveValue("Tne"));
			p.Do("tap Btn_Title", "wait 3");
			Assert.Equal(tane, p.Number("HaveTane"));
		}
	}

	[Fact]
	public void RightAnswersSpeedThePlayerUpAndAWrongOneStopsIt()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 5");
			float slow = Run(p);
			for (int i = 0; i < 3; i++) p.Answer(true);
			// Run is measured before any answer, so three right answers must more than triple the
			// camera's distance per half second.
			Assert.True(Run(p) > slow * 3);
			p.Answer(false);
			p.Do("wait 0.1");
			// A tenth of a second after a wrong answer, the camera no longer moves at all.
			Assert.Equal(0, Run(p));
		}
	}

	// How far the camera, which follows the player, moves in half a second.
	static float Run(Player p)
	{
		float x = p.X("Main Camera");
		p.Do("wait 0.5");
		return p.X("Main Camera") - x;
	}

	[Fact]
	public void AllThreeCpsInFirstIsARetireInFourthPlace()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 5");
			// No box is answered, so the CPs all finish first; the loop waits up to 120 seconds
			// for the board.
			for (int i = 0; i < 120 && p.Look("ResultGrp") == null; i++) p.Do("wait 1");
			p.Do("wait 2");
			Assert.Contains("4th", p.Shows("ResultGrp"));
			Assert.Contains("[audio] retire bgm (loop)", p.Log);
			Assert.Equal("0, 0, 0, 1", p.SaveValue("Res"));
			// Even a retire pays at least the fourth-place prize on top of the 100 starting seeds.
			Assert.True(int.Parse(p.SaveValue("Tne")) >= 100 + AppData.SelectRaceInfo.Prizes[3]);
		}
	}

	[Fact]
	public void ExpReachingTheRankPointsRanksUp()
	{
		using (Player p = new Player())
		{
			// At 49, one raced board must bring Exp to the rank points; Rnk then becomes 1 and Exp
			// is reset to 0.
			p.EditSave("Exp", "49");
			p.Start();
			p.Do("tap Btn_Race", "wait 5");
			p.RaceToBoard(wrongAt: 0);
			p.Do("wait 5");
			// The rankup animation, which the stand-in does not run, would show the new rank.
			GameObject rank = Engine.SceneObjects().Find(o => o.name == "ResultHamRank");
			Assert.Equal("rank D", rank.GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(rank.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("rankup"));
			Assert.Equal("1", p.SaveValue("Rnk"));
			Assert.Equal("0", p.SaveValue("Exp"));
			p.Do("tap Btn_Title", "wait 3");
			Assert.Equal("rank D", p.Shows("Rank"));
		}
	}

	[Fact]
	public void EveryRankHasCoursesAndCpHamstersThatSetUp()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 3");
			PlayMainScript play = Play();
			// Loops through each rank from E to A: a drawn course must have a positive distance,
			// and each CP row must build a hamster.
			for (RANKID rank = RANKID.RANK_E; rank <= RANKID.RANK_A; rank++)
			{
				Assert.True(play.RcDat.RaceChusen(rank).Kyori > 0);
				UnityScript.Lang.Array rows = play.CpHamDat.GetCpHamstersAllDataByRankId(rank);
				for (int i = 0; i < rows.length; i++)
				{
					// Rank B's CHARA18 row holds its lowest speed as a boxed int.
					UnityScript.Lang.Array row = new UnityScript.Lang.Array((object[])rows[i]);
					CPHamster cp = new CPHamster();
					cp.Initialize(play.ChrMan.CreateCharacter((CHARAID)row[0]), row);
					// Each CP's run speed must lie between its row's lowest and highest speed, the
					// third and fourth entries.
					Assert.InRange(cp.GetRunSpeed(), System.Convert.ToSingle(row[2]), System.Convert.ToSingle(row[3]));
				}
			}
		}
	}

	[Fact]
	public void QuestionsFollowTheRankAndOnlyMaruBoxesShowTheTrueResult()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Race", "wait 3");
			// QueBoxs[1] is the box the scene names QueBox2, which the regex below reads.
			QueBox box = Play().QboxMan.QueBoxs[1];
			RANKID[] ranks = { RANKID.RANK_E, RANKID.RANK_D, RANKID.RANK_A };
			QUEKIND[] kinds = { QUEKIND.PLUS, QUEKIND.MINUS, QUEKIND.PLUS };
			for (int r = 0; r < ranks.Length; r++)
				for (int i = 0; i < 200; i++)
				{
					// The same box is given 200 new questions per case: plus at rank E, minus at D
					// and plus at A.
					box.SetNewQuestion(kinds[r], ranks[r], RACEKINDID.RACE, TAKIND.MIN);
					var q = System.Text.RegularExpressions.Regex.Match(p.Shows("QueBox2"), @"(\d+) ([+-]) (\d+) = (\d+)");
					Assert.Equal(kinds[r] == QUEKIND.PLUS ? "+" : "-", q.Groups[2].Value);
					// The first operand stays below the rank's RankCalcLimit entry.
					Assert.True(int.Parse(q.Groups[1].Value) < GameSettingData.RankCalcLimit[(int)ranks[r]]);
					// CheckAnswer(MARU) is true exactly when the shown equation holds, so a
					// displayed result is true only on a Maru box.
					Assert.Equal(box.CheckAnswer(ANSWERID.MARU), Player.IsRight(q));
				}
		}
	}
}
