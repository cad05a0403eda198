/*
 * Runs the gacha from the title screen. The first test starts from a fresh save: the draw costs
 * all 100 seeds, and the new hamster is owned, selected and saved before the capsule is even
 * opened. The "new" mark shows only after opening. The second test owns every hamster and has 199
 * seeds, so there is no "new" mark. After one draw, 99 seeds are left, and another tap does not
 * enter the scene again.
 */
using Xunit;

public class GachaTests
{
	[Fact]
	public void DrawSpendsOwnsSelectsAndSavesANewHamster()
	{
		using (Player p = new Player())
		{
			p.Do("tap Btn_Gacha", "wait 4");
			Assert.Contains("[scene] Gacha", p.Log);
			Assert.Equal("0", p.SaveValue("Tne"));
			// Cid is saved at once as an index from 1 to 31, and the matching Hch flag is already
			// 1.
			int id = int.Parse(p.SaveValue("Cid"));
			Assert.InRange(id, 1, 31);
			Assert.Equal("1", p.SaveValue("Hch").Split(", ")[id]);
			Assert.Null(p.Look("New"));
			p.Do("tap TapBtn", "wait 4");
			Assert.Contains("[audio] capsule open se", p.Log);
			Assert.Equal("new", p.Shows("New"));
			Assert.Equal("hamster" + id, p.Shows("GetHam"));
			p.Do("tap TapBtn", "wait 2");
			Assert.Equal("hamster" + id, p.Shows("PlayerSelectChara"));
			Assert.Equal(0, p.Number("HaveTane"));
			Assert.Equal("gacha(gray)", p.Shows("Btn_Gacha").Split(' ')[0]);
		}
	}

	[Fact]
	public void OwnedHamsterShowsNoNewMarkAndFewerThan100SeedsDoNothing()
	{
		using (Player p = new Player())
		{
			p.EditSave("Tne", "199");
			// All 32 flags set to 1, so any draw gives an owned hamster.
			p.EditSave("Hch", "1" + string.Concat(System.Linq.Enumerable.Repeat(", 1", 31)));
			p.Start();
			p.Do("tap Btn_Gacha", "wait 4", "tap TapBtn", "wait 4");
			Assert.Null(p.Look("New"));
			p.Do("tap TapBtn", "wait 2", "tap Btn_Gacha", "wait 4");
			Assert.Equal("99", p.SaveValue("Tne"));
			// The Gacha scene is loaded only once, although the button was tapped twice.
			Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(p.Log, @"\[scene\] Gacha").Count);
		}
	}
}
