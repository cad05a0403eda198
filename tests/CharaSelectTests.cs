/*
 * Edits the save so that hamsters 0 and 5 are owned, then checks how the select screen marks
 * owned, selected and locked hamsters. It also checks that the cursor follows a pick and that a
 * locked one cannot be picked. Swipes scroll the list and then settle between 0 and 9.2. The
 * choice is saved only on OK and is then used in the next race.
 */
using Xunit;

public class CharaSelectTests
{
	[Fact]
	public void OwnedHamsterIsChosenSavedAndRunsTheNextRace()
	{
		using (Player p = new Player())
		{
			// Thirty-two comma-separated flags: 6 given here plus 26 repeats; only positions 0 and
			// 5 are 1.
			p.EditSave("Hch", "1, 0, 0, 0, 0, 1" + string.Concat(System.Linq.Enumerable.Repeat(", 0", 26)));
			// A new run, so the game reads the edited save.
			p.Start();
			p.Do("tap Btn_Chara", "wait 3");
			Assert.Equal("selected bg hamster0", p.Shows("c0"));
			Assert.Equal("owned bg hamster5", p.Shows("c5"));
			Assert.Equal("locked bg hamster7(black)", p.Shows("c7"));
			p.Do("tap c5");
			Assert.Equal("selected bg hamster5", p.Shows("c5"));
			Assert.Equal("owned bg hamster0", p.Shows("c0"));
			Assert.Equal(p.Position("c5"), p.Position("SelectCursor"));
			p.Do("tap c7");
			Assert.Equal("locked bg hamster7(black)", p.Shows("c7"));
			Assert.Equal(p.Position("c5"), p.Position("SelectCursor"));

			// A 100 swipe moves the group up at once and keeps it moving for a while; it never
			// passes 9.2.
			p.Do("swipe 100");
			float y = p.Position("ChGrp").y;
			Assert.True(y > 0);
			p.Do("wait 2");
			Assert.True(p.Position("ChGrp").y > y);
			Assert.True(p.Position("ChGrp").y <= 9.2f);
			// Swipes far beyond either end leave the group clamped at 9.2 at the top and 0 at the
			// bottom.
			p.Do("swipe 1000", "wait 2");
			Assert.Equal(9.2f, p.Position("ChGrp").y, 3);
			p.Do("swipe -3000", "wait 2");
			Assert.Equal(0, p.Position("ChGrp").y, 3);
			// Picking alone does not save; Cid changes only after Btn_OK below.
			Assert.Equal("0", p.SaveValue("Cid"));

			p.Do("tap Btn_OK", "wait 2");
			Assert.Equal("5", p.SaveValue("Cid"));
			Assert.Equal("hamster5", p.Shows("PlayerSelectChara"));
			p.Do("tap Btn_Race", "wait 3");
			Assert.StartsWith("you hamster5", p.Shows("SetPos_pl"));
		}
	}
}
