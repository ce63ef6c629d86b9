/*
 * Drives the game through its title menus from a fresh start and checks the title texts, MAIN
 * MENU's rows and selection, options and high scores that survive a restart, and levels and stage
 * select that open up after a completed run. Each test begins with Game.Start, which deletes the
 * save unless told to keep it and clears the static tables, so no state leaks from one test to the
 * next.
 */
using M_B_Re;
using Xunit;

public class MenuTests
{
	// Jobs 1 and 2: the logo, the title with its music and texts, and MAIN MENU's rows.
	[Fact]
	public void StartShowsTitleAndMainMenuMovesAndReturns()
	{
		Game.Start();
		Game.ToTitle();
		// Two updates so that Shown reads the title's texts from the update just run.
		Game.Hold("", 2);
		Assert.Contains("Press > or ~ Button", Game.Shown());
		Assert.Contains("Version:1.0.1", Game.Shown());
		Assert.Contains("HI-SCORE:", Game.Shown());
		Assert.Contains("bgm play bgm2.mp3 loop", Game.Out.ToString());
		Assert.NotNull(AppMain.texture[81]);

		Game.Press("Triangle");
		Assert.Equal(1, AppMain.title_mode);
		Assert.Equal(new[] { "GAME START", "OPTION" }, Game.Rows());
		Assert.Equal(0, Game.Sel());
		Game.Press("Down");
		Assert.Equal(1, Game.Sel());
		// A second Down leaves the selection on the last of two rows; it does not wrap to the
		// first.
		Game.Press("Down");
		Assert.Equal(1, Game.Sel());
		// From row 1, the first Up reaches row 0 and the second stays there.
		Game.Press("Up");
		Game.Press("Up");
		Assert.Equal(0, Game.Sel());
		Assert.Contains("se play se004.wav", Game.Out.ToString());

		Game.Press("Circle");
		Assert.Equal(0, AppMain.title_mode);
	}

	// Jobs 3 and 12: options chosen in the submenus are saved on leaving, with the high scores, and
	// restored at the next start.
	[Fact]
	public void OptionsAreSavedAndRestoredAtNextStart()
	{
		Game.Start();
		Game.ToTitle();
		Game.Press("Triangle");
		Game.Press("Down");
		Game.Press("Triangle");
		Assert.Equal(14, AppMain.title_mode);
		Assert.Equal(new[] { "G-LEVEL SET UP", "CONTROL SET UP", "CREDIT", "- RETURN -" }, Game.Rows());

		// Written before any submenu is left, so the save made on leaving carries this score to
		// the restart below.
		GameSystem.hi_sc[0, 1, 32] = 1234;
		Game.Press("Triangle");
		Assert.Equal(15, AppMain.title_mode);
		Game.Press("Down");
		Game.Press("Triangle");
		// Down then Triangle in G-LEVEL SET UP stores 2 in sys_data[3].
		Assert.Equal(2, GameSystem.sys_data[3]);
		Game.Press("Circle");
		Assert.Equal(14, AppMain.title_mode);

		Game.Press("Down");
		// The Down lands on CONTROL SET UP, so the selection was back on the first row after
		// Circle closed the submenu.
		Game.Press("Triangle");
		Assert.Equal(16, AppMain.title_mode);
		Game.Press("Down");
		Game.Press("Triangle");
		Game.Press("Down");
		Game.Press("Triangle");
		Assert.Equal(14, AppMain.title_mode);

		Game.Press("Down");
		Game.Press("Down");
		Game.Press("Triangle");
		// The credits run as demo 1; waiting for menu_cm 16 and demo_mode 1 makes sure the staff
		// text is queued.
		Game.Until(() => AppMain.menu_cm == 16 && AppMain.demo_mode == 1, 100);
		Assert.Equal(1, AppMain.demo_tp);
		Assert.Contains(stage_tbl.STAFF_MES[0], Game.Shown());
		Game.Press("Triangle");
		Game.ToTitle();

		// Start clears sys_data and hi_sc before Initialize, so the values checked below can only
		// come from the kept save file.
		Game.Start(keepSave: true);
		Assert.Equal(2, GameSystem.sys_data[3]);
		Assert.Equal(1, GameSystem.sys_data[16]);
		Game.ToTitle();
		Game.Hold("", 1);
		Assert.Contains("1234", Game.Shown());
	}

	// Jobs 4 and 5: two levels and no stage select before a run is completed; all four levels and
	// the stage select after.
	[Fact]
	public void LevelsAndStageSelectUnlockAfterACompletedRun()
	{
		// With no save, only two levels are offered, and Triangle on the preselected one goes to
		// mode 8 on stage 0 with no stage select.
		Game.Start();
		Game.ToTitle();
		Game.Press("Triangle");
		Game.Press("Triangle");
		Assert.Equal(2, AppMain.title_mode);
		Assert.Equal(new[] { "EASY", "NORMAL" }, Game.Rows());
		Game.Press("Triangle");
		Assert.Equal(8, AppMain.title_mode);
		Assert.Equal(0, GameSystem.stage);

		Game.Start();
		// Set after Start, with no save file, this counts a run as completed without playing one.
		GameSystem.sys_data[10] = 1;
		Game.ToTitle();
		Game.Press("Triangle");
		Game.Press("Triangle");
		Assert.Equal(new[] { "EASY", "NORMAL", "HARD", "EXTREME" }, Game.Rows());
		Game.Press("Down");
		Game.Press("Triangle");
		// The selection starts on NORMAL (1), so one Down picks HARD, stored as 2.
		Assert.Equal(2, GameSystem.sys_data[1]);
		Assert.Equal(4, AppMain.title_mode);
		// The stage select's rows are stages 0, 1 and 2 and then stage 8, not stage 3.
		Assert.Equal(new[] { stage_tbl.stage_name_s[0, 0], stage_tbl.stage_name_s[1, 0], stage_tbl.stage_name_s[2, 0], stage_tbl.stage_name_s[8, 0] }, Game.Rows());
		for (int d = 0; d < 3; d++) Game.Press("Down");
		Game.Press("Triangle");
		Assert.Equal(8, GameSystem.stage);
		Assert.Equal(8, AppMain.title_mode);
	}
}
