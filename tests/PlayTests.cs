using System;
using System.Linq;
using M_B_Re;
using Xunit;

public class PlayTests : IDisposable
{
	public void Dispose() { AppMain.Debug = 0; }

	// GAME START on NORMAL; with a run counted, the stage select's row too. Debug 1 spares the ship,
	// 8 shortens the stage timers. The stage is built on the first game update, and its main task
	// first runs on the next even frame.
	static void Play(int debug, int row = -1)
	{
		Game.Start();
		AppMain.Debug = debug;
		if (row >= 0) GameSystem.sys_data[10] = 1;
		Game.ToTitle();
		Game.Press("Triangle");
		Game.Press("Triangle");
		Game.Press("Triangle");
		if (row >= 0) {
			Assert.Equal(stage_tbl.stage_name_s[8, 0], Game.Rows()[3]);
			for (int r = 0; r < row; r++) Game.Press("Down");
			Game.Press("Triangle");
		}
		Game.Until(() => AppMain.menu_cm == 0 && AppMain.SYS_Timr_G > 2, 100);
	}

	static int Kind(int n) { return GameSystem.Read_OBJ_a(n, 0); }
	static int[] All(Func<int, bool> f) { return Enumerable.Range(0, GameSystem.MAX_OBJ).Where(n => (GameSystem.Read_OBJ_f(n) & 1) != 0 && f(n)).ToArray(); }
	static int Boss() { return All(n => Kind(n) >= 600 && Kind(n) <= 604).DefaultIfEmpty(-1).First(); }

	// Fires, with the ship steered toward (x, y).
	static void Steer(int x, int y)
	{
		int m = GameSystem.my_nm;
		string l = "Square";
		if (y < GameSystem.Read_OBJ_y(m) - 3000) l += " Up";
		if (y > GameSystem.Read_OBJ_y(m) + 3000) l += " Down";
		if (x < GameSystem.Read_OBJ_x(m) - 3000) l += " Left";
		if (x > GameSystem.Read_OBJ_x(m) + 3000) l += " Right";
		Game.Hold(l, 1);
	}

	// Plays on, a phase stage's wave phases cut to a second, until the boss of this kind is in; its
	// pieces and bits are then left with 1 HP (and it with hp, if given) and it is shot down from in
	// line with it. Returns how many of its pieces were shot off before it fell.
	static int ShootDown(int kind, int hp = 0)
	{
		int b = -1;
		int end = AppMain.Frame_ct + 2400;
		while ((b = Boss()) < 0 || Kind(b) != kind || GameSystem.Read_OBJ_pr(b, 0) == 0) {
			Assert.True(AppMain.Frame_ct < end, "no boss " + kind);
			if ((stage_tbl.stage_type[GameSystem.stage, 0] & 64) != 0 && GameSystem.ct_lock == 0 && GameSystem.r_timer > 30) GameSystem.r_timer = 30;
			Game.Hold("Square", 1);
		}
		Assert.True(GameSystem.bs_timer > 0);
		Assert.Equal(1 << (kind - 600), GameSystem.bs_type);
		int id = GameSystem.Read_OBJ_id(b);
		Func<int[]> pieces = () => All(n => Kind(n) == 500 && GameSystem.Read_OBJ_mn(n) == b && GameSystem.Read_OBJ_mid(n) == id && GameSystem.Read_OBJ_h(n) > 0);
		int had = pieces().Length;
		Assert.True(had > 0);
		foreach (int n in pieces()) GameSystem.Write_OBJ_h(n, 1);
		foreach (int n in All(n => Kind(n) == 80 && GameSystem.Read_OBJ_mn(n) == b)) {
			GameSystem.Write_OBJ_h(n, 1);
			GameSystem.Write_OBJ_dh(n, 1, 0);
		}
		if (hp > 0) GameSystem.Write_OBJ_h(b, hp);
		end = AppMain.Frame_ct + 1800;
		while (GameSystem.Read_OBJ_h(b) > 0) {
			Assert.True(AppMain.Frame_ct < end, "boss " + kind + " stands");
			Steer(GameSystem.Read_OBJ_x(b) - 80000, GameSystem.Read_OBJ_y(b));
		}
		return had - pieces().Length;
	}

	// Job 6: the ship moves with the d-pad and the stick and fires; waves arrive, shots destroy them
	// for score, and a dropped item is picked up.
	[Fact]
	public void WavesArriveAndShotsDestroyThemForScoreAndItems()
	{
		Play(1);
		int m = GameSystem.my_nm;
		Game.Until(() => GameSystem.lock_f == 0, 300);
		int x = GameSystem.Read_OBJ_x(m), y = GameSystem.Read_OBJ_y(m);
		Game.Hold("Right Down", 6);
		Assert.True(GameSystem.Read_OBJ_x(m) > x && GameSystem.Read_OBJ_y(m) > y);
		x = GameSystem.Read_OBJ_x(m); y = GameSystem.Read_OBJ_y(m);
		Game.Hold("LX=-1 LY=-1", 6);
		Assert.True(GameSystem.Read_OBJ_x(m) < x && GameSystem.Read_OBJ_y(m) < y);
		Game.Hold("Square", 4);
		Assert.NotEmpty(All(n => Kind(n) == 2));

		var seen = new System.Collections.Generic.HashSet<int>();
		Game.Until(() => { foreach (int n in All(n => true)) seen.Add(Kind(n)); return seen.Contains(8) && seen.Contains(10) && seen.Contains(11); }, 900, "Square");
		Assert.True(GameSystem.kill_e > 0 && GameSystem.score > 0);
		Assert.Contains("se play se007.wav", Game.Out.ToString());
		int end = AppMain.Frame_ct + 1200;
		while (GameSystem.Frag == 0) {
			Assert.True(AppMain.Frame_ct < end, "no item picked up");
			// Items drift left faster than the ship flies: it waits at the left edge in line. Jointed
			// bodies drop them when their pieces are shot off, so with none about it lines up with
			// the nearest body.
			int[] it = All(n => Kind(n) == 3 && GameSystem.Read_OBJ_x(n) > GameSystem.Read_OBJ_x(m)).OrderBy(n => GameSystem.Read_OBJ_x(n)).ToArray();
			if (it.Length == 0) it = All(n => Kind(n) >= 8 && Kind(n) <= 16 && GameSystem.Read_OBJ_h(n) > 0).OrderBy(n => GameSystem.Read_OBJ_x(n)).ToArray();
			if (it.Length == 0) Game.Hold("Square", 1);
			else Steer(-150000, GameSystem.Read_OBJ_y(it[0]));
		}
	}

	// Job 7: stage 0's gatekeeper and area keeper are announced and brought, lose pieces to shots
	// and fall; the stage clears and stage 1 follows.
	[Fact]
	public void GatekeeperThenAreaKeeperFallPieceByPieceAndTheNextStageFollows()
	{
		Play(9);
		Game.Until(() => GameSystem.stage_im == 1, 1200, "Square");
		Game.Hold("Square", 2);
		Assert.Contains("Contact to the Gatekeeper", Game.Shown());
		Assert.Contains("Code name: " + stage_tbl.BOSS_name[0, 0], Game.Shown());
		Assert.True(ShootDown(600) > 0);
		Game.Until(() => GameSystem.ct_lock == 0, 300, "Square");
		Assert.True(Boss() < 0 && GameSystem.r_timer > 0);
		Assert.Equal(new[] { 4, 2, 4, 0 }[stage_tbl.stage_type[0, 1]], GameSystem.back_obj_tp);

		Game.Until(() => GameSystem.stage_im == 3, 600, "Square");
		Game.Hold("Square", 2);
		Assert.Contains("Code name: " + stage_tbl.BOSS_name[2, 0], Game.Shown());
		Assert.True(ShootDown(602) > 0);
		Game.Until(() => GameSystem.boss_d == 2, 600, "Square");
		Assert.Equal(5, GameSystem.bs_d_flag);
		Game.Hold("", 2);
		Assert.Contains("STAGE CLEAR", Game.Shown());
		Game.Until(() => GameSystem.stage == 1 && AppMain.menu_cm == 0 && AppMain.SYS_Timr_G > 2, 300);
		Assert.Contains(stage_tbl.stage_name[1, 0], GameSystem.mes);
	}

	// Job 8: clearing stage 2 ends the run: the result, the credits, the title; the run is counted
	// and saved.
	[Fact]
	public void ClearingStage2EndsTheRunWithResultCreditsAndTitleCounted()
	{
		Play(9, 2);
		Assert.Equal(2, GameSystem.stage);
		ShootDown(601, 200);
		ShootDown(604, 200);
		Game.Until(() => AppMain.menu_cm == 16 && AppMain.demo_tp == 2 && AppMain.demo_mode == 1, 900);
		Game.Hold("", 2);
		Assert.Contains(stage_tbl.RESULT_MES[2] + GameSystem.score, Game.Shown());
		Assert.Equal(2, GameSystem.sys_data[10]);
		Game.Press("Triangle");
		Game.Until(() => AppMain.demo_tp == 1 && AppMain.demo_mode == 1, 100);
		Game.Hold("", 2);
		Assert.Contains(stage_tbl.STAFF_MES[0], Game.Shown());
		Game.Press("Triangle");
		Game.ToTitle();
		Assert.Equal(0, AppMain.cont_f);

		Game.Start(true);
		Assert.Equal(2, GameSystem.sys_data[10]);
	}

	// Job 9: BOSS MODE, on the stage select once a run is counted, brings the five bosses one after
	// another within its time.
	[Fact]
	public void BossModeBringsItsBossesOneAfterAnotherWithinItsTime()
	{
		Play(9, 3);
		Assert.Equal(8, GameSystem.stage);
		// BOSS MODE keeps the flags of earlier play.
		GameSystem.bs_d_flag = 0;
		for (int k = 600; k <= 604; k++) ShootDown(k, 200);
		Game.Until(() => GameSystem.boss_d == 2, 600, "Square");
		Assert.Equal(31, GameSystem.bs_d_flag);
		Assert.True(GameSystem.r_timer > 0);
		Game.Until(() => AppMain.menu_cm == 2, 300);
		Game.ToTitle();
	}

	// Job 10: L pauses and resumes; R while paused quits to the title, where CONTINUE restarts the
	// stage.
	[Fact]
	public void LPausesAndResumesRQuitsAndContinueRestartsTheStage()
	{
		Play(0, 1);
		Game.Hold("", 60);
		Game.Press("L");
		int t = GameSystem.e_timer;
		Assert.Equal(1, AppMain.SYS_pause);
		Assert.Contains("‐ PAUSE ‐", Game.Shown());
		Assert.Contains("[R] EXIT", Game.Shown());
		Game.Hold("", 20);
		Assert.Equal(t, GameSystem.e_timer);
		Game.Press("L");
		Assert.Equal(0, AppMain.SYS_pause);
		Game.Hold("", 4);
		Assert.True(GameSystem.e_timer > t);

		int r = GameSystem.r_timer;
		Game.Press("L");
		Game.Press("R");
		Game.ToTitle();
		Game.Press("Triangle");
		Assert.Equal("CONTINUE", Game.Rows()[Game.Sel()]);
		Game.Press("Triangle");
		Game.Until(() => AppMain.menu_cm == 0 && AppMain.SYS_Timr_G > 2, 100);
		Assert.Equal(1, GameSystem.stage);
		Assert.True(GameSystem.r_timer > r && GameSystem.e_timer < t);
	}

	// Job 11: enemy fire takes the ship's last HP: GAME OVER, then the title.
	[Fact]
	public void EnemyFireTakesTheLastHPToGameOverAndTheTitle()
	{
		Play(0);
		int m = GameSystem.my_nm;
		Game.Until(() => GameSystem.lock_f == 0, 300);
		// 1 HP left, no field and none coming back.
		GameSystem.Write_OBJ_h(m, 1);
		GameSystem.Write_OBJ_dh(m, 1, 0);
		GameSystem.Write_OBJ_st(m, 1, 100000);
		Game.Until(() => GameSystem.Read_OBJ_h(m) == 0, 1200);
		Game.Hold("", 4);
		Assert.Equal(1, GameSystem.over_f);
		Assert.Contains("GAME OVER", Game.Shown());
		Game.ToTitle();
	}
}
