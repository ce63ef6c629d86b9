namespace M_B_Re
{
	// The waves, the bosses, the phases and the background objects.
	public static class Enemy_set
	{
		public static int SYS_timer;
		public static int stage;
		public static int[] sys_data = new int[32];

		// Entries that bring nothing: E_LOOP goes back to the phase's loop start; E_NEXT unlocks the
		// phase (ct_lock 0) with a countdown of [1] percent of the stage's first one (s_timer), the
		// background objects on again, and the loop starting after it; E_CLEAR clears the stage.
		private const int E_LOOP = -1;
		private const int E_NEXT = -2;
		private const int E_CLEAR = -3;

		// A boss slides in for B_IN frames (300*B_IN*(B_IN+1) in all) to the start of its moves.
		private const int B_IN = 20;

		// back_obj_tp by stage_type column 1, as OBJ_ALG_MAIN_TASK sets it at the start.
		private static int[] BO_TP = new int[]{4, 2, 4, 0};
		// The columns the background turrets fall down.
		private static int[] BO_X = new int[]{100000, 40000, 140000, 60000};

		// Per stage, per phase (stage_im), the entries in order:
		// wave [KIND][COUNT][WAIT][X][Y][DX][DY][HP] then [PR][VALUE] pairs (PR 16+k is pr_ex[k]):
		//   COUNT objects, the n-th at (X+n*DX, Y+n*DY), more or fewer by dif, then WAIT calls
		//   (a third of a second each) before the next entry.
		// boss [600+t][HP][TIME]: brought with a battle time of TIME frames; the entries after it
		//   wait until it is gone.
		private static int[][][] E_TBL0 = new int[][][]{
			new int[][]{
				new int[]{8, 5, 6, 200000, -60000, 30000, 0, 300,  8,40},
				new int[]{10, 3, 0, 200000, -60000, 24000, 0, 300,  2,96},
				new int[]{11, 3, 8, 200000, 60000, 24000, 0, 300,  2,96},
				new int[]{8, 5, 6, 200000, 60000, 30000, 0, 300,  8,40},
				new int[]{15, 2, 0, 20000, -130000, 0, -25000, 300,  2,64},
				new int[]{16, 2, 8, 20000, 130000, 0, 25000, 300,  2,0},
				new int[]{9, 3, 9, 181600, -50000, 0, 50000, 600,  1,16, 8,0},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{600, 6000, 1800},
				new int[]{E_NEXT, 60},
				new int[]{13, 1, 6, 220000, -40000, 0, 0, 1500,  2,6000, 3,1500, 8,2},
				new int[]{8, 5, 6, 200000, 40000, 30000, 0, 300,  8,40},
				new int[]{14, 2, 9, 200000, -40000, 0, 80000, 800,  1,16},
				new int[]{15, 2, 0, 60000, -130000, 0, -25000, 300,  2,64},
				new int[]{16, 2, 8, 60000, 130000, 0, 25000, 300,  2,0},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{E_NEXT, 60},
				new int[]{9, 4, 9, 181600, -75000, 0, 50000, 600,  1,16, 8,1},
				new int[]{14, 1, 0, 200000, -50000, 0, 0, 800,  1,5, 8,1},
				new int[]{14, 1, 9, 200000, 50000, 0, 0, 800,  1,5, 8,2},
				new int[]{10, 3, 0, 200000, -60000, 24000, 0, 300,  2,96},
				new int[]{11, 3, 8, 200000, 60000, 24000, 0, 300,  2,96},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{602, 12000, 2700},
				new int[]{E_CLEAR}}
		};
		private static int[][][] E_TBL1 = new int[][][]{
			new int[][]{
				new int[]{22, 2, 9, 200000, -70000, 0, 140000, 800,  1,6000, 2,0},
				new int[]{23, 3, 0, 200000, -80000, 20000, 0, 400,  2,96},
				new int[]{24, 3, 9, 200000, 80000, 20000, 0, 400,  2,96},
				new int[]{35, 3, 6, 40000, -130000, 40000, 0, 300,  2,64},
				new int[]{18, 3, 9, 200000, -60000, 20000, 60000, 500},
				new int[]{27, 1, 12, 150000, -40000, 0, 0, 2500,  4,0, 5,1},
				new int[]{36, 3, 6, 20000, 130000, 40000, 0, 300,  2,0},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{E_NEXT, 40},
				new int[]{22, 1, 9, 200000, 0, 0, 0, 800,  1,6000, 2,1},
				new int[]{23, 3, 9, 200000, -80000, 20000, 0, 400,  2,96},
				new int[]{18, 3, 9, 200000, 60000, 20000, -60000, 500},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{E_NEXT, 40},
				new int[]{27, 1, 12, 150000, 40000, 0, 0, 2500,  4,1, 5,0},
				new int[]{35, 3, 6, 20000, -130000, 40000, 0, 300,  2,64},
				new int[]{24, 3, 9, 200000, 80000, 20000, 0, 400,  2,96},
				new int[]{22, 2, 9, 200000, -70000, 0, 140000, 800,  1,6000, 2,2},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{603, 15000, 2700},
				new int[]{E_CLEAR}}
		};
		private static int[][][] E_TBL2 = new int[][][]{
			new int[][]{
				new int[]{69, 4, 9, 200000, -60000, 0, 40000, 500,  1,16, 2,96, 8,3},
				new int[]{68, 3, 6, 100000, -60000, -40000, 60000, 200},
				new int[]{550, 1, 6, 200000, -120000, 0, 0, 1500,  0,96, 4,6, 16,200000, 17,-20000, 20,1000, 21,50000, 22,-20000},
				new int[]{13, 1, 9, 220000, 40000, 0, 0, 1500,  2,6000, 3,1500, 8,-2},
				new int[]{550, 1, 6, 200000, 20000, 0, 0, 1500,  0,96, 4,6, 16,200000, 17,120000, 20,1000, 21,50000, 22,120000},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{601, 8000, 1800},
				new int[]{E_NEXT, 50},
				new int[]{69, 4, 9, 200000, -60000, 0, 40000, 500,  1,16, 2,96, 8,0, 5,1},
				new int[]{14, 2, 9, 200000, -50000, 0, 100000, 800,  1,20, 8,5},
				new int[]{68, 3, 6, 60000, 60000, 40000, -60000, 200},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{E_NEXT, 50},
				new int[]{9, 4, 9, 181600, -75000, 0, 50000, 600,  1,16, 8,2},
				new int[]{550, 1, 6, 200000, -120000, 0, 0, 1500,  0,96, 4,6, 16,200000, 17,-20000, 20,1000, 21,50000, 22,-20000},
				new int[]{69, 4, 9, 200000, -60000, 0, 40000, 500,  1,16, 2,96, 8,1},
				new int[]{E_LOOP}},
			new int[][]{
				new int[]{604, 20000, 2700},
				new int[]{E_CLEAR}}
		};
		// BOSS MODE: the bosses one after another.
		private static int[][][] E_TBL8 = new int[][][]{
			new int[][]{
				new int[]{600, 6000, 1800},
				new int[]{601, 8000, 1800},
				new int[]{602, 12000, 2700},
				new int[]{603, 15000, 2700},
				new int[]{604, 20000, 2700},
				new int[]{E_CLEAR}}
		};

		// Calls to wait before the next entry, and the boss brought last (its slot and id).
		private static int e_wait;
		private static int bs_nm;
		private static int bs_id = -1;

		public static void Init_This_Class() {
			SYS_timer = GameSystem.SYS_timer;
			stage = GameSystem.stage;
			for (int x = 0; x < 32; x++)
				sys_data[x] = GameSystem.sys_data[x];
		}

		private static int[][][] E_TBL() {
			switch (stage) {
			case 0:
				return E_TBL0;
			case 1:
				return E_TBL1;
			case 2:
				return E_TBL2;
			case 8:
				return E_TBL8;
			}
			return null;
		}

		/// <summary>
		/// One entry of the phase's table a call. Entries after a boss wait until it is gone, its
		/// explosion included: a falling boss zeroes bs_timer, and a kind 27 leaving clears stoper.
		/// </summary>
		public static void Get_enemy(int i) {
			int[][][] t = E_TBL();
			if (t == null) return;
			// Only formation stages get Get_enemy_sub at the start, so the first phase is set up on
			// the stage's first call.
			if (GameSystem.stage_im == 0 && GameSystem.Read_OBJ_pr(i, 6) == 10) Get_enemy_sub(i);
			if ((GameSystem.Read_OBJ_f(bs_nm) & 1) != 0 && GameSystem.Read_OBJ_id(bs_nm) == bs_id) return;
			if (e_wait > 0) {
				e_wait--;
				return;
			}
			int[] e = t[GameSystem.stage_im][GameSystem.ept];
			GameSystem.ept++;
			switch (e[0]) {
			case E_LOOP:
				GameSystem.ept = GameSystem.ept_s;
				break;
			case E_NEXT:
				GameSystem.ct_lock = 0;
				GameSystem.r_timer = GameSystem.s_timer * e[1] / 100;
				GameSystem.back_obj_tp = BO_TP[stage_tbl.stage_type[stage, 1]];
				GameSystem.ept_s = GameSystem.ept;
				break;
			case E_CLEAR:
				GameSystem.boss_d = 2;
				GameSystem.ept--;
				break;
			default:
				if (e[0] >= 600) Set_boss(e, t[GameSystem.stage_im][GameSystem.ept][0] == E_CLEAR);
				else Set_wave(e);
				break;
			}
		}

		/// <summary>
		/// The next phase (stage_im) starts from its first entry.
		/// </summary>
		public static void Get_enemy_sub(int i) {
			GameSystem.ept = 0;
			GameSystem.ept_s = 0;
			e_wait = 0;
			bs_id = -1;
		}

		/// <summary>
		/// Called every 15 frames. back_obj_tp 2: streaks of the backdrop's colour pass behind the
		/// play; 4: a turret falls down with the background every sixth call.
		/// </summary>
		public static void Get_back_obj() {
			int n;
			if ((GameSystem.back_obj_tp & 2) != 0) {
				if ((n = GameSystem.Get_OBJ(0, 551)) != 0xffff) {
					GameSystem.Write_OBJ_x(n, 200000);
					GameSystem.Write_OBJ_y(n, -110000 + (GameSystem.back_obj_ph * 70000) % 220000);
					GameSystem.Write_OBJ_z(n, 0);
					GameSystem.Write_OBJ_pr_ex(n, 0, 260000);
					GameSystem.Write_OBJ_pr_ex(n, 1, GameSystem.Read_OBJ_y(n));
					GameSystem.Write_OBJ_pr(n, 0, 96);
					GameSystem.Write_OBJ_pr(n, 4, 10);
				}
				GameSystem.back_obj_ph++;
			}
			if ((GameSystem.back_obj_tp & 4) != 0) {
				if (GameSystem.back_obj_sq % 6 == 0 && (n = GameSystem.Get_OBJ(8, 89)) != 0xffff) {
					Put(n, BO_X[(GameSystem.back_obj_sq / 6) % 4], -110000, 800);
					GameSystem.Write_OBJ_pr(n, 0, (GameSystem.back_obj_sq / 6) % 2);
				}
				GameSystem.back_obj_sq++;
			}
		}

		private static void Set_wave(int[] e) {
			int n, c = e[1] + e[1] * GameSystem.dif / 50;
			if (c < 1) c = 1;
			for (int a = 0; a < c; a++) {
				if ((n = GameSystem.Get_OBJ(8, (short)e[0])) == 0xffff) break;
				Put(n, e[3] + a * e[5], e[4] + a * e[6], e[7]);
				for (int p = 8; p + 1 < e.Length; p += 2) {
					if (e[p] < 16) GameSystem.Write_OBJ_pr(n, e[p], e[p + 1]);
					else GameSystem.Write_OBJ_pr_ex(n, e[p] - 16, e[p + 1]);
				}
			}
			e_wait = e[2];
		}

		/// <summary>
		/// A boss (flag 4 and 8) slides in from the right to its first move at about (110000, 0).
		/// The stage's last boss is its stage boss: its fall stops the music.
		/// </summary>
		private static void Set_boss(int[] e, bool last) {
			int n;
			if ((n = GameSystem.Get_OBJ(12, (short)e[0])) != 0xffff) {
				Put(n, 110000 + 300 * B_IN * (B_IN + 1), 0, e[1]);
				GameSystem.Write_OBJ_ad(n, 300);
				GameSystem.Write_OBJ_pr(n, 1, B_IN);
				GameSystem.bs_type = 1 << (e[0] - 600);
				GameSystem.bs_timer = e[2];
				GameSystem.stage_boss = last ? 1 : 0;
				GameSystem.stoper = 1;
				bs_nm = n;
				bs_id = GameSystem.Read_OBJ_id(n);
			}
		}

		// Position and health of a new enemy: o_hm = o_h, the totals packed as Set_G_OBJ_Param
		// packs them (no field), and the fields OBJ_Parm_Reset leaves as they were.
		internal static void Put(int n, int x, int y, int h) {
			GameSystem.Write_OBJ_x(n, x);
			GameSystem.Write_OBJ_y(n, y);
			GameSystem.Write_OBJ_z(n, 0);
			GameSystem.Write_OBJ_gn(n, 0);
			GameSystem.Write_OBJ_h(n, h);
			GameSystem.Write_OBJ_hm(n, h);
			GameSystem.Write_OBJ_ad(n, 200);
			GameSystem.Write_OBJ_dh(n, 0, ((h >> 2) << 16) + (h >> 2));
			GameSystem.Write_OBJ_dh(n, 2, (h >> 1) << 16);
			GameSystem.Write_OBJ_dh(n, 3, 0);
			for (int s = 0; s < 7; s++) GameSystem.Write_OBJ_st(n, s, 0);
		}
	}
}
