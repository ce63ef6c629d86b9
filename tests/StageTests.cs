/*
 * Takes a new player from the title to stage 0 and checks its backdrop, music and intro. It then
 * puts enemies straight into the object table and checks what they build and draw. StartFirstStage
 * is the shared way in. Spawn creates each enemy and writes the pr fields it reads on its first
 * frame. The checks read the object table and the sprite queue the last update filled.
 */
using System;
using System.IO;
using System.Linq;
using M_B_Re;
using Xunit;

public class StageTests
{
	// Title -> confirm -> GAME START -> the preselected level -> the first stage, as a new player gets there.
	static void StartFirstStage()
	{
		Game.Start();
		Game.ToTitle();
		Game.Press("Triangle");
		Assert.Equal("GAME START", Game.Rows()[Game.Sel()]);
		Game.Press("Triangle");
		Assert.Equal(new[] { "EASY", "NORMAL" }, Game.Rows());
		Game.Press("Triangle");
		// Waits, within 120 updates, until play has begun and the stage's intro line stage_name[0,
		// 1] is queued.
		Game.Until(() => AppMain.menu_cm == 0 && Game.Shown().Contains(stage_tbl.stage_name[0, 1]), 120);
	}

	[Fact]
	public void FirstStageOpensWithItsBackdropMusicAndIntro()
	{
		StartFirstStage();
		Assert.Equal(0, GameSystem.stage);
		int back = stage_tbl.stage_type[0, 1];
		// stage_type[0, 1] picks one of four backdrop and music pairs; a value of 2, for example,
		// expects b72.png and bgm0.mp3.
		string png = new[] { "b74", "b75", "b72", "b73" }[back];
		string mp3 = new[] { "bgm0a", "bgm0b", "bgm0", "bgm2" }[back];
		byte[] h = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Application/png/" + png + ".png"));
		// A PNG file stores width and height as big-endian 32-bit values in bytes 16 to 19 and 20
		// to 23. The loaded backdrop texture must match them.
		Assert.Equal(h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], AppMain.texture[80].Width);
		Assert.Equal(h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23], AppMain.texture[80].Height);
		Assert.Contains("bgm play " + mp3 + ".mp3 loop", Game.Out.ToString());
		Assert.Contains(stage_tbl.stage_name[0, 0], Game.Shown());
	}

	// Creates an enemy as the spawner does, with the first-frame fields the kind reads.
	static int Spawn(short kind, int x, int y, int h, params int[] pr)
	{
		int n = GameSystem.Get_OBJ(8, kind);
		// 0xffff from Get_OBJ is rejected before the number is used as an object index.
		Assert.NotEqual(0xffff, n);
		Enemy_set.Put(n, x, y, h);
		// pr is read as pairs of field index and value: (1, 3000, 2, 1) writes 3000 to field 1 and
		// 1 to field 2. An odd last entry is ignored.
		for (int p = 0; p + 1 < pr.Length; p += 2) GameSystem.Write_OBJ_pr(n, pr[p], pr[p + 1]);
		return n;
	}

	[Fact]
	public void EveryJointBodyComesWithItsPiecesAroundIt()
	{
		StartFirstStage();
		GameSystem.stoper = 1;
		GameSystem.bs_timer = 100000;
		// (kind, joint set, body)
		var bodies = new (int kind, int set, int n)[] {
			(22, 0, Spawn(22, 60000, -90000, 400, 1, 3000, 2, 1)),
			(9, 1, Spawn(9, 160000, -60000, 400, 1, 10, 8, 1)),
			(14, 2, Spawn(14, 100000, -30000, 400, 1, 10, 2, 96)),
			(14, 3, Spawn(14, 100000, 0, 400, 1, 10, 2, 96, 8, 5)),
			(27, 4, Spawn(27, 60000, 30000, 400, 1, 0, 4, 0, 5, 1)),
			(13, 5, Spawn(13, 100000, 60000, 400, 2, 6000, 3, 1000, 8, 2)),
			(15, 6, Spawn(15, 100000, 90000, 400, 2, 96)),
			(69, 6, Spawn(69, 30000, -90000, 400, 1, 10, 2, 96)),
			(18, 7, Spawn(18, 30000, 90000, 400)),
			(8, 9, Spawn(8, 140000, 90000, 400, 8, 100)),
			(23, 10, Spawn(23, 140000, -90000, 400, 2, 96)),
			(10, 11, Spawn(10, 140000, 30000, 400, 2, 96)),
			(600, 12, Spawn(600, 143000, -60000, 4000, 1, 10)),
			(601, 8, Spawn(601, 143000, -30000, 4000, 1, 10)),
			(602, 13, Spawn(602, 143000, 0, 4000, 1, 10)),
			(603, 14, Spawn(603, 143000, 30000, 4000, 1, 10)),
			(604, 15, Spawn(604, 143000, 60000, 4000, 1, 10)),
		};
		// Three rounds of two updates, so the pieces must stay with each body and not only appear
		// once.
		for (int f = 0; f < 3; f++) {
			Game.Hold("", 2);
			foreach (var b in bodies) {
				Assert.True(GameSystem.Read_OBJ_h(b.n) > 0, "kind " + b.kind + " died");
				// The low 16 bits of pr_ex field 5 are taken as the body's size.
				int r = GameSystem.Read_OBJ_pr_ex(b.n, 5) & 0xffff;
				int bx = GameSystem.Read_OBJ_x(b.n), by = GameSystem.Read_OBJ_y(b.n);
				// Pieces are live kind 500 objects whose mn is this body and whose mid matches its
				// id, so a piece left over in a reused slot does not count.
				var pieces = Enumerable.Range(0, 1024).Where(p => GameSystem.Read_OBJ_a(p, 0) == 500
					&& (GameSystem.Read_OBJ_f(p) & 1) != 0 && GameSystem.Read_OBJ_h(p) > 0
					&& GameSystem.Read_OBJ_mn(p) == b.n && GameSystem.Read_OBJ_mid(p) == GameSystem.Read_OBJ_id(b.n)).ToArray();
				// The first entry of the body's joint set gives the number of pieces it must have.
				Assert.True(stage_tbl.Joint_set_p[b.set][0] == pieces.Length, "kind " + b.kind + ": " + pieces.Length + " pieces");
				foreach (int p in pieces) {
					double d = Math.Sqrt(Math.Pow(GameSystem.Read_OBJ_x(p) - bx, 2) + Math.Pow(GameSystem.Read_OBJ_y(p) - by, 2));
					// The bounds use integer division: for a size of 20000, each piece must be
					// more than 10000 and less than 50000 away.
					Assert.True(d > r / 2 && d < r * 5 / 2, "kind " + b.kind + " piece at " + (int)d + " for size " + r);
				}
			}
		}
	}

	// A variant 4 bomber flies on and its HP bar goes after a hit; a pattern 2 turret's beams start at the turret.
	[Fact]
	public void BomberFliesOnAndTurretBeamsStartAtTheTurret()
	{
		StartFirstStage();
		GameSystem.stoper = 1;
		int b = Spawn(14, 150000, 60000, 400, 1, 2, 8, 4);
		int t = Spawn(89, 50000, -60000, 800, 0, 2);
		int x = GameSystem.Read_OBJ_x(b);
		// The bar is a type 2 sprite with spr_pr field 2 equal to 0x30ff80, drawn 32 pixels above
		// the bomber's screen y. At y 60000 that is 240 + 120 - 32 = 328.
		Func<bool> bar = () => Enumerable.Range(0, SpriteSystem.spe + 1).Any(k => SpriteSystem.spr_a[k] == 2
			&& SpriteSystem.spr_pr[k, 2] == 0x30ff80 && SpriteSystem.spr_y[k] == 240 + GameSystem.Read_OBJ_y(b) / 500 - 32);
		// Dropping HP from 400 to 300 stands in for the hit that brings up the bar.
		GameSystem.Write_OBJ_h(b, 300);
		Game.Hold("", 2);
		Assert.True(GameSystem.Read_OBJ_x(b) < x && bar());
		// Its HP bar shows for a while after the hit, not for ever.
		Game.Hold("", 30);
		// After 30 more updates with no hit, the bar is gone.
		Assert.False(bar());
		// World to screen is x / 500 + 424 and y / 500 + 240. At the spawn point (50000, -60000)
		// that gives (524, 120).
		int sx = 64 + 360 + GameSystem.Read_OBJ_x(t) / 500, sy = 240 + GameSystem.Read_OBJ_y(t) / 500;
		// A type 5 sprite at exactly the turret's screen point counts as a beam starting there.
		Assert.Contains(Enumerable.Range(0, SpriteSystem.spe + 1), k => SpriteSystem.spr_a[k] == 5 && SpriteSystem.spr_x[k] == sx && SpriteSystem.spr_y[k] == sy);
	}
}
