/*
 * Runs a shooter's play session on 1024 object slots kept in parallel static arrays indexed by
 * slot number. Run_OBJ walks the slots on each pass, removes killed ones, sets nw_nm to the
 * running slot and calls GameElement.OBJ_ALG. The helpers here read nw_nm as the acting object and
 * o_nm as the slot just allocated. OBJ_ALG_MAIN_TASK sets up the stage on its first call, then on
 * each call draws the background and HUD, paces spawns and counts down into End_scene. GAME_RESET
 * clears the slots and session values before a stage.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;

namespace M_B_Re {
	class GameSystem {
		/// <summary>
		/// Best scores indexed as [sys_data[6], sys_data[1], stage_vr]. OBJ_ALG_MAIN_TASK raises
		/// the entry while playing, and Run_OBJ checks it again once End_scene has set
		/// AppMain.SYS_timer to -1.
		/// </summary>
		public static int[,,] hi_sc = new int[12,6,36];
		/// <summary>
		/// Settings read by index. [1] selects timer lengths, dif offsets, player defaults and
		/// carry-over rates. [3] at 2 or more enables extra particles and the overlay layer. [6]
		/// selects the high score table and, when 0, lets GAME_RESET choose the max values. [16]
		/// seeds the player's o_pr_ex[.,3] flags.
		/// </summary>
		public static int[] sys_data = new int[32];
		/// <summary>
		/// Slot count used by every scan here. The per-object arrays below are sized with the
		/// literal 1024, so they must change together. The allocators return 0xFFFF when no slot is
		/// free.
		/// </summary>
		public const int MAX_OBJ = 1024;

		public static int stage;
		/// <summary>
		/// Ene_cr decrements this when the kill has no o_f bit 4 and its o_gn equals ect2;
		/// GAME_RESET zeroes it.
		/// </summary>
		public static int ecount;
		public static int ect2;
		public static int emode;
		/// <summary>
		/// While nonzero, OBJ_ALG_MAIN_TASK stops calling Enemy_set.Get_enemy.
		/// </summary>
		public static int stoper;
		/// <summary>
		/// Column of hi_sc used for the current run; GAME_RESET changes it only for stages without
		/// type bit 64, so chained phase stages share one score slot.
		/// </summary>
		public static int stage_vr;
		/// <summary>
		/// Number of cleared phases; End_scene increments it, and while it is nonzero a bit-64
		/// stage restores now_hp, now_fw and item_l into the player.
		/// </summary>
		public static int clear_f;
		/// <summary>
		/// Main countdown in frames, decremented by OBJ_ALG_MAIN_TASK and split into minutes,
		/// seconds and a 0-58 even part for display.
		/// </summary>
		public static int r_timer;
		public static int s_timer;
		/// <summary>
		/// Elapsed count that only advances while lock_f is 0; stages with type bit 32 show it as
		/// TIME and also add it to score on each call.
		/// </summary>
		public static int a_timer;

		public static int lap;

		/// <summary>
		/// 2 triggers the stage-clear sequence; any value of 1 or more makes the clear text read
		/// STAGE CLEAR rather than TIME OVER.
		/// </summary>
		public static int boss_d;
		/// <summary>
		/// 0 while playing, 1 after the player's HP reaches 0, 2 after a clear or time over;
		/// End_scene branches on it.
		/// </summary>
		public static int over_f;

		/// <summary>
		/// Caps used for the HUD bars, the clear bonus and the carry-over clamps; GAME_RESET
		/// overwrites all three when sys_data[6] is 0.
		/// </summary>
		public static int max_hp = 700;
		public static int max_fw = 300;
		public static int max_sp = 1000;
		public static int score;
		public static int item;
		/// <summary>
		/// Player's o_pr[.,4], saved by End_scene and written back into the new player when a
		/// bit-64 stage continues.
		/// </summary>
		public static int item_l;
		public static int back_obj_sq;
		public static int back_obj_tp;
		public static int back_obj_ph;
		/// <summary>
		/// Frame counter for background objects; Enemy_set.Get_back_obj is called on every 15th
		/// value while back_obj_tp's low 16 bits are nonzero.
		/// </summary>
		public static int back_obj_ct;

		public static int back_obj_sp;

		/// <summary>
		/// Slot returned by the last successful Get_OBJ, Get_OBJ2 or Get_OBJ3. Callers fill o_nm's
		/// arrays right after allocating, so any allocation in between would redirect those writes.
		/// </summary>
		public static int o_nm;
		/// <summary>
		/// Player slot, set when OBJ_ALG_MAIN_TASK creates the player; the HUD, hit code and end
		/// logic all index by it.
		/// </summary>
		public static int my_nm;
		public static int ept;
		public static int ept_s;
		/// <summary>
		/// Spawn offset set per stage. For stages without type bit 1 it is adjusted by sys_data[1]
		/// and clamped to -50..20.
		/// </summary>
		public static int dif;

		/// <summary>
		/// Slot being run by Run_OBJ. Hchk_OBJ, Ene_cr and the effect spawners treat it as the
		/// acting object, Get_OBJ3 starts its search there, and OBJ_Parm_Reset records it as the
		/// parent.
		/// </summary>
		public static int nw_nm;

		/// <summary>
		/// GAME_RESET sets this to 1; while it is nonzero a_timer, enemy spawning and the r_timer
		/// countdown stay frozen.
		/// </summary>
		public static int lock_f;
		public static int end_f;

		/// <summary>
		/// Scroll phases for the grid lines: back_pr0 steps by 6 modulo 40 and back_pr2 by 4 modulo
		/// 30, so the offsets back_pr0*3 and back_pr2*3 stay under the 120 and 90 line spacings.
		/// </summary>
		public static int back_pr0;
		public static int back_pr1;
		public static int back_pr2;
		public static int back_pr3;
		public static int back_pr4;

		/// <summary>
		/// Shown on the HUD; the gauge beside it uses Frag % 200, so it empties and refills every
		/// 200 units.
		/// </summary>
		public static int Frag;

		/// <summary>
		/// Static initializers run in text order, so this starts at max_sp's initial 1000.
		/// </summary>
		public static int my_sp = max_sp;
		/// <summary>
		/// Last energy value drawn; when my_sp differs, the bar is drawn once in an alternate
		/// colour, and then this catches up.
		/// </summary>
		public static int my_sp_b;
		public static int kill_e;

		/// <summary>
		/// Carry-over HP and FW computed by End_scene for the next phase of a bit-64 stage.
		/// </summary>
		public static int now_hp = 1000;
		public static int now_fw;

		/// <summary>
		/// Two banner lines; with mes[1] empty, mes[0] is drawn alone at the middle height.
		/// </summary>
		public static string[] mes = new string[] {"",""};

		/// <summary>
		/// Frames since the stage began; it drives the scroll and pulse, and spawning on the first
		/// stage waits until it reaches 120.
		/// </summary>
		public static int e_timer;

		public static int stage_boss;
		/// <summary>
		/// Shown as BATTLE COUNT while ct_lock is set and it is nonzero.
		/// </summary>
		public static int bs_timer;
		public static int bs_d_flag;
		public static int bs_type;

		/// <summary>
		/// Phase step of a bit-64 stage, raised each time r_timer runs out; values 1 and 3 pick the
		/// boss banners and 3 enables the overlay in background type 2.
		/// </summary>
		public static int stage_im;

		/// <summary>
		/// Set when a bit-64 stage's countdown reaches 0; it stops further r_timer decrements and
		/// switches the HUD to BATTLE COUNT.
		/// </summary>
		public static int ct_lock;

		public static int stage_sz;

		public static string stg_bgm;

		public static int damage_no;

		public static int f_stg;
		/// <summary>
		/// Banner frames left and the starting length that the fade is measured against.
		/// </summary>
		public static int mes_ct;
		public static int mes_ct_max;
		public static int SYS_timer;
		/// <summary>
		/// Result of the last sprite request: true unless spr_get returned -1.
		/// </summary>
		public static bool SPR_GET_RET;
		/// <summary>
		/// Next unique object id handed out by OBJ_Parm_Reset.
		/// </summary>
		public static int o_uid;
		public static int OBJ_count;
		public static int OBJ_s_count;

		// ロックオン記録
		public static int[] lock_on = new int[8];

		/// <summary>
		/// Flag word per slot; 0 means free. Allocators store caller flag + 1 so a taken slot is
		/// never 0. Bits read here: 2 (hit-checked), 4, 256, 512, 0x8000 (run on every frame) and
		/// 0x10000 (kill on next pass).
		/// </summary>
		private static int[] o_f = new int[1024];
		/// <summary>
		/// Type code written by the allocators; only column 0 exists.
		/// </summary>
		private static short[,] o_a = new short[1024,1];
		/// <summary>
		/// HP; Ene_c2 skips targets at 0, and the player's 0 ends the game.
		/// </summary>
		private static int[] o_h = new int[1024];
		// hpを2つ持つ必要が生じているため
		private static int[,] o_dh = new int[1024,4];
		private static int[] o_hm = new int[1024];
		/// <summary>
		/// Packs attack in the low 16 bits and defence in the high 16; the reset value 100 means
		/// attack 100, defence 0.
		/// </summary>
		private static int[] o_ad = new int[1024];
		/// <summary>
		/// Column 0 counts FW breaks, column 1 is the FW return countdown shown on the HUD, and
		/// column 7 packs per-1000 damage rates, FW low and HP high.
		/// </summary>
		private static int[,] o_st = new int[1024,8];
		/// <summary>
		/// Parent slot, parent id and own unique id, filled by OBJ_Parm_Reset from nw_nm and o_uid.
		/// </summary>
		private static int[] o_mn = new int[1024];
		private static int[] o_mid = new int[1024];
		private static int[] o_id = new int[1024];
		// あたり判定の計算を行うために追記。
		private static int[] o_x = new int[1024];
		private static int[] o_y = new int[1024];
		private static int[] o_z = new int[1024];

		/// <summary>
		/// One-based index of the OBJ_Memory block owned by the slot, 0 when none.
		/// </summary>
		private static int[] o_storage = new int[1024];
		/// <summary>
		/// Columns 0 and 1 are a scale with 4096 as one unit for rings, or the previous position
		/// for streaks; column 2 is a packed colour; the player's column 3 bit 1 selects Auto mode.
		/// </summary>
		private static int[,] o_pr_ex = new int[1024,8];
		/// <summary>
		/// 1 + slot of the last object this one collided with, 0 for none.
		/// </summary>
		private static int[] o_hn = new int[1024];
		/// <summary>
		/// Group number compared with ect2 when counting down ecount.
		/// </summary>
		private static int[] o_gn = new int[1024];

		/// <summary>
		/// Sixteen general parameters whose meaning depends on the behaviour; in effects, column 0
		/// is the age and column 1 the effect kind.
		/// </summary>
		private static int[,] o_pr = new int[1024,16];

		/// <summary>
		/// 48 extra blocks of 256 ints, lent to slots through Get_O_Mem; bit 1 of the flag marks a
		/// block in use.
		/// </summary>
		private static int[] OBJ_Memory_f = new int[48];
		private static int[,] OBJ_Memory = new int[48, 256];

		public static int[] stg_ef = new int[4];

		/// <summary>
		/// Sine scaled by 1000 over 128 steps per turn: index 32 is 1000, 64 is 0, 96 is -1000, and
		/// entry 128 repeats 0. Movement adds sin[a]*speed to x and subtracts
		/// sin[(a+32)&amp;127]*speed from y.
		/// </summary>
		public static int[] sin = new int[] {
			0,
			49,
			97,
			146,
			195,
			242,
			290,
			336,
			382,
			427,
			471,
			514,
			555,
			595,
			634,
			671,
			707,
			740,
			772,
			803,
			831,
			857,
			881,
			904,
			923,
			941,
			957,
			969,
			980,
			989,
			995,
			998,
			1000,
			998,
			995,
			989,
			980,
			969,
			957,
			941,
			923,
			904,
			881,
			857,
			831,
			803,
			772,
			740,
			707,
			671,
			634,
			595,
			555,
			514,
			471,
			427,
			382,
			336,
			290,
			242,
			195,
			146,
			97,
			49,
			0,
			-50,
			-98,
			-147,
			-196,
			-243,
			-291,
			-337,
			-383,
			-428,
			-472,
			-515,
			-556,
			-596,
			-635,
			-672,
			-708,
			-741,
			-773,
			-804,
			-832,
			-858,
			-882,
			-905,
			-924,
			-942,
			-958,
			-970,
			-981,
			-990,
			-996,
			-999,
			-1000,
			-999,
			-996,
			-990,
			-981,
			-970,
			-958,
			-942,
			-924,
			-905,
			-882,
			-858,
			-832,
			-804,
			-773,
			-741,
			-708,
			-672,
			-635,
			-596,
			-556,
			-515,
			-472,
			-428,
			-383,
			-337,
			-291,
			-243,
			-196,
			-147,
			-98,
			-50,
			0,
		};
	
		public static void Log_E(string a){
			if((AppMain.Debug & 4)==0){
			}
		}

		/// <summary>
		/// Per-call routine of a controlling object i. The first call (o_pr[i,7] == 0) builds the
		/// player, stage timers, music and difficulty. Later calls pace spawns, draw the background
		/// and HUD, detect clear or death, and run a 60-step countdown that fades out and calls
		/// End_scene.
		/// </summary>
		public static void OBJ_ALG_MAIN_TASK(int i) {
			int a;

			// lock_f freezes elapsed time; in type-32 stages the score grows by one on each
			// unlocked call.
			if (lock_f == 0) {
				a_timer++;
				if ((stage_tbl.stage_type[stage, 0] & 32) != 0)
					score++;
			}

			// Column 7 of the controller doubles as its "initialised" flag; it is set to 1 after
			// setup.
			if (o_pr[i,7] == 0) {
				// 初回実行の部分
				stage_im = 0;
				e_timer = 0;
				dif = (0);
				kill_e = (0);
				back_obj_tp = (0);
				back_obj_sq = (0);
				back_obj_ph = (0);
				back_obj_ct = (0);
				back_obj_sp = (1000);
				stage_sz = (0);
				for (a = 0; a < 4; a++)
					stg_ef[a] = 0;

				// Creates the player in the first free slot; if none is free, my_nm keeps its old
				// value.
				if (Get_OBJ(0, 1) != (0xffff)) {
					// Starts off screen: 360 - 200000/500 = -40 pixels.
					o_x[o_nm] = -200000;
					o_y[o_nm] = (0);
					// Defaults to two thirds of the caps, e.g. 700*2/3 = 466 HP and 300*2/3 = 200
					// FW, unless a phase stage is being continued.
					o_h[o_nm] = ((max_hp * 2) / 3);
					o_dh[o_nm, 1] = ((max_fw * 2) / 3);
					if ((clear_f != 0) && ((stage_tbl.stage_type[stage, 0] & (64)) != 0)) {
						o_h[o_nm] = (now_hp);
						o_dh[o_nm, 1] = (now_fw);
					}
					o_ad[o_nm] = (400);
					// With sys_data[1] at 0 the packed value is 50<<16 + 600, giving defence 50
					// and attack 600 instead of attack 400 and defence 0.
					if (sys_data[1] == 0) o_ad[o_nm] = (3277400);
					o_pr[o_nm, 2] = (0);
					o_pr[o_nm, 3] = (0);
					o_pr[o_nm, 4] = (0);
					o_pr[o_nm, 7] = (0);
					o_pr[o_nm, 8] = (2);
					o_pr[o_nm, 10] = (-1);
					o_pr_ex[o_nm, 3] = sys_data[16];
					if (clear_f != 0 && (stage_tbl.stage_type[stage, 0] & (64)) != 0) {
						o_pr[o_nm, 4] = (item_l);
					}
					o_pr[o_nm, 9] = (13000);
					my_nm = o_nm;
				}
				AppMain.bgm_stop();
				AppMain.s_f2 = (0);
				// Stage indexes not listed keep whatever r_timer held. Example: stage 1 with
				// sys_data[1] = 2 gives 2700 + 900 = 3600 frames and dif -5.
				switch (stage) {
					case 0:
						r_timer = (1350);
						if (sys_data[1] >= 2) r_timer += (360);
						dif = (-15);
						break;
					case 1:
						r_timer = (2700);
						if (sys_data[1] >= 2) r_timer += (900);
						dif = (-5);
						break;
					case 2:
						r_timer = (1800);
						if (sys_data[1] >= 2) r_timer += (600);
						break;
					case 8:
						r_timer = (14400);
						if (sys_data[1] >= 2) r_timer += (1800);
						dif = (-5);
						break;	
				}
				// Debug bit 8 divides the timer by ten for quick runs; s_timer keeps the starting
				// value.
				if((AppMain.Debug & 8) != 0) r_timer /=10;
				s_timer = r_timer;
				a_timer = 0;
				ct_lock = 0;
				// ステージに設置する背景の設定
				if ((stage_tbl.stage_type[stage, 1]) == (0)) {
					// The same stage_type column 1 value selects the music here and the background
					// drawn each call below.
					stg_bgm = "bgm0a";
					AppMain.bgm_set(stg_bgm);
					back_pr0 = (0);
					back_pr2 = (0);
					back_obj_tp = (4);
				}else if ((stage_tbl.stage_type[stage, 1]) == (1)) {
					stg_bgm = "bgm0b";
					AppMain.bgm_set(stg_bgm);
					back_pr0 = (0);
					back_pr2 = (0);
					back_obj_tp = (2);
				}else if ((stage_tbl.stage_type[stage, 1]) == (2)) {
					stg_bgm = "bgm0";
					AppMain.bgm_set(stg_bgm);
					back_pr0 = (0);
					back_pr2 = (0);
					back_obj_tp = (4);
				}else if ((stage_tbl.stage_type[stage, 1]) == (3)) {
					stg_bgm = "bgm2";
					AppMain.bgm_set(stg_bgm);
					back_pr0 = (0);
					back_pr2 = (0);
					back_obj_tp = (0);
				}
				// モードでステージの出現率を調整する場所
				if ((stage_tbl.stage_type[stage, 0] & (1)) == (0)) {
					// Example: stage 0 with sys_data[1] at 0 gives -15 - 42 = -57, clamped to -50.
					if (sys_data[1] == 0) dif -= (42);
					if (sys_data[1] == (2)) dif += (6);
					if (sys_data[1] == (3)) dif += (12);
					if (dif < (-50)) dif = (-50);
					if (dif > (20)) dif = (20);
				}else {
					// Stages with type bit 1 skip the dif adjustment and instead call
					// Enemy_set.Get_enemy_sub twice after zeroing ept_s.
					ept_s = (0);
					Enemy_set.Get_enemy_sub(i);
					Enemy_set.Get_enemy_sub(i);
				}

				boss_d = (0);
				stage_boss = (0);
				AppMain.bgm_play(0);
				// The flag is set before the banner so setup never repeats; the banner runs for 64
				// frames from the stage name.
				o_pr[i,7] = (1);
				FADE_IN();
				mes_ct = (mes_ct_max = 64);
				mes[0] = stage_tbl.stage_name[stage, 0];
				mes[1] = stage_tbl.stage_name[stage, 1];
			}
			// Spawning starts at once except on the first stage in Manual mode before a stage
			// clear, where it waits 120 frames.
			if ((((o_pr_ex[my_nm, 3] & (1)) != 0) || (AppMain.stage_clr_f != 0) || (AppMain.stage_first == 0) || (stage != AppMain.first_stg) || (e_timer >= (120)))) {
				if (((lock_f) == (0)) && ((stoper == 0)) ) {
					o_pr[i, 6] = o_pr[i, 6] + (1)
					;
					// Enemy_set.Get_enemy runs on every 10th unlocked call, counted in o_pr[i,6];
					// phase changes reset that counter.
					if ((o_pr[i, 6] % 10) == 0) {
						Enemy_set.Get_enemy(i);
					}
				}
				if (((back_obj_tp & 0xffff) != 0)) {
					back_obj_ct=back_obj_ct + (1)
					;
					if (back_obj_ct % 15 == 0)
						Enemy_set.Get_back_obj();
				}
			}
			int f, h, j, l, p;
			// Background by stage_type column 1. Types 0 and 1 scroll three tiles 480 apart: f =
			// (e_timer*8) % 480, so at e_timer 10 the tiles sit at y 160, 640 and 1120.
			switch (stage_tbl.stage_type[stage, 1]) {
				case 0:
					f = (e_timer * 8) % (0x1e0);
					for (a = 0; a < 3; a++) {
						SpriteSystem.spr_get((0), (0), 
								(80), (240) + a * (480) - f, (240), 
								1);
						SpriteSystem.spr_sz[SpriteSystem.spe] = 20000;
					}
					break;
				case 1:
					f = (e_timer * 8) % (0x1e0);
					for (a = 0; a < 3; a++) {
						SpriteSystem.spr_get((0), (0), 
								(80), (240) + a * (480) - f, (240), 
								1);
						SpriteSystem.spr_sz[SpriteSystem.spe] = 20000;
					}
					break;
				case 2:
					// Triangle pulse with a period of 180 frames: f is 196 at e_timer 0, falls to
					// 18, then rises from 16 at e_timer 90 to 194.
					if ((e_timer % (180)) >= (90)) f = (e_timer % (90)) * (2) + (16);
					else f = (90 - (e_timer % (90))) * (2) + (16);
					SpriteSystem.spr_get((0), (3), (3), (360), (240), (0),
							(720), (480), 
							(f / 8), (((64) - (f / 4)) << 8) + (f),
							(0), (0), (f / 8), (f + (((64) - (f / 4)) << 8)));
					for (a = 0; a < 6; a++) {
						SpriteSystem.spr_get((0), (5), (0), 
								(0), -60 + a * (120), 
								(1), (719), -60 + a * (120),
								(0), (16592));
						SpriteSystem.spr_get((0), (5), (0),
								-60 + (a * (120) + 120 - back_pr0 * 3), 0,
								1, -60 + (a * (120) + 120 - back_pr0 * 3), 479,
								0, 16592);
					}
					for (a = 0; a < 8; a++) {
						SpriteSystem.spr_get((0), (5), (0),
								(0), -165 + a * (90),
								(1), (7199), -165 + a * (90),
								(0), (128));
						SpriteSystem.spr_get((0), (5), (0),
								(45 + a * (90) + 90 - back_pr2 * 3), (0),
								(1), (45 + a * (90) + 90 - back_pr2 * 3), (479),
								(0), (128));
					}
					// The phases advance after drawing, so the lines drawn this call use the
					// previous offsets.
					back_pr0 += (6);
					back_pr0 %= (0x28);
					back_pr2 += (4);
					back_pr2 %= (30);
					// Overlay tiles reuse the scroll formula and appear only at phase step 3 and
					// sys_data[3] of 2 or more.
					if ((stage_im) == (3)) {
						f = (e_timer * 8) % (0x1e0);
						if (!(sys_data[3] < 2)) {
							for (a = 0; a < 3; a++) {
								SpriteSystem.spr_get((24), (0),
										(80), (240) + a * (480) - f, (240),
										1);
								SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);
								SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
								SpriteSystem.spr_sz[SpriteSystem.spe] = 20000;
							}
						}
					}
					break;
				case 3:
					if ((e_timer % (180)) >= (90)) f = (e_timer % (90)) * (2) + (16);
					else f = ((90) - (e_timer % (90))) * (2) + (16);
					// Two packed three-byte values derived from the pulse f; the upper and lower
					// halves pass them in swapped order.
					l = p = (((f / 7) << 16) + ((f / 5) << 8) + (f / 6));
					h = j = (((56) - (f / 5)) << 16) + (((128) - (f / 3)) << 8) + ((96) - (f / 4));
					SpriteSystem.spr_get((0), (3), (3), (360), (120),
							(0), (720), (240), 
							(h), (l), (0), (0),
							(j), (p));
					SpriteSystem.spr_get((0), (3), (3), (360), (360),
							(0), (720), (240),
							(l), (h), (0), (0),
							(p), (j));
					for (a = 0; a < 6; a++) {
						SpriteSystem.spr_get((0), (5), (0), 
								(0), -60 + a * (120), 
								(1), (719), -60 + a * (120),
								(0), (61648));
						SpriteSystem.spr_get((0), (5), (0),
								-60 + (a * (120) + 120 - back_pr0 * 3), 0,
								1, -60 + (a * (120) + 120 - back_pr0 * 3), 479,
								0, 61648);
					}
					for (a = 0; a < 8; a++) {
						SpriteSystem.spr_get((0), (5), (0),
								(0), -165 + a * (90),
								(1), (7199), -165 + a * (90),
								(0), (32768));
						SpriteSystem.spr_get((0), (5), (0),
								(45 + a * (90) + 90 - back_pr2 * 3), (0),
								(1), (45 + a * (90) + 90 - back_pr2 * 3), (479),
								(0), (32768));
					}
					back_pr0 += (6);
					back_pr0 %= (0x28);
					back_pr2 += (4);
					back_pr2 %= (30);

					f = (e_timer * 8) % (0x1e0);
					if (!(sys_data[3] < 2)) {
						for (a = 0; a < 3; a++) {
							SpriteSystem.spr_get((24), (0),
									(80), (240) + a * (480) - f, (240),
									1);
							SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);
							SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
							SpriteSystem.spr_sz[SpriteSystem.spe] = 20000;
						}
					}
					break;
			}

			// Advanced after drawing, so the first call draws with e_timer 0.
			e_timer=e_timer + (1)
			;

			int q = 0;
			int s = 0;
			int t = 0;
			SpriteSystem.Spr_str_N(18, 11, 9, "HP/FW:", 3, 4, 255);
			SpriteSystem.Spr_str_N(18, 27, 9, "ENERGY:", 3, 4, 255);

			// HP段階描画
			if (!(o_h[my_nm] + o_dh[my_nm, 1] < 1)) {
				// Tint strength: 0 above two thirds of HP+FW, rising to 255 at empty. With caps
				// 700+300 the threshold is 666, and 333 left gives (666-333)*255/666 = 127.
				if (!(((max_hp + max_fw) / 3 * 2) > (o_h[my_nm] + o_dh[my_nm, 1]))) q = 0;
				else q = (((max_hp + max_fw) / 3 * 2) - o_h[my_nm] - o_dh[my_nm, 1]) * 255 / ((max_hp + max_fw) / 3 * 2);
				// Width is 12 pixels per 100 HP and x moves 6 per 100; HP 466 draws 54 wide at x
				// 120. The FW bar is drawn after it, offset by the HP length.
				SpriteSystem.spr_get((24), (2), (3), (51 + 3 * o_h[my_nm] / 100 - 4) * 2, 11 * 2,
						(8), (6 * o_h[my_nm] / 100) * 2, (6 * 2),
						(q << 16) + ((255 - q) << 8), (0));
				SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (192);
				SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
				if (o_dh[my_nm, 1] > 0)
					SpriteSystem.spr_get((24), (2),
							(3), (51 + 6 * o_h[my_nm] / 100 + 3 * o_dh[my_nm, 1] / 100 - 4) * 2, 11 * 2,
							(8), (6 * o_dh[my_nm, 1] / 100) * 2, (6 * 2),
							(0xffff00),
							(0));
				
				SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (192);
				SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
			}

			// 背景
			SpriteSystem.spr_get((8), (2), (3), ((51 + 3 * (max_hp + max_fw) / 100) - 4) * 2 + 1, 11 * 2, 
					(8), (( 6 * (max_hp + max_fw) / 100) * 2 + 2), (7 * 2),
					10551248, (0));
			// The frame behind the HP/FW bars is sized from max_hp + max_fw, so it shows the
			// capacity rather than the current value.
			SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (96);
			SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);

			// エネルギー
			if (max_sp != 0) {
				// With my_sp at 0 or below only the frame is drawn; the bar is 80 pixels at full
				// energy, e.g. 40 at half.
				if (my_sp > 0) {
					if (my_sp_b != my_sp) {
						my_sp_b = my_sp;
						SpriteSystem.spr_get((24), (2),
								(3), (51 + 20 * my_sp / max_sp - 4) * 2, 18 * 2,
								(8), (40 * my_sp / max_sp) * 2, (6),
								10551248, (0));
					} else {
						SpriteSystem.spr_get((24), (2),
								(3), (51 + 20 * my_sp / max_sp - 4) * 2, 18 * 2,
								(8), (40 * my_sp / max_sp) * 2, (6),
								65535, (0));
					}
					SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (96);
					SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
				}

				SpriteSystem.spr_get((8), (2), (3), (51 + 20 - 4) * 2 + 1, 18 * 2, 
					(8), 41 * 2, (8),
					(53376), (0));
				SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (96);
				SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);
			}

			// The gauge width is (Frag % 200) * 80 / 200, so Frag 250 draws 20 pixels.
			SpriteSystem.Spr_str_N(18, 436, 9, "Fragment:" + Frag, 3, 4, 255);
			if (Frag != 0) {
				q = o_pr[my_nm, 1] * 0xff / 3;
				SpriteSystem.spr_get((0), (2), (3),
						150 + Frag % 200 * 40 / 200, 446, 
						(9), (Frag % 200 * 80 / 200), (8), 
						65535, (0));
			}
			SpriteSystem.spr_get((8), (2), (3),
					(190), 446, 
					(9), (80), (10), 
					10551248, (0));
			SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (96);
			SpriteSystem.spr_pr[SpriteSystem.spe, 5] = (255);

			// Status line: Auto or Manual from the player's flag bit, the FW return countdown
			// while it runs, and object counts when debug bit 4 is set.
			string v="";
			if ((o_pr_ex[my_nm, 3] & (1)) != 0)
				v+= "[Auto]";
			else
				v+= "[Manual]";

			if (o_st[my_nm, 1] != (0)) {
				v += "/[FW Return :" + o_st[my_nm, 1] + "]";
			}

			if ((AppMain.Debug & 4) != 0) {
				v += "/O:" + OBJ_count + "/OS:" + OBJ_s_count + "/RN:" + AppMain.Render_nm + "/PN:" + AppMain.Render_P_nm;
			}
			SpriteSystem.Spr_str_N(18, 452, 9, v, 3, 4, 255);

			// The record is raised while playing; style 3 is used while a nonzero score equals the
			// record.
			if(score > hi_sc[sys_data[6],sys_data[1],stage_vr]) hi_sc[sys_data[6], sys_data[1], stage_vr] = score;
			if ((score != 0) && (score == hi_sc[sys_data[6], sys_data[1],stage_vr])) {
				a = 3;
			}else{
				a = 4;
			}
			SpriteSystem.Spr_str_N(548, 448, 9, "SCORE:", 4, a, 0xe0);
			string scr = score + "";
			// Right-aligns the digits to x 704 using 12 pixels per character.
			SpriteSystem.Spr_str_N(704 - scr.Length * 6 * 2, 448, 9, score + "", 4, a, 0xe0);

			if ((stage_tbl.stage_type[stage, 0] & (1)) != 0) {
				SpriteSystem.Spr_str_N(108, 6, 9, "NEXT_FORMATION: " + ept, 0, 4, 0xe0);

				if ((stage_tbl.stage_type[stage, 0] & (16)) != 0) {
					// Split example: 3725 gives q = 2, s = (3725 - 3600) / 30 = 4 and t = (3725 %
					// 30) * 2 = 10.
					q = r_timer / (1800);
					s = (r_timer - q * (1800)) / (30);
					t = (((r_timer)) % (30)) * (2);
					if (q < 10) v = " " + (q);
					else v = "" + (q);
					if (s < 10) v += ": " + (s);
					else v += ":" + (s);
					if (t < 10) v += ": " + (t);
					else v += ":" + (q);
					int nl = 114;
					int nm = 18;
					int nn = 9;
					string no = "TIME LEFT:" + q + ":" + s + ":" + t;
					SpriteSystem.Spr_str_N(nl, nm, nn, no, 4, 4, 0xe0);
				}
				if ((stage_tbl.stage_type[stage, 0] & (32)) != 0) {
					q = a_timer / (1800);
					s = (a_timer - (q * (1800))) / (30);
					t = ((a_timer) % (30)) * (2);
					if (q < 10) v = " " + (q);
					else v = "" + (q);
					if (s < 10) v += ": " + (s);
					else v += ":" + (s);
					if (t < 10)
						v += ": " + (t);
					else
						v += ":" + (q);
					int no = 144;
					int np = 18;
					int nq = 9;
					string nr = "TIME: " + q + ":" + s + ":" + t;
					SpriteSystem.Spr_str_N(no, np, nq, nr, 4, 4, 0xe0);
				}

			} else if ((stage_tbl.stage_type[stage, 0] & (64)) != 0) {
				// Bit-64 stages show the first match of PHASE CLEARED, BATTLE COUNT or PHASE
				// COUNT.
				if (boss_d != 0) {
					SpriteSystem.Spr_str_N(438, 14, 9, "PHASE CLEARED", 4, 3, 0xe0);
				}
				else if (ct_lock != 0 && bs_timer != 0) {
					q = bs_timer / (1800);
					s = (bs_timer - (q * (1800))) / (30);
					t = ((bs_timer) % (30)) * (2);
					if (q < (10))
						v = " " + (q);
					else
						v = "" + (q);
					if (s < (10))
						v += ": " + (s);
					else
						v += ":" + (s);
					if (t < (10))
						v += ": " + (t);
					else
						v += ":" + (t);
					SpriteSystem.Spr_str_N(438, 14, 9, "BATTLE COUNT:" + v, 4, 4, 0xe0);
				}
				else if (r_timer != 0) {
					q = r_timer / (1800);
					s = (r_timer - (q * (1800))) / (30);
					t = ((r_timer) % (30)) * (2);
					if (q < 10) v = " " + (q);
					else v = "" + (q);
					if (s < 10) v += ": " + (s);
					else v += ":" + (s);
					if ((t) < 10)
						v += ": " + (t);
					else
						v += ":" + (t);
					string str = "PHASE COUNT:" + v;
					SpriteSystem.Spr_str_N(450, 14, 9, str, 4, 4, 0xe0);
				}
			} else {
				// Other stages show TIME LEFT until r_timer reaches 0.
				if (r_timer != 0) {
					q = r_timer / (1800);
					s = (r_timer - (q * (1800))) / (30);
					t = ((r_timer) % (30)) * (2);
					if (q < (10))
						v = " " + (q);
					else
						v = "" + (q);
					if (s < (10))
						v += ": " + (s);
					else
						v += ":" + (s);
					if (t < (10))
						v += ": " + (t);
					else
						v += ":" + (t);
					SpriteSystem.Spr_str_N(462, 13, 9, "TIME LEFT:" + v, 4, 4, 0xe0);

				}
			}

			if (over_f == 0) {
				if (mes_ct != 0) {
					q = 255;
					// Fades in over the first fifth and out over the last. With mes_ct_max 64 the
					// step is 255/12 = 21: mes_ct 64 gives 0, 52 gives 252, the middle gives 255
					// and 12 gives 252.
					if (mes_ct >= mes_ct_max * 0.8)
						q = (mes_ct_max - mes_ct) * (255 / (int)(mes_ct_max * 0.2));
					if (mes_ct < mes_ct_max * 0.2)
						q = mes_ct * (255 / (int)(mes_ct_max * 0.2));
					if (mes[1] == "") {
						SpriteSystem.Spr_str_C(360, 340, 9, mes[0], 0, 4, q);
					}else{
						SpriteSystem.Spr_str_C(360, 316, 9, mes[0], 0, 4, q);
						SpriteSystem.Spr_str_C(360, 364, 9, mes[1], 0, 4, q);
					}
					mes_ct--;
				}
			}

			// ゲームオーバー
			if (over_f == 1)
				SpriteSystem.Spr_str_C(360, 208, 9, "GAME OVER", 2, 3, 255);
			// クリア！
			if (over_f == 2) {
				// After over_f becomes 2, boss_d of 1 or more reads STAGE CLEAR, otherwise TIME
				// OVER.
				if (boss_d >= 1) {
					q = 255;
					if (o_pr[i, 3] > 44)
						q = ((60) - o_pr[i, 3]) * (16);
					SpriteSystem.Spr_str_C(360, 208, 9, "STAGE CLEAR", 2, 4, 255);
				} else {
					q = 255;
					if (!((stage_tbl.stage_type[stage, 0] & (64)) != 0))
						if (r_timer > 44)
							q = ((60) - r_timer) * (16);
					SpriteSystem.Spr_str_C(360, 208, 9, "TIME OVER", 2, 3, 255);
				}
			}

			if (over_f != 1) {
				if (boss_d == 2) {
					if (o_pr[i, 3] == 0) {
						// Clear sequence: stages without bits 64 and 32 earn r_timer/10 as a time
						// bonus, e.g. 900 frames left gives 90. The controller then counts 60
						// steps and the player's column 7 is set to 120.
						if (!((stage_tbl.stage_type[stage, 0] & (64)) != 0) && !((stage_tbl.stage_type[stage, 0] & (32)) != 0))
							score += r_timer / 10;

						o_pr[i, 3] = 60;
						o_pr[my_nm, 7] = 120;
						over_f = 2;
						AppMain.bgm_stop();
						AppMain.s_f2 = 0;
						UNLOCK_PHASE();
					}
				}
			}

			// The player's HP reaching 0 starts the same 60-step countdown as a game over; the
			// o_pr[i,3] test keeps it from restarting.
			if ((o_h[my_nm] == 0) && (o_pr[i, 3] == 0)) {
				o_pr[i, 3] = 60;
				AppMain.bgm_stop();
				AppMain.s_f2 = 0;
				over_f = 1;
			}


			// エンディング
			if (o_pr[i, 3] != 0) {
				// The countdown fades out at step 21 and calls End_scene at 0, returning so
				// nothing later runs on this call.
				o_pr[i, 3] = o_pr[i, 3] - 1
				;
				// フェードアウト
				if (o_pr[i, 3] == 21)
					FADE_OUT();
				// 終了
				if (o_pr[i, 3] == 0) {
					End_scene();
					return;
				}
			}

			// Stages with type bit 1 but not bit 16 have no countdown, so they end only through
			// the paths above.
			if ((stage_tbl.stage_type[stage, 0] & (1)) != 0 && ((stage_tbl.stage_type[stage, 0] & (16)) == 0 )) {
				return;
			}


			// タイムダウン
			if ((((o_pr_ex[my_nm, 3] & (1)) != 0) || (AppMain.stage_clr_f != 0) || (stage != AppMain.first_stg) || (e_timer >= (120))))  
				if (lock_f == 0 && (ct_lock == 0)) r_timer--;
			// Unlike the spawn gate, the decrement ignores AppMain.stage_first. In bit-64 stages
			// reaching 0 moves to the next phase: spawn counters and background objects reset,
			// Get_enemy_sub runs, and ct_lock stops the timer.
			if ((stage_tbl.stage_type[stage, 0] & (64)) != 0) {
				if (r_timer == 0 && ct_lock == 0) {
					stage_im++;
					ct_lock = 1;
					bs_timer = 0;
					o_pr[i, 5] = 0;
					o_pr[i, 4] = 0;
					o_pr[i, 6] = 0;
					Enemy_set.Get_enemy_sub(i);
					back_obj_tp = (0);
					back_obj_sq = (0);
					back_obj_ph = (0);
					back_obj_ct = 0;
					// Boss banners by stage and phase step; steps without a case leave the banner
					// unchanged.
					switch (stage) {
						case 0:
							if (stage_im == 1) {
								mes_ct = (mes_ct_max = 90);
								mes[0] = "Contact to the Gatekeeper";
								mes[1] = "Code name: " + stage_tbl.BOSS_name[0, 0];
							}
							if (stage_im == 3) {
								mes_ct = (mes_ct_max = 90);
								mes[0] = "Approach start in the area keeper";
								mes[1] = "Code name: " + stage_tbl.BOSS_name[2, 0];
							}
							break;
						case 1:
							if (stage_im == 3) {
								mes_ct = (mes_ct_max = 90);
								mes[0] = "Approach start in the area keeper";
								mes[1] = "Code name: " + stage_tbl.BOSS_name[3, 0];
							}
							break;
						case 2:
							if (stage_im == 1) {
								mes_ct = (mes_ct_max = 90);
								mes[0] = "Contact to the Gatekeeper";
								mes[1] = "Code name: " + stage_tbl.BOSS_name[1, 0];
							}
							if (stage_im == 3) {
								mes_ct = (mes_ct_max = 90);
								mes[0] = "Approach start in the area keeper";
								mes[1] = "Code name: " + stage_tbl.BOSS_name[4, 0];
							}
							break;
					}
				}
			} else {
				// Timed stages end at r_timer 60 with over_f = 2; type bit 16 forces TIME OVER by
				// clearing boss_d. At 21 the music stops and the fade starts, and at 0 End_scene
				// runs.
				if (r_timer == (60)) {
					over_f = 2;
					if ((stage_tbl.stage_type[stage, 0] & (16)) != 0)
						boss_d = 0;
					o_pr[my_nm, 7] = (120);
					if (boss_d == (1)) {
						UNLOCK_PHASE();
					}
				}
				if (r_timer == (21)) {
					AppMain.bgm_stop();
					AppMain.s_f2 = (0);
					FADE_OUT();
				}
				if (r_timer == (0)) {
					End_scene();
				}
			}
		}

		// レベル開放
		public static void UNLOCK_PHASE() {
		}

		/// <summary>
		/// Advances one step of the effect in slot i, chosen by o_pr[i,1]: burst spawners (0, 1),
		/// drifting sparks (2), expanding rings (3), streak particles (4) with their fading trail
		/// copies (5), a six-step animation (6) and rings that follow another slot (7). Each kind
		/// removes itself by clearing o_f[i].
		/// </summary>
		public static void OBJ_ALG_EXP_EFF(int i) {
			// Picture numbers for kind 6, read at age + 2 so indexes 3 to 8 are used.
			int[] m = new int[] {2, 1, 0, 0,
										 1, 2, 3, 4,
										 4, 4, 4, 4};
			// Size steps for kind 2, indexed by age 0 to 4: sizes 25, 20, 15, 15, 15.
			int[] o = new int[] {0, 1, 2, 2, 2};
			
			int e, f, h;
			switch (o_pr[i,1]) {
				case 0 :
					// Kinds 0 and 1 only spawn a Shock_wave3 ring at this position with a random
					// middle byte and free their own slot in the same call.
					Shock_wave3(i, 20, 0xff0000 + ((rand(128) + 128) << 8));
					o_f[i] = 0;
					break;
				case 1 :
					Shock_wave3(i, 20, 0x00ff00 + ((rand(128) + 32) << 8) + (0xff));
					o_f[i] = (0);
					break;
				case 2 :
					// Drift left by 3000 plus 200 per age step, plus motion along angle o_pr[i,3]
					// at speed o_pr[i,4].
					o_x[i] = o_x[i] - 3000 - o_pr[i, 0] * 200;
					o_x[i] = o_x[i] + sin[o_pr[i, 3]] * o_pr[i, 4];
					o_y[i] = o_y[i] - sin[(o_pr[i, 3] + (32))& (0x7f)] * o_pr[i, 4];
					// The spark ends at age 2 when sys_data[3] is 1 or less, and at age 4 when it
					// is 2 or more, before drawing that step.
					if ((o_pr[i, 0] == 2) && (sys_data[3] <= 1) ||
							(o_pr[i, 0] == 4) && (sys_data[3] >= 2)) {
						o_f[i] = 0;
					} else {			
						// Removed beyond ±190000 by ±130000, a 20-pixel margin past the screen
						// edges.
						if ((o_x[i] < -190000) || (o_x[i] > 190000) ||
								(o_y[i] < -130000) || (o_y[i] > 130000)) 
							o_f[i] = (0);					
						else {
							// o_pr[i,8] picks the colour style; styles 0, 1 and 3 add a size-16
							// core sprite on the first step only.
							switch (o_pr[i, 8]) {
								case 0:
									if (o_pr[i, 0] == 0) {
										o_pr_ex[i, 2] = 16769024;
										o_pr[i, 9] = 16;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
												360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
												o_pr[i, 9], o_pr[i, 9],
												o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;
									}
										o_pr_ex[i, 2] = 11579568;
										o_pr[i, 9] = 25 - o[o_pr[i, 0]] * 5;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
											360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
											o_pr[i, 9], o_pr[i, 9],
											o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;
									break;
								case 1:
									if (o_pr[i, 0] == 0) {
										o_pr_ex[i, 2] = 11583488;
										o_pr[i, 9] = 16;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
												360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
												o_pr[i, 9], o_pr[i, 9],
												o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;;
									}
										o_pr_ex[i, 2] = 8421520;
										o_pr[i, 9] = 25 - o[o_pr[i, 0]] * 5;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
											360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
											o_pr[i, 9], o_pr[i, 9],
											o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;;
								break;
								case 2:
										o_pr_ex[i, 2] =  8421520;
										o_pr[i, 9] = 25 - o[o_pr[i, 0]] * 5;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
											360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
											o_pr[i, 9], o_pr[i, 9],
											o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;;
									break;
								case 3:
									if (o_pr[i, 0] == 0) {
										o_pr_ex[i, 2] = 11583488;
										o_pr[i, 9] = 16;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
												360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 5,
												o_pr[i, 9], o_pr[i, 9],
												o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;;
									}
										o_pr_ex[i, 2] = 8421520;
										o_pr[i, 9] = 25 - o[o_pr[i, 0]] * 5;
										SPR_GET_RET = true;
										if (SpriteSystem.spr_get(0, 9, 3,
											360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), 7,
											o_pr[i, 9], o_pr[i, 9],
											o_pr_ex[i, 2], 0) == -1) SPR_GET_RET = false;;
									break;
							}
						}
						o_pr[i, 0]=o_pr[i, 0] + (1)
						;
					}
					break;
				case 3 :
					o_x[i] = o_x[i] - (3000) - o_pr[i, 0] * (200);
					// Growth slows as o_pr[i,3] counts down. From Shock_wave's 256 and 16, the
					// scale becomes 1280, then 2240, adding 64 * remaining count each call.
					o_pr[i, 2]=o_pr[i, 2] + (o_pr[i, 3] * 64)
					;
					if (o_pr[i, 3] > 0)
						o_pr[i, 3]=o_pr[i, 3] - (1)
						;
					o_pr_ex[i,3] = o_pr[i, 0] * 20;
					o_pr_ex[i,0] = o_pr_ex[i,1] = (o_pr[i, 2]);
					// Lifetime is 13 calls: the slot is freed when age 12 is seen, but that final
					// step is still drawn.
					if (o_pr[i, 0] == 12) {
						o_f[i] = (0);
					}
					if ((o_x[i] < -190000) || (o_x[i] > 190000) || (o_y[i] < -130000) || (o_y[i] > 130000)) o_f[i] = (0);
					o_pr[i, 0]=o_pr[i, 0] + (1)
					;
					// From the second call each colour byte moves 8 toward 128, so 204 becomes 196
					// and then 188.
					if (o_pr[i, 0] > 1) {
						e = (o_pr_ex[i, 2] >> 16) & (0xff);
						f = (o_pr_ex[i, 2] >> 8) & (0xff);
						h = (o_pr_ex[i, 2]) & (0xff);
						if (e < (128)) e += (8);
						else if (e > (128)) e -= (8);
						if (f < (128)) f += (8);
						else if (f > (128)) f -= (8);
						if (h < (128)) h += (8);
						else if (h > (128)) h -= (8);
						o_pr_ex[i, 2] = (e << 16) + (f << 8) + (h);
					}
					// Drawn size is o_pr[i,8] * scale >> 12; s 20 at scale 1280 gives 6. The
					// picture is 7 + o_pr[i,5], so Shock_wave3 rings use 8.
					if (SpriteSystem.spr_get(0, 7 + o_pr[i, 5], 3,
							(int)(360 + o_x[i] / 500), (int)(240 + o_y[i] / 500), 9,
							(o_pr[i, 8] * o_pr_ex[i, 0]) >> 12, (o_pr[i, 8] * o_pr_ex[i, 1]) >> 12,
							o_pr_ex[i, 2],
							0) == -1) SPR_GET_RET = false;;
					break;
				case 4 :
					// From the second step, listed styles leave a kind-5 copy holding this
					// position and the previous one, so the streak leaves a fading trail.
					if (o_pr[i, 0] != 0) {
						if ((o_pr[i,2] <= 1 || (o_pr[i,2] == 3)
								|| (o_pr[i,2] == 17)
								|| (o_pr[i,2] >= 6) && (o_pr[i,2] < 15))
								&& Get_OBJ3(0, 4) != 0xffff) {
							o_pr_ex[o_nm, 0] = o_pr_ex[i, 0];
							o_pr_ex[o_nm, 1] = o_pr_ex[i, 1];
							o_x               [o_nm] = (o_x[i]);
							o_y               [o_nm] = (o_y[i]);
							o_pr[o_nm, 1] = (5);
							o_pr[o_nm, 0]= (o_pr[i, 0]);
							o_pr[o_nm, 6]= (o_pr[i, 6]);
							o_pr[o_nm, 2]= (o_pr[i, 2]);
							o_pr[o_nm, 10]= (o_pr[i, 10]);
						}
					}

					// h is the draw mode passed to spr_get; styles 9, 16 and 17 change it.
					h = (5);
					switch (o_pr[i,2]) {
						case 0:
							// Colour ramps divide by the lifetime o_pr[i,6], which must be
							// nonzero. With lifetime 5 at age 4: f = 208 - 4*41 = 44, and the top
							// byte is 255 - 4*51/2 = 153.
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (0x00000000 + (65536 * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * f) + f);
							// Steers the angle one step per call toward 64, which the sin table
							// maps to motion in +y.
							if (o_pr[i, 3] > 64) {
								o_pr[i, 3]=o_pr[i, 3] - (1)
								;
							} else if (o_pr[i, 3] < 64) {
								o_pr[i, 3]=o_pr[i, 3] +(1)
								;
							}
							break;
						case 1: 
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * f) + (256 * ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / (2))) + f;
							if (o_pr[i, 3] > 64) {
								o_pr[i, 3]=o_pr[i, 3] - (1)
								;
							} else if (o_pr[i, 3] < 64) {
								o_pr[i, 3]=o_pr[i, 3] +(1)
								;
							}
							break;
						case 2 :
							o_pr[i, 7] = (65536) * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							break;
						case 3:
							f = (208) - o_pr[i, 0] * ((224) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * f) + (256 * f) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							for (f = 0; f < 3; f++) {
								if (o_pr[i, 3] > 64) {
									o_pr[i, 3]=o_pr[i, 3] - (1)
									;
								} else if (o_pr[i, 3] < 64) {
									o_pr[i, 3]=o_pr[i, 3] + (1)
									;
								}
							}
							break;
						case 4 :
							o_pr[i, 7] = (65536 * (rand(128) + 128)) + (256 * (rand(96) + 96));
							break;
						case 5 :
							o_pr[i, 7] = (256 * (rand(128) + 128));
							break;
						case 6 :
							f = (0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f));
							// Random wobble of ±4, masked to keep the angle inside 0..127.
							o_pr[i, 3]=o_pr[i, 3] + (rand(9) - 4);
							o_pr[i, 3]=o_pr[i, 3] & (127);
							break;
						case 7 :
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f)) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							if (o_pr[i, 3] > 64) {
								o_pr[i, 3]=o_pr[i, 3] - (1)
								;
							} else if (o_pr[i, 3] < 64) {
								o_pr[i, 3]=o_pr[i, 3] + (1)
								;
							}
							break;
						// 近距離反射弾
						case 8 :
							f = (176) - o_pr[i, 0] * ((176) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (255 - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * (f)) + ((f));
							o_pr[i, 3]=o_pr[i, 3] + (rand(11) - 5);
							o_pr[i, 3]=o_pr[i, 3] & (127);
							break;	
						case 9:
							f = (255) - o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f)) + (f);
							o_pr[i, 3]=o_pr[i, 3] + (rand(25) - 12);
							o_pr[i, 3]=o_pr[i, 3] & (127);
							h = (7);
							break;
						case 10 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f)) + (f);
							break;
						case 11 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f));
							break;
						case 12 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f));
							break;
						case 13 :
							f = o_pr[i, 10] - o_pr[i, 0] * (o_pr[i, 10] / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f));
							break;
						case 14 :
							f = o_pr[i, 10] - o_pr[i, 0] * (o_pr[i, 10] / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f)) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							break;
						case 15 :
						case 16 :
							f = (o_pr[i, 6] - o_pr[i, 0]) * ((0xff) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (((o_pr[i, 6] - o_pr[i, 0]) * ((0xff) / o_pr[i, 6]) / ((2)))));
							// Styles 15 and 16 steer toward the target angle in o_pr[i,8] instead
							// of 64.
							if (o_pr[i, 3] > o_pr[i, 8]) {
								o_pr[i, 3]=o_pr[i, 3] - (1)
								;
							} else if (o_pr[i, 3] < o_pr[i, 8]) {
								o_pr[i, 3]=o_pr[i, 3] + (1)
								;
							}
							if (o_pr[i, 2] == (16)) h = (7);
							break;
						case 17 :
							h = (6);
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * (f)) + ((f));
							if (o_pr[i, 3] > 64) {
								o_pr[i, 3]=o_pr[i, 3] - (1)
								;
							} else if (o_pr[i, 3] < 64) {
								o_pr[i, 3]=o_pr[i, 3] + (1)
								;
							}
							break;
						default:
							break;
					}
					// The old position is saved first so the sprite is drawn as a segment from the
					// new point back to it.
					o_pr_ex[i, 0] = o_x[i];
					o_pr_ex[i, 1] = o_y[i];
					o_x[i] = o_x[i] + sin[o_pr[i, 3]] * o_pr[i, 4];
					o_y[i] = o_y[i] - sin[(o_pr[i, 3] + (32)) & (0x7f)] * o_pr[i, 4];
					o_pr[i, 0]=o_pr[i, 0] + (1)
					;
					// Speed drops by o_pr[i,5] per call and can pass zero: speed 4 with a drop of
					// 2 gives steps 4, 2, 0, -2.
					o_pr[i, 4]=o_pr[i, 4] - (o_pr[i, 5])
					;

					// Freed once the age reaches the lifetime; the position check below still runs
					// on that step.
					if (o_pr[i, 0] == o_pr[i, 6]) {
						o_f[i] = (0);
					}
					if ((o_x[i] < -180000) || (o_x[i] > 180000) || (o_y[i] < -120000) || (o_y[i] > 120000))
						o_f[i] = (0);
					else {
						SPR_GET_RET = true;
						if (SpriteSystem.spr_get(0, 5, 0,
								360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500),
								h,
								360 + (int)(o_pr_ex[i, 0] / 500), 240 + (int)(o_pr_ex[i, 1] / 500), 0, o_pr[i, 7]) == -1) SPR_GET_RET = false;;
					}

					break;
				case 5 :
					// Trail copies never move: they age, recompute the parent's colour style from
					// their own age and draw the saved segment.
					o_pr[i, 0]=o_pr[i, 0] + (1)
					;
					h = (5);
					switch (o_pr[i,2]) {
						case 0:
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = ((65536 * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * (f)) + f);
							break;
						case 1: 
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = ((65536 * f) + (256 * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + f);
							break;
						case 3:
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = ((65536 * f) + (256 * (f)) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2))));
							break;
						case 6 :
							f = (0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f));
							break;
						case 7 :
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f)) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							break;
						// 近距離反射弾
						case 8:
							f = (176) - o_pr[i, 0] * ((176) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (255 - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * (f)) + ((f));
							break;	
						case 9:
							f = (255) - o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f)) + (f);
							h = (7);
							break;
						case 10 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f)) + (f);
							break;
						case 11 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (256 * (f));
							break;
						case 12 :
							f = o_pr[i, 0] * (255 / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f));
							break;
						case 13 :
							f = o_pr[i, 10] - o_pr[i, 0] * (o_pr[i, 10] / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f));
							break;
						case 14 :
							f = o_pr[i, 10] - o_pr[i, 0] * (o_pr[i, 10] / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (f)) + (256 * (f)) + ((0xff) - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)));
							break;
						case 17 :
							h = (6);
							f = (208) - o_pr[i, 0] * ((208) / o_pr[i, 6]);
							o_pr[i, 7] = (65536 * (0xff - o_pr[i, 0] * ((0xff) / o_pr[i, 6]) / ((2)))) + (256 * (f)) + ((f));
							break;
						default:
							break;
					}
					if (o_pr[i, 0] == o_pr[i, 6]) {
						o_f[i] = (0);
					}
					if ((o_x[i] < -180000) || (o_x[i] > 180000) || (o_y[i] < -120000) || (o_y[i] > 120000)){
						o_f[i] = (0);
					}else{
						SPR_GET_RET = true;
						if(SpriteSystem.spr_get(0, 5, 0, 360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500), h, 360 + (int)(o_pr_ex[i, 0] / 500), 240 + (int)(o_pr_ex[i, 1] / 500), 0, o_pr[i, 7]) == -1) SPR_GET_RET = false;;
					}
					break;
				case 6 :
					// Scale comes from stage_tbl.Exp at age + 6; the slot frees itself after six
					// calls.
					o_pr_ex[i,3] = o_pr[i, 0] * 32 + 32;
					o_pr_ex[i,0] = o_pr_ex[i,1] = (stage_tbl.Exp[o_pr[i, 0] + 6]);
					o_pr[i, 0]=o_pr[i, 0] + (1)
					;
					if (o_pr[i, 0] == 6) {
						o_f[i] = (0);
					}
					SPR_GET_CV(i, 23, m[o_pr[i, 0] + (2)], 4);
					if (SPR_GET_RET) {
						// Only marks the sprite when SPR_GET_CV actually produced one.
						SpriteSystem.spr_f[SpriteSystem.spe]=(short)(SpriteSystem.spr_f[SpriteSystem.spe] | 24);
						SpriteSystem.spr_pr[SpriteSystem.spe, 4] =  128;
					}
					break;
				case 7 :
					// Follows the slot stored in o_pr[i,9] by Shock_wave2, grows by 96 per
					// remaining count, and lives until age 8.
					o_x[i] = (o_x[o_pr[i, 9]]);
					o_y[i] = (o_y[o_pr[i, 9]]);
					o_pr[i, 2]=o_pr[i, 2] + (o_pr[i, 3] * 96)
					;
					if (o_pr[i, 3] > 0)
						o_pr[i, 3]=o_pr[i, 3] - (1)
						;
					o_pr_ex[i,3] = o_pr[i, 0] * (30);
					o_pr_ex[i,0] = o_pr_ex[i,1] = (o_pr[i, 2]);
					if (o_pr[i, 0] == 8) {
						o_f[i] = (0);
					}
					if ((o_x[i] < -190000) || (o_x[i] > 190000) || (o_y[i] < -130000) || (o_y[i] > 130000)) o_f[i] = (0);
					o_pr[i, 0]=o_pr[i, 0] + (1)
					;
					if (o_pr[i, 0] > 1) {
						e = (o_pr_ex[i, 2] >> 16) & (0xff);
						f = (o_pr_ex[i, 2] >> 8) & (0xff);
						h = (o_pr_ex[i, 2]) & (0xff);
						if (e < (128)) e += (8);
						else if (e > (128)) e -= (8);
						if (f < (128)) f += (8);
						else if (f > (128)) f -= (8);
						if (h < (128)) h += (8);
						else if (h > (128)) h -= (8);
						o_pr_ex[i, 2]= (e << 16) + (f << 8) + (h);
					}
					SPR_GET_RET = true;
					if (SpriteSystem.spr_get(
							0, 7, 3, 
							360 + (int)(o_x[i] / 500), 240 + (int)(o_y[i] / 500),
							9, 
							(o_pr[i, 8] * o_pr_ex[i, 0]) >> 12, (o_pr[i, 8] * o_pr_ex[i, 1]) >> 12,
							o_pr_ex[i, 2],
							0) == -1) SPR_GET_RET = false;;
					break;
				default:
					break;
																		  	
			}
		}
		/// <summary>
		/// Each overload requests a sprite at a slot's position or at given world coordinates,
		/// converted with 360 + x/500 and 240 + y/500. It stores the success in SPR_GET_RET and
		/// returns it.
		/// </summary>
		public static bool SPR_GET_CV(int i, int p, int pr0, int z){
			int a = 0;
			SPR_GET_RET = true;
			// Bit 0x10000 in the slot argument is stripped and becomes 0x8000 in spr_get's first
			// argument.
			if((i & 0x10000) != 0){ i = i & ~0x10000; a = 0x8000;}
			if(SpriteSystem.spr_get_p(a, 0, p, (int)(360 + (o_x[i] / 500)), (int)(240 + (o_y[i] / 500)), z, pr0) == -1) SPR_GET_RET = false;
			return SPR_GET_RET;
		}
		public static bool SPR_GET_CV(int i, int p, int pr0, int x, int y, int z){
			int a = 0;
			SPR_GET_RET = true;
			if((i & 0x10000) != 0){ i = i & ~0x10000; a = 0x8000;}
			if(SpriteSystem.spr_get_p(a, 0, p, (int)(360 + (x / 500)), (int)(240 + (y / 500)), z, pr0) == -1) SPR_GET_RET = false;
			return SPR_GET_RET;
		}
		public static bool SPR_GET_CV(int i, int p, int z){
			int a = 0;
			SPR_GET_RET = true;
			if((i & 0x10000) != 0){ i = i & ~0x10000; a = 0x8000;}
			if(SpriteSystem.spr_get(a, 0, p, (int)(360 + (o_x[i] / 500)), (int)(240 + (o_y[i] / 500)), z)== -1) SPR_GET_RET =  false;
			return SPR_GET_RET;
		}
		public static bool SPR_GET_CV(int i, int p, int x, int y, int z){
			int a = 0;
			SPR_GET_RET = true;
			if((i & 0x10000) != 0){ i = i & ~0x10000; a=0x8000;}
			if(SpriteSystem.spr_get(a, 0, p, (int)(360 + (x / 500)), (int)(240 + (y / 500)), z)== -1) SPR_GET_RET = false;
			return SPR_GET_RET;
		}

		/// <summary>
		/// Tests the current object nw_nm against every slot with o_f bit 2, using half-widths x
		/// and y, and applies damage from each overlapping slot. It returns whether any overlap was
		/// found and stops after the first hit that destroys nw_nm, passing l as its score.
		/// </summary>
		public static bool Hchk_OBJ(int x, int y, int l) {
			int a, c, f, h, i, w;
			bool j = false;
			for(a = 0; a < MAX_OBJ; a++){
				if((o_f[a] & 2) == 0) continue;
				// o_pr[a,8] values 98 and 99 shrink the box width for that attacker by 4000 or
				// 2500; value 22 makes the box 4000 taller.
				if(o_pr[a, 8] == 98) c = 4000;
				else if(o_pr[a, 8] == 99) c = 2500;
				else c = 0;
				i = 0;
				if(o_pr[a, 8] == 22) i = -4000;

				// If the shrink would leave no width, 1000 is used for this object alone.
				w = x - c;
				if(w <= 0) w = 1000;
				if(o_x[a] < o_x[nw_nm] + w && o_x[a] >= o_x[nw_nm] - w &&
					o_y[a] < o_y[nw_nm] + (y - i) && o_y[a] >= o_y[nw_nm] - (y - i)){

					// Each side records the other as 1 + slot, so 0 can mean "none".
					o_hn[a] = 1 + nw_nm;
					o_hn[nw_nm] = 1 + a;
					j = true;

					// 攻撃力
					int atk = o_ad[a] & 0xFFFF;
					// 防御力
					int def = (o_ad[nw_nm] >> 16) & 0xFFFF;
					// Default rates are 1000 in both halves, i.e. full damage.
					int fw_rate = o_st[a, 7] & 0xFFFF;
					int hp_rate = (o_st[a, 7] >> 16) & 0xFFFF;

					if(o_dh[nw_nm, 1] != 0){
						// FW takes damage first. Example: attack 400, FW rate 1000, defence 50
						// gives 350; a result of 0 or less only throws sparks at the hit angle.
						int fw_dm = atk * fw_rate / 1000 - def;
						if(fw_dm > 0){
							o_dh[nw_nm, 1] -= fw_dm;
							Shock_wave(a, 15, 0xffff00);
						}else{
							Spark_fire(nw_nm, 10, Eb_s(o_x[nw_nm], o_y[nw_nm], o_x[a], o_y[a]), 15);
						}

						if(o_dh[nw_nm, 1] <= 0){
							// フィールドウェイを失った時のエフェクト
							Shock_wave(a, 25, 0xff8000);
							o_st[nw_nm, 0] = o_st[nw_nm, 0] + 1;
							o_st[nw_nm, 1] = 90;
							// Overkill on FW spills into HP at the HP rate. 100 FW hit for 350
							// leaves -250, so HP loses 250. The break counter rises and the
							// 90-step FW return starts.
							o_h[nw_nm] += o_dh[nw_nm, 1] * hp_rate / 1000;
							o_dh[nw_nm, 1] = 0;
						}
					}
					else if(atk * hp_rate / 1000 - def > 0) o_h[nw_nm] -= atk * hp_rate / 1000 - def;

					if(o_h[nw_nm] <= 0){
						o_h[nw_nm] = 0;

						// 撃破時の自機との距離
						f = (o_x[nw_nm] - o_x[my_nm]) / 500;
						h = (o_y[nw_nm] - o_y[my_nm]) / 500;
						// Screen-pixel distance to the player. Example: 15000 and 20000 world
						// units give 30 and 40, so c = 50, the score is multiplied by 4 and tier 2
						// goes to Ene_cr.
						c = (int)System.Math.Sqrt((double)(f * f + h * h));
						i = 0;
						if(c < 40){
							l <<= 3;
							Shock_wave2(my_nm, 20, 0xff0000);
							i = 3;
						}else if(c < 60){
							l <<= 2;
							Shock_wave2(my_nm, 20, 0xffff00);
							i = 2;
						}else if(c < 80){
							l <<= 1;
							Shock_wave2(my_nm, 20, 0x00ff00);
							i = 1;
						}
						Ene_cr(l, i);
						// The loop ends at the first kill so one object cannot be scored twice in
						// one check.
						break;
					}
				}
			}
			return j;
		}
		/// <summary>
		/// Contact damage from the player into the current object, skipped while the player's
		/// column 7 is nonzero or the target already has 0 HP. Damage is the player's attack half
		/// of o_ad.
		/// </summary>
		public static void Ene_c2(int j, int x, int y) {
			// The box is shrunk by 750 and 500 so only deeper overlaps count as contact.
			x -= 750;
			y -= 500;
			if(o_pr[my_nm, 7] != 0) return;
			if(!(o_x[my_nm] < o_x[nw_nm] + x && o_x[my_nm] >= o_x[nw_nm] - x &&  
				o_y[my_nm] < o_y[nw_nm] + y && o_y[my_nm] >= o_y[nw_nm] - y)) return;
			if(o_h[nw_nm] == 0) return;
			o_hn[my_nm] = 1+nw_nm;
			o_hn[nw_nm] = 1+my_nm;
			o_h[nw_nm] -= (o_ad[my_nm] & 0xFFFF);
			
			if(o_h[nw_nm] <= 0){
				o_h[nw_nm] = 0;
				// Tier -1 skips Ene_cr's counter-bullet path, which needs tier 0.
				Ene_cr(j, -1);
			}
		}
		/// <summary>
		/// Scores kill j with distance tier h for the object in nw_nm. It updates counters, plays a
		/// sound, may fire counter-bullets and debris, adds a ring, and sets kill bit 0x10000 so
		/// Run_OBJ frees the slot on its next pass.
		/// </summary>
		public static void Ene_cr(int j, int h) {
			if((stage_tbl.stage_type[stage, 0] & 32) == 0)
	 				score += j;
			kill_e += 1;
			// Only group ect2 objects without bit 4 count down ecount.
			if(((o_f[nw_nm] & 4) == 0) && (o_gn[nw_nm] == ect2)) ecount--;
			// Bit 256 silences the kill; bit 4 selects sound 10 instead of 7.
			if((o_f[nw_nm] & 256) == 0){
				if((o_f[nw_nm] & 4) != 0) AppMain.snd_set(10);
				else AppMain.snd_set(7);
			}

			// Counter-bullets only with sys_data[1] at 3, on stages without type bit 1, on objects
			// without bit 512, for tier 0 kills above y 35000.
			if((o_f[nw_nm] & 512) == 0)
			if(sys_data[1] == 3)
			if((stage_tbl.stage_type[stage, 0] & 1) == 0){
				if(o_y[nw_nm] < (35000) && h == 0){
					Shock_wave(nw_nm, 20, (0xffd000));
					if((o_f[nw_nm] & 4) == 0)Set_Eblt(1);
					else{
						int lb = Eb_s(o_x[nw_nm], o_y[nw_nm], o_x[my_nm], o_y[my_nm]);

						// Bit-4 objects fire eight bullets 16 steps apart, a full circle starting
						// at the player's angle: 120 gives 120, 8, 24 and so on.
						for(int nc = 0; nc < 8; nc++){
							if(Get_OBJ3(0, 5) != 0xffff){
								o_pr[o_nm, 4] = 4;
								o_x[o_nm] = o_x[nw_nm];
								o_y[o_nm] = o_y[nw_nm];
								o_pr[o_nm, 0] = (lb + nc * 16 ) & 127;
							}
						}
					}
				}
			}
			if(sys_data[3] >= 2){
				// The limit calls rand again on every test, so the debris count varies; the
				// parameter j is reused as the counter.
				for(j=0;j<10 + rand(6);j++){
					if(Get_OBJ3(0, 4) == 0xffff) continue;
					o_x[o_nm] = o_x[nw_nm];
					o_y[o_nm] = o_y[nw_nm];
					o_pr[o_nm, 1] = 4;
					o_pr[o_nm, 2] = 0;
					o_pr[o_nm, 6] = 5 + rand(2);
					o_pr[o_nm, 3] = rand(128);
					o_pr[o_nm, 4] = 4 + rand(3);
					o_pr[o_nm, 5] = 1 + rand(2);
				}
			}
	
			Shock_wave3(nw_nm, 40, (0xffd080));
			o_f[nw_nm] |= 0x10000;
		}
		/// <summary>
		/// Drops an item of type tp and level lv at the current object unless the stage has type
		/// bit 32. Its initial o_pr[.,0] of ±1400 points toward y 0, negative when the object is
		/// below the centre line.
		/// </summary>
		public static void Put_ITEM(int tp, int lv) {
			if((stage_tbl.stage_type[stage, 0] & 32) == 0)
			if(Get_OBJ(0, 3) != 0xffff){
				o_pr[o_nm, 8] = tp;
				o_pr[o_nm, 9] = lv;
				o_x[o_nm] = o_x[nw_nm];
				o_y[o_nm] = o_y[nw_nm];
				if(0 < o_y[o_nm]) o_pr[o_nm, 0] = - 1400;
				else					o_pr[o_nm, 0] =	 1400;
				o_pr[o_nm, 1]=7000;
			}
		}
		/// <summary>
		/// Spawns 3 to 5 streak particles at slot i around angle v ± vw, with speed s to s + s/4 -
		/// 1 and a decay of s/4 plus up to s/2 - 1. The limit rerolls each test. rand(0) is 0 for
		/// small s.
		/// </summary>
		public static void Spark_fire(int i, int s, int v, int vw) {
			for(int a=0;a<(3) + rand(3);a++){
				if(Get_OBJ3(0, 4) == 0xffff) continue;
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 1] = 4;
				o_pr[o_nm, 2] = 0;
				o_pr[o_nm, 6] = 2 + rand(3);
				// Example: v 40 and vw 15 give angles 25 through 55, wrapped to 0..127.
				o_pr[o_nm, 3] = (v + rand(vw*2+1) - vw) & 127;
				o_pr[o_nm, 4] = s + rand(s / 4);
				o_pr[o_nm, 5] = s / 4+ rand(s / 2);
			}
		}
		/// <summary>
		/// Spawns two rings at slot i, sizes s and s*6/10, both dimmed to 80 per cent per byte; the
		/// second grows faster (count 20). A failed allocation skips only that ring.
		/// </summary>
		public static void Shock_wave(int i, int s, int c) {
			int f;
			if(Get_OBJ3(0, 4) != 0xffff){
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 1] = 3;
				o_pr[o_nm, 3] = 16;
				o_pr[o_nm, 2] = 256;
				o_pr[o_nm, 8] = s;
				// Each byte is scaled separately: 0xffd000 becomes bytes 204, 166 and 0.
				o_pr_ex[o_nm, 2] = ((int)((c >> 16 & 255) * 0.8) << 16)  +((int)((c >> 8 & 255) * 0.8) << 8) + (int)((c & 255) * 0.8);
				o_pr_ex[o_nm, 1] = f = o_pr[o_nm, 2];
				o_pr_ex[o_nm, 0] = f;
			}
			// 衝撃波
			if(Get_OBJ3(0, 4) != 0xffff){
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 1] = 3;
				o_pr[o_nm, 3] = 20;
				o_pr[o_nm, 2] = 256;
				o_pr[o_nm, 8] = s * 6 / 10;
				o_pr_ex[o_nm, 2] = ((int)((c >> 16 & 255) * 0.8) << 16)  +((int)((c >> 8 & 255) * 0.8) << 8) + (int)((c & 255) * 0.8);
				o_pr_ex[o_nm, 1] = f = o_pr[o_nm, 2];
				o_pr_ex[o_nm, 0] = f;
			}
		}
		/// <summary>
		/// Like Shock_wave but the rings are kind 7 and follow slot i, and only the second ring is
		/// dimmed.
		/// </summary>
		public static void Shock_wave2(int i, int s, int c) {
			int f;
			if(Get_OBJ3(0, 4) != 0xffff){
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 9] = i;
				o_pr[o_nm, 1] = 7;
				o_pr[o_nm, 3] = 16;
				o_pr[o_nm, 2] = 256;
				o_pr[o_nm, 8] = s;
				o_pr_ex[o_nm, 2] = c;
				o_pr_ex[o_nm, 1] = f = o_pr[o_nm, 2];
				o_pr_ex[o_nm, 0] = f;
			}
			// 衝撃波
			if(Get_OBJ3(0, 4) != 0xffff){
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 9] = i;
				o_pr[o_nm, 1] = 7;
				o_pr[o_nm, 3] = 20;
				o_pr[o_nm, 2] = 256;
				o_pr[o_nm, 8] = s * 6 / 10;
				o_pr_ex[o_nm, 2] = ((int)((c >> 16 & 255) * 0.8) << 16)  +((int)((c >> 8 & 255) * 0.8) << 8) + (int)((c & 255) * 0.8);
				o_pr_ex[o_nm, 1] = f = o_pr[o_nm, 2];
				o_pr_ex[o_nm, 0] = f;
			}
		}
		/// <summary>
		/// One ring of size s using picture 8 (o_pr[.,5] = 1). The outer bytes keep 90 per cent and
		/// the middle byte 80.
		/// </summary>
		public static void Shock_wave3(int i, int s, int c) {
			if(Get_OBJ3(0, 4) != 0xffff){
				o_x[o_nm] = o_x[i];
				o_y[o_nm] = o_y[i];
				o_pr[o_nm, 9] = i;
				o_pr[o_nm, 1] = 3;
				o_pr[o_nm, 3] = 16;
				o_pr[o_nm, 2] = 256;
				o_pr[o_nm, 5] = 1;
				o_pr[o_nm, 8] = s;
				o_pr_ex[o_nm, 2] = ((int)((c >> 16 & 255) * 0.9) << 16)  +((int)((c >> 8 & 255) * 0.8) << 8) + (int)((c & 255) * 0.9);
				int f;
				o_pr_ex[o_nm, 1] = f = o_pr[o_nm, 2];
				o_pr_ex[o_nm, 0] = f;
			}
		}
		/// <summary>
		/// Snaps a coordinate ending in 9 or 1 to the nearest multiple of 10, e.g. 1239 to 1240 and
		/// 1241 to 1240.
		/// </summary>
		public static void Kiriage(int i) {
			if(o_x[i] % 10 == 9){
				if(o_x[i] <0) o_x[i] -= 1;
				else o_x[i] += 1;
			}else if(o_x[i] % 10 == 1){
				if(o_x[i] <0) o_x[i] += 1;
				else o_x[i] -= 1;
			}
			if(o_y[i] % 10 == 9){
				if(o_y[i] <0) o_y[i] -= 1;
				else o_y[i] += 1;
			}else if(o_y[i] % 10 == 1){
				if(o_y[i] <0) o_y[i] += 1;
				else o_y[i] -= 1;
			}
		}
		public static void End_scene() {
			// Game over sends the menu to command 2, and for a bit-64 stage forgets the cleared
			// phases so the next run starts fresh.
			if(over_f == 1){
				if((stage_tbl.stage_type[stage, 0] & 64) != 0) clear_f = 0;
				AppMain.SYS_timer = -1;
				AppMain.menu_cm = 2;
			}else{
				// Stages without bits 16 and 32 add up to 300 for energy and 500 for HP. Energy
				// 500/1000 and HP 350/700 give 150 + 250.
				if((stage_tbl.stage_type[stage, 0] & 48) == 0){
					if(max_sp != 0) score += my_sp * 300 / max_sp;
					if(max_hp != 0) score += o_h[my_nm] * 500 / max_hp;
				}
				AppMain.SYS_timer = -1;
				// Phase stages carry HP and FW into the next phase, healed by a quarter of the cap
				// for sys_data[1] below 2, otherwise an eighth. Example: 300 HP with cap 700 gives
				// 475. Energy grows by its own quarter there, or by an eighth of the cap.
				if((stage_tbl.stage_type[stage, 0] & 64) != 0){
					if(sys_data[1] < 2) now_hp = o_h[my_nm] + (max_hp >> 2);
					else  now_hp = o_h[my_nm] + (max_hp >> 3);
					if(max_hp < now_hp) now_hp = max_hp;
					
					if(sys_data[1] < 2) now_fw = o_dh[my_nm, 1] + (max_fw >> 2);
					else now_fw = o_dh[my_nm, 1] + (max_fw >> 3);
					if(max_fw < now_fw) now_fw = max_fw;
									
					if(sys_data[1] < 2) my_sp += (my_sp >> 2);
					else my_sp += (max_sp >> 3);
					if(max_sp < my_sp) my_sp = max_sp;
					my_sp_b = my_sp;
					
					item_l = o_pr[my_nm, 4]; 
					
					// Menu command 1 continues the chain; clear_f tells GAME_RESET and the next
					// setup to keep the score and restore the carried values.
					clear_f++;
					AppMain.menu_cm = 1;
				}else{
					AppMain.menu_cm = 2;
				}
			}
		}
		/// <summary>
		/// Fires a bullet from the current object aimed at the player and returns its angle, or 64
		/// when no slot was allocated. Stages with type bit 2 use the short-range kind for codes
		/// other than 1 to 3.
		/// </summary>
		public static int Set_Eblt(int s) {
			if(((stage_tbl.stage_type[stage, 0] & 2) == 0 || (s == 1 || s == 2 || s==3))){
				if(Get_OBJ3(0, 5) != 0xffff){
					// Kind 6 bullets also keep the request code in column 12.
					o_pr[o_nm, 4] = 6;
					o_pr[o_nm, 12]= (s);
					o_x               [o_nm] = o_x[nw_nm];
					o_y               [o_nm] = o_y[nw_nm];
					o_pr[o_nm, 0] = (Eb_s(o_x[nw_nm], o_y[nw_nm], o_x[my_nm], o_y[my_nm]));
			
					return o_pr[o_nm, 0];
				}
			}else{
				// 近距離反射弾
				if(Get_OBJ3(0, 34) != 0xffff){
					o_pr[o_nm, 4] = 8;
					o_x               [o_nm] = o_x               [nw_nm];
					o_y               [o_nm] = o_y               [nw_nm];
					o_pr[o_nm, 0] = (Eb_s(o_x[nw_nm], o_y[nw_nm], o_x[my_nm], o_y[my_nm]));
		
					return o_pr[o_nm, 0];
				}
			}
			return 64;
		}

		/// <summary>
		/// Starts stage i. Caps are chosen by mode when sys_data[6] is 0, every slot is freed,
		/// lock_f is set, and score, Frag and energy are reset unless a phase chain is continuing.
		/// </summary>
		public static void GAME_RESET(int i){
			stage = i;
			Log_E("stage:"+stage);
			int j, n;
			n = sys_data[6];
			// Three cap sets: modes 0 and 1 on stages without type bit 1, and the rest.
			if(n == 0){
				if((stage_tbl.stage_type[stage, 0] & 1) == 0 && sys_data[1] == 0) {
					max_hp = 800;
					max_fw = 200;
					max_sp = 1200;
				}else if((stage_tbl.stage_type[stage, 0] & 1) == 0 && sys_data[1] == 1) {
					max_hp = 650;
					max_fw = 150;
					max_sp = 1000;
				}else{
					max_hp = 550;
					max_fw = 75;
					max_sp = 750;
				}
			}
			for(j = 0; j < MAX_OBJ; j++){
				o_f[j] = (0);
			}
			over_f = (0);
			lock_f = (1);
			// Continued phase stages keep score, Frag and energy and do not change stage_vr.
			if((stage_tbl.stage_type[stage, 0] & 64) != 0) {
				if(clear_f == 0) {
					score = 0;
					Frag = 0;
					my_sp_b = my_sp = max_sp;
				}
			}else{
				stage_vr = stage;
				Frag = 0;
				my_sp_b = my_sp = max_sp;
				score = 0;
			}
			ecount = (0);
			lap = 1;
			emode = (0);
			stoper = (0);
			over_f = (0);
			end_f = (0);
			bs_timer = 0;
		}

		/// <summary>
		/// Fade-out starts at level 0 with mode 2; FADE_IN starts at 20 with mode 1, both with the
		/// counter at 0.
		/// </summary>
		private static void FADE_OUT(){
			AppMain.fade_n=0
			;
			AppMain.fade_c=0
			;
			AppMain.fade_f=2
			;
		}
		private static void FADE_IN(){
			AppMain.fade_n=20
			;
			AppMain.fade_c=0
			;
			AppMain.fade_f=1
			;
		}

		/// <summary>
		/// Direction from (x,y) to (x2,y2) in 128 steps per turn, matching the sin table. A target
		/// to the right gives 32, straight up (smaller y) gives 0, and to the left -32 &amp; 127 =
		/// 96.
		/// </summary>
		public static int Eb_s(int x, int y, int x2, int y2) {
			return
			(int)(360 * ( System.Math.Atan2(x2-x,y-y2)/(2*(float)System.Math.PI) ) / 2.8125) & (0x7f);
		}

		/// <summary>
		/// Gives slot i the first free block of the 48 and stores its index + 1 in o_storage. It
		/// returns false when all are taken.
		/// </summary>
		public static bool Get_O_Mem(int i) {
			int a;
			bool j = true;
			for(a = 0; a < 48; a++){
				if((OBJ_Memory_f[a] & 1) != 0) continue;
				OBJ_Memory_f[a] |= 1;
				o_storage[i] = a + 1;
				break;
			}
			if(a == 48) j = false;
			return j;
		}

		/// <summary>
		/// Frees every block without touching the slots' o_storage values.
		/// </summary>
		public static void Clear_O_Mem() {
			for(int a = 0; a < 48; a++){
				OBJ_Memory_f[a] = 0;
			}
		}

		/// <summary>
		/// Releases slot i's block; returns false if it had none.
		/// </summary>
		public static bool Kill_O_Mem(int i) {
			bool j = true;
			if(o_storage[i] == 0) return false;
			OBJ_Memory_f[o_storage[i] - 1] = 0;
			o_storage[i] = 0;
			return j;
		}
	
		/// <summary>
		/// Out-of-range block or address reads return 0, as does a slot without a block, so 0 is
		/// also a valid stored value.
		/// </summary>
		public static int Read_O_Mem(int i, int adr) {
			if(o_storage[i] == 0) return 0;
			if(OBJ_Memory.GetLength(0) <= o_storage[i] - 1){
				Log_E("Read_O_Mem ID_ERR:" + i);
				return 0;
			}
			if(OBJ_Memory.GetLength(1) <= adr){
				Log_E("Read_O_Mem ADR_ERR:" + i);
				return 0;
			}
				return OBJ_Memory[o_storage[i] - 1, adr];
		}
		/// <summary>
		/// Same checks as Read_O_Mem; it returns the value written, or 0 when nothing was written.
		/// </summary>
		public static int Write_O_Mem(int i, int adr, int nm) {
			if(o_storage[i] == 0) return 0;
			if(OBJ_Memory.GetLength(0) <= o_storage[i] - 1){
				Log_E("Read_O_Mem ID_ERR:" + i);
				return 0;
			}
			if(OBJ_Memory.GetLength(1) <= adr){
				Log_E("Read_O_Mem ADR_ERR:" + i);
				return 0;
			}
			return OBJ_Memory[o_storage[i] - 1, adr] = nm;
		}

		/// <summary>
		/// Plain accessors; only the pr, pr_ex, dh and st versions check the column and return -1
		/// when it is too large. Slot indexes are not checked.
		/// </summary>
		public static int Read_OBJ_f(int i){
			return o_f[i];
		}
		public static short Read_OBJ_a(int i, int j){
			return o_a[i,j];
		}
		public static int Read_OBJ_h(int i){
			return o_h[i];
		}
		public static int Read_OBJ_storage(int i) {
			return o_storage[i];
		}
		
		public static int Read_OBJ_dh(int i, int j) {
			return o_dh[i, j];
		}
		public static int Read_OBJ_st(int i, int j) {
			return o_st[i, j];
		}
		public static int Read_OBJ_hm(int i){
			return o_hm[i];
		}
		public static int Read_OBJ_ad(int i){
			return o_ad[i];
		}
		public static int Read_OBJ_mn(int i){
			return o_mn[i];
		}

		public static int Read_OBJ_mid(int i){
			return o_mid[i];
		}

		public static int Read_OBJ_id(int i){
			return o_id[i];
		}

		public static int Read_OBJ_x(int i){
			return o_x[i];
		}

		public static int Read_OBJ_y(int i){
			return o_y[i];
		}

		public static int Read_OBJ_z(int i){
			return o_z[i];
		}

		public static int Read_OBJ_pr_ex(int i, int j){
			if(o_pr_ex.GetLength(1) <= j) return -1;
			return o_pr_ex[i, j];
		}

		public static int Read_OBJ_hn(int i){
			return o_hn[i];
		}

		public static int Read_OBJ_gn(int i){
			return o_gn[i];
		}
		
		public static int Read_OBJ_pr(int i, int j){
			if(o_pr.GetLength(1) <= j) return -1;
			return o_pr[i,j];
		}
		
		public static int Write_OBJ_f(int i, int a){
			return o_f[i] = a;
		}

		public static short Write_OBJ_a(int i, int j, short a){
			return o_a[i,j] = a;
		}
		public static int Write_OBJ_h(int i, int a){
			return o_h[i] = a;
		}

		public static int Write_OBJ_storage(int i, int a) {
			return o_storage[i] = a;
		}
		
		public static int Write_OBJ_dh(int i, int j, int a) {
			if(o_dh.GetLength(1) <= j) return -1;
			return o_dh[i, j] = a;
		}
		public static int Write_OBJ_st(int i, int j, int a) {
			if(o_st.GetLength(1) <= j) return -1;
			return o_st[i, j] = a;
		}
		public static int Write_OBJ_hm(int i, int a){
			return o_hm[i] = a;
		}
		public static int Write_OBJ_ad(int i, int a){
			return o_ad[i] = a;
		}
		public static int Write_OBJ_mn(int i, int a){
			return o_mn[i] = a;
		}

		public static int Write_OBJ_mid(int i, int a){
			return o_mid[i] = a;
		}

		public static int Write_OBJ_id(int i, int a){
			return o_id[i] = a;
		}

		public static int Write_OBJ_x(int i, int a){
			return o_x[i] = a;
		}

		public static int Write_OBJ_y(int i, int a){
			return o_y[i] = a;
		}

		public static int Write_OBJ_z(int i, int a){
			return o_z[i] = a;
		}

		public static int Write_OBJ_pr_ex(int i, int j, int a){
			if(o_pr_ex.GetLength(1) <= j) return -1;
			return o_pr_ex[i, j] = a;
		}
		public static int Write_OBJ_hn(int i, int a){
			return o_hn[i] = a;
		}
		public static int Write_OBJ_gn(int i, int a){
			return o_gn[i] = a;
		}

		public static int Write_OBJ_pr(int i, int j, int a){
			if(o_pr.GetLength(1) <= j) return -1;
			return o_pr[i,j] = a;
		}

		/// <summary>
		/// Takes the lowest free slot, stores flag f + 1, resets its parameters and sets o_nm. When
		/// all 1024 are used it returns 0xFFFF and leaves o_nm unchanged.
		/// </summary>
		public static int Get_OBJ(int f, short a) {
			int i;
			f += 1;
		    for(i = 0; i < MAX_OBJ; i++){
				if(o_f[i] == 0) {
					o_f[i] = f;
					o_a[i, 0] = a;
					OBJ_Parm_Reset(i);
					break;
				}
		    }
			if(i == MAX_OBJ) i = 0xFFFF;
			else o_nm = i;
			return i;
		}

		/// <summary>
		/// Same as Get_OBJ but searches from slot 1023 downward.
		/// </summary>
		public static int Get_OBJ2(int f, short a) {
			int i;
			f += 1;
		    for(i = 1023; i >= 0; i--){
				if(o_f[i] == 0) {
					o_f[i] = f;
					o_a[i, 0] = a;
					OBJ_Parm_Reset(i);
					break;
				}
		    }
			if(i < 0) i = 0xFFFF;
			else o_nm = i;
			return i;
		}

		/// <summary>
		/// Searches from nw_nm upward and falls back to Get_OBJ from 0. A slot above the running
		/// one is reached later in the same Run_OBJ pass, so the effect takes its first step in the
		/// frame it was made.
		/// </summary>
		public static int Get_OBJ3(int f, short a) {
			int i;
			f += 1;
		    for(i = nw_nm; i < MAX_OBJ; i++){
				if(o_f[i] == 0) {
					o_f[i] = f;
					o_a[i, 0] = a;
					OBJ_Parm_Reset(i);
					break;
				}
		    }
			if(i == MAX_OBJ) {
				f -= 1;
				i = Get_OBJ(f, a);
			}
			else o_nm = i;
			return i;
		}

		/// <summary>
		/// Gives slot i a new id and records nw_nm as its parent. Damage defaults are attack 100,
		/// defence 0 and rates of 1000, all parameters are zeroed, and the scale is 4096. Position
		/// is left as it was, so callers set o_x and o_y.
		/// </summary>
		public static void OBJ_Parm_Reset(int i) {
			o_id[i] = o_uid;
			o_mid[i] = o_id[nw_nm];
			o_mn[i] = nw_nm;
			o_ad[i] = 100;
			o_h[i] = 0;
			o_dh[i, 1] = 0;
			o_hn[i] = 0;
			o_storage[i] = 0;
			// 0x00010001 * 1000 places 1000 in both 16-bit halves.
			o_st[i, 7]= (0x00010001) * 1000; 
			int a;
			for(a = 0; a < 16; a++) o_pr[i,a] = 0;
			o_pr_ex[i,0]= 4096;
			o_pr_ex[i,1]= 4096;
			for(a = 2; a < 8; a++) o_pr_ex[i,a] = 0;
			o_uid++;
		}

		/// <summary>
		/// Resets every slot with ids 0 to 1023, then restores the counter to its saved value plus
		/// one so later ids continue the earlier sequence.
		/// </summary>
		public static void Clear_OBJ() {
	 		int i;
			nw_nm = 0;
			int luid = o_uid;
			o_uid = 0;
			for(i = 0; i < MAX_OBJ; i++){
				o_f[i] = 0;
				o_a[i,0]= 0;
				OBJ_Parm_Reset(i);
			}
			o_uid = luid;
			o_uid++;
		}

		/// <summary>
		/// One pass over all slots. It re-initialises the four behaviour classes, counts used slots
		/// and memory blocks for the debug line, then runs each live object in index order.
		/// </summary>
		public static void Run_OBJ() {

			SYS_timer = AppMain.SYS_timer;

				GameElement.Init_This_Class();
				MYShip.Init_This_Class();
				Enemy_set.Init_This_Class();
				GS_E_Boss.Init_This_Class();
			
			int n;

			// OBJカウント処理
			OBJ_count = 0;
			// Counts used memory blocks for the OS: value on the debug line.
			OBJ_s_count = 0;
			
			n = 0;
			while(n < MAX_OBJ){
				if(o_f[n] == 0) {
					n++;
					continue;
				}
				OBJ_count++;
				n++;

			}			

			// OBJメモリ処理カウント処理
			for(n = 0; n < 48 ; n++){
				if((OBJ_Memory_f[n] & 1) != 0) OBJ_s_count++;
			}
			
		
			n = 0;
			while(n < MAX_OBJ){
				// Free slots are skipped; on odd AppMain.Frame_ct values objects without bit
				// 0x8000 are skipped too, so they advance every second frame.
				if(o_f[n] == 0) { n++; continue;}
					// 奇数フレームは間引き対象のOBJを処理しない
					if(((o_f[n] & 32768) == 0) && (AppMain.Frame_ct % 2 != 0)) { n++; continue;}
					// Killフラグ
					if((o_f[n] & 65536) != 0) {
						// Slots flagged by Ene_cr are freed here, a pass after the kill, and
						// return their memory block.
						o_f[n] = 0;
						Kill_O_Mem(n);
					}else{
						// nw_nm must be set before OBJ_ALG so every helper called from it acts on
						// this slot.
						nw_nm = n;
					GameElement.OBJ_ALG(n);
					// An object that cleared its own flags this step also gives back its memory
					// block.
					if(o_f[n] == 0) {
						Kill_O_Mem(n);
					}
					}
					n++;
			  }

			// End_scene sets AppMain.SYS_timer to -1, so the final score reaches the table even if
			// the HUD missed the last change.
			if(AppMain.SYS_timer == -1)
			if(score > hi_sc[sys_data[6],sys_data[1], stage_vr]) hi_sc[sys_data[6], sys_data[1], stage_vr] = score;
		}
		/// <summary>
		/// Uniform integer from 0 to i - 1 drawn from AppMain's shared System.Random.
		/// </summary>
		private static int rand(int i){
			return AppMain.rand.Next(i);
		}
		/// <summary>
		/// Shifts Random.Next's range so the result lies between -1073741823 and 1073741823.
		/// </summary>
		private static int rand_nextInt(){
			return (AppMain.rand.Next() - 1073741823);
		}
		private static int startTimer(int i){
			return i;
		}
	}
}
