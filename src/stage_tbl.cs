/*
 * Static tables the game reads by index: stage flags and backdrop, names and message lines,
 * explosion scales, and three joint tables for multi-piece enemies. The joint tables share a row
 * index and agree on piece counts: row r has Joint_set_p[r][0] rows in Joint_init_pt[r] and three
 * times that many numbers in Joint_vector[r][0]. Joint_set_p[r][1] equals the number of pieces
 * whose flags have bit 2 set, for example 3 in row 8 (266, 10, 10). Every parent AC names an
 * earlier piece. Explosion scale 4096 is 1x, so frames [6] to [11] grow from 0.5x to 1.75x.
 */
namespace M_B_Re
{
	// The stage, name, message, explosion and joint tables.
	public static class stage_tbl
	{
		// [FLAGS][BACK] FLAGS 1 formation, 16 time limit, 32 score attack, 64 phase chain; BACK 0-3 backdrop and music
		public static int[,] stage_type = new int[15,2]{
			{64,0},{64,1},{64,2},{0,3},{0,0},{0,1},{0,2},{0,3},{0,3},{0,0},{0,1},{0,0},{0,1},{0,2},{0,3}
		};
		/// <summary>
		/// Column 0 is the title and column 1 the subtitle, which is empty for the numbered stages.
		/// Rows run by stage number alongside stage_type, whose column 1 Enemy_set maps through
		/// BO_TP. BACK 0 and 2 give falling turrets, 1 the streaks and 3 nothing, so stage 0 has
		/// turrets, stage 1 streaks and stage 8, BOSS MODE, neither.
		/// </summary>
		public static string[,] stage_name = new string[15,2]{
			{"AREA 1","Outer defense line"},{"AREA 2","Inner defense line"},{"AREA 3","Central fortress"},
			{"STAGE 3",""},{"STAGE 4",""},{"STAGE 5",""},{"STAGE 6",""},{"STAGE 7",""},
			{"BOSS MODE","Defeat every keeper"},{"STAGE 9",""},{"STAGE 10",""},{"STAGE 11",""},{"STAGE 12",""},{"STAGE 13",""},{"STAGE 14",""}
		};
		/// <summary>
		/// Short names, row for row the same as column 0 of stage_name.
		/// </summary>
		public static string[,] stage_name_s = new string[15,1]{
			{"AREA 1"},{"AREA 2"},{"AREA 3"},{"STAGE 3"},{"STAGE 4"},{"STAGE 5"},{"STAGE 6"},{"STAGE 7"},
			{"BOSS MODE"},{"STAGE 9"},{"STAGE 10"},{"STAGE 11"},{"STAGE 12"},{"STAGE 13"},{"STAGE 14"}
		};
		/// <summary>
		/// A single column of five names; an index outside 0 to 4 throws IndexOutOfRangeException.
		/// </summary>
		public static string[,] BOSS_name = new string[5,1]{
			{"GATE-A"},{"GATE-B"},{"KEEPER-1"},{"KEEPER-2"},{"KEEPER-3"}
		};
		/// <summary>
		/// SHIP_NAME, SHIP_NAME_s and SHIP_NAME_ss give the long, short and shortest form of the
		/// same six ships, so one index serves all three.
		/// </summary>
		public static string[] SHIP_NAME = new string[6]{"FIGHTER TYPE-A","FIGHTER TYPE-B","FIGHTER TYPE-C","FIGHTER TYPE-D","FIGHTER TYPE-E","FIGHTER TYPE-F"};
		public static string[] SHIP_NAME_s = new string[6]{"TYPE-A","TYPE-B","TYPE-C","TYPE-D","TYPE-E","TYPE-F"};
		public static string[] SHIP_NAME_ss = new string[6]{"SHIP A","SHIP B","SHIP C","SHIP D","SHIP E","SHIP F"};
		// [2] score, [3] new record, [5] fragments, [6] damage are appended to or blanked; [8] full run, [9] every keeper destroyed
		public static string[] RESULT_MES = new string[10]{
			"MISSION COMPLETE","--------------------","SCORE: ","NEW RECORD!","--------------------",
			"FRAGMENTS: ","DAMAGE: ","--------------------","FULL RUN FROM AREA 1","ALL KEEPERS DESTROYED"
		};
		// [3]-[5] and [9]-[11] get the best scores appended; REPORT2 [8]-[11] stay hidden until a run is cleared
		public static string[] REPORT_MES = new string[12]{
			"BEST SCORES 1","--------------------","SHIP A","MAIN ","STAGE 10 ","BOSS ",
			"E:EASY N:NORMAL H:HARD X:EXTREME","--------------------","SHIP B","MAIN ","STAGE 10 ","BOSS "
		};
		/// <summary>
		/// Laid out as REPORT_MES, with this page's two ships in rows 2 to 5 and 8 to 11.
		/// </summary>
		public static string[] REPORT2_MES = new string[12]{
			"BEST SCORES 2","--------------------","SHIP C","MAIN ","STAGE 10 ","BOSS ",
			"E:EASY N:NORMAL H:HARD X:EXTREME","--------------------","SHIP D","MAIN ","STAGE 10 ","BOSS "
		};
		public static string[] OTHER_MES = new string[2]{"NOW LOADING","PLEASE WAIT"};
		public static string[] STAFF_MES = new string[]{
			"STAFF","PROGRAM","GAME PROGRAM TEAM","GRAPHICS","GRAPHICS TEAM","SOUND","SOUND TEAM",
			"SPECIAL THANKS","ALL PLAYERS","THANK YOU FOR PLAYING"
		};
		// Explosion ring scales, 4096 is 1x: [0] small, [1] large, [6]-[11] the six frames of a blast
		public static int[] Exp = new int[12]{4096,6144,4096,4096,4096,4096,2048,3072,4096,5120,6144,7168};
		// [PIECES][CORES for ATK_LEVEL][DIE WITHOUT FLAG-256 PIECES][DIE AT PIECES/n]
		public static int[][] Joint_set_p = new int[16][]{
			new int[]{3,1,0,3},	// 0 kind 22
			new int[]{3,1,0,3},	// 1 kind 9
			new int[]{4,2,0,4},	// 2 kind 14
			new int[]{4,2,0,4},	// 3 kind 14 variant 5
			new int[]{4,2,0,3},	// 4 kind 27
			new int[]{4,0,0,4},	// 5 kind 13
			new int[]{2,0,0,3},	// 6 kinds 15/16, ZACO0
			new int[]{3,0,0,3},	// 7 kind 18
			new int[]{5,3,1,0},	// 8 boss 1
			new int[]{2,0,0,3},	// 9 kind 8
			new int[]{3,0,0,3},	// 10 kinds 23/24
			new int[]{2,0,0,3},	// 11 kinds 10/11
			new int[]{5,3,1,0},	// 12 boss 0
			new int[]{5,3,1,0},	// 13 boss 2
			new int[]{6,3,1,0},	// 14 boss 3
			new int[]{7,5,1,0}	// 15 boss 4
		};
		// [AC][PARENT AC or -1][LINE][MOUNT ANGLE][HP per 1000][AD][FLAGS: 2 core, 4*attack type, 256 shield][SIZE][LINE SHAPE][FIRE ANGLE | SCORE<<19]
		public static int[][][] Joint_init_pt = new int[16][][]{
			new int[][]{	// 0 kind 22: (15,4,16) (15,4,17)
				new int[]{0,-1,0,0,400,0,18,6000,0,64},
				new int[]{1,-1,0,32,300,0,0,5000,0,0},
				new int[]{2,-1,0,96,300,0,0,5000,0,0}},
			new int[][]{	// 1 kind 9: (0,5,0..2)
				new int[]{0,-1,0,0,400,0,22,6000,0,64},
				new int[]{1,-1,0,32,300,0,0,5000,0,0},
				new int[]{2,-1,0,96,300,0,0,5000,0,0}},
			new int[][]{	// 2 kind 14: (8,2,6) (15,2,6)
				new int[]{0,-1,8,0,300,0,10,5000,0,64},
				new int[]{1,-1,8,32,300,0,8,5000,0,64},
				new int[]{2,-1,8,64,300,0,10,5000,0,64},
				new int[]{3,-1,8,96,300,0,8,5000,0,64}},
			new int[][]{	// 3 kind 14 variant 5: (8,2,6) (15,2,6)
				new int[]{0,-1,8,32,300,0,10,5000,0,64},
				new int[]{1,-1,8,96,300,0,10,5000,0,64},
				new int[]{2,0,0,64,200,0,0,4000,0,0},
				new int[]{3,1,0,64,200,0,0,4000,0,0}},
			new int[][]{	// 4 kind 27: (15,2,5) (15,4,16) (2,2,2)
				new int[]{0,-1,2,0,300,0,10,5000,0,64},
				new int[]{1,-1,0,64,300,0,18,5000,0,64},
				new int[]{2,-1,0,32,250,0,0,4000,0,0},
				new int[]{3,-1,0,96,250,0,0,4000,0,0}},
			new int[][]{	// 5 kind 13: no orders
				new int[]{0,-1,0,0,300,0,0,5000,0,0},
				new int[]{1,-1,0,32,300,0,0,5000,0,0},
				new int[]{2,-1,0,64,300,0,0,5000,0,0},
				new int[]{3,-1,0,96,300,0,0,5000,0,0}},
			new int[][]{	// 6 kinds 15/16, ZACO0: no orders
				new int[]{0,-1,0,32,400,0,0,5000,0,0},
				new int[]{1,-1,0,96,400,0,0,5000,0,0}},
			new int[][]{	// 7 kind 18: no orders
				new int[]{0,-1,0,32,300,0,0,5000,0,0},
				new int[]{1,-1,0,96,300,0,0,5000,0,0},
				new int[]{2,-1,0,64,300,0,0,5000,0,0}},
			new int[][]{	// 8 boss 1: (2,2,2) (2,2,5)
				new int[]{0,-1,2,0,300,0,266,6000,0,64},
				new int[]{1,-1,2,32,200,0,10,5000,0,64},
				new int[]{2,-1,2,96,200,0,10,5000,0,64},
				new int[]{3,1,0,64,150,0,0,4000,0,0},
				new int[]{4,2,0,64,150,0,0,4000,0,0}},
			new int[][]{	// 9 kind 8: no orders
				new int[]{0,-1,0,32,400,0,0,5000,0,0},
				new int[]{1,-1,0,96,400,0,0,5000,0,0}},
			new int[][]{	// 10 kinds 23/24: no orders
				new int[]{0,-1,0,32,300,0,0,5000,0,0},
				new int[]{1,-1,0,96,300,0,0,5000,0,0},
				new int[]{2,-1,0,64,300,0,0,5000,0,0}},
			new int[][]{	// 11 kinds 10/11: no orders
				new int[]{0,-1,0,32,400,0,0,5000,0,0},
				new int[]{1,-1,0,96,400,0,0,5000,0,0}},
			new int[][]{	// 12 boss 0: (2,2,2) (15,4,17) (15,4,18)
				new int[]{0,-1,2,0,300,0,266,6000,0,64},
				new int[]{1,-1,1,32,200,0,18,5000,0,64},
				new int[]{2,-1,1,96,200,0,18,5000,0,64},
				new int[]{3,1,0,64,150,0,0,4000,0,0},
				new int[]{4,2,0,64,150,0,0,4000,0,0}},
			new int[][]{	// 13 boss 2: (0,4,11) (15,2,3)
				new int[]{0,-1,0,0,300,0,274,6000,0,64},
				new int[]{1,-1,1,32,200,0,10,5000,0,64},
				new int[]{2,-1,1,96,200,0,10,5000,0,64},
				new int[]{3,1,0,64,150,0,0,4000,0,0},
				new int[]{4,2,0,64,150,0,0,4000,0,0}},
			new int[][]{	// 14 boss 3: (1,5,16) (2,2,2) (2,2,5)
				new int[]{0,-1,1,0,300,0,278,6000,0,64},
				new int[]{1,-1,2,32,200,0,10,5000,0,64},
				new int[]{2,-1,2,96,200,0,10,5000,0,64},
				new int[]{3,1,0,64,150,0,0,4000,0,0},
				new int[]{4,2,0,64,150,0,0,4000,0,0},
				new int[]{5,-1,0,64,200,0,256,5000,0,0}},
			new int[][]{	// 15 boss 4: (15,2,3) (0,4,11) (15,4,19) (15,4,17)
				new int[]{0,-1,0,0,300,0,274,6000,0,64},
				new int[]{1,-1,1,32,200,0,10,5000,0,64},
				new int[]{2,-1,1,96,200,0,10,5000,0,64},
				new int[]{3,1,0,64,150,0,18,4000,0,64},
				new int[]{4,2,0,64,150,0,18,4000,0,64},
				new int[]{5,-1,0,64,200,0,256,5000,0,0},
				new int[]{6,5,0,64,150,0,0,4000,0,0}}
		};
		// [AC][ANGLE][LENGTH per 10000] for every piece, row 0
		public static int[][][] Joint_vector = new int[16][][]{
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000, 3,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,5000, 3,0,5000}},
			new int[][]{new int[]{0,0,2000, 1,0,2000, 2,0,2000, 3,0,2000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000, 3,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000}},
			new int[][]{new int[]{0,0,2000, 1,0,3000, 2,0,3000, 3,16,4000, 4,-16,4000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000, 2,0,3000}},
			new int[][]{new int[]{0,0,3000, 1,0,3000}},
			new int[][]{new int[]{0,0,2000, 1,0,3000, 2,0,3000, 3,16,4000, 4,-16,4000}},
			new int[][]{new int[]{0,0,2000, 1,0,3000, 2,0,3000, 3,16,4000, 4,-16,4000}},
			new int[][]{new int[]{0,0,2000, 1,0,3000, 2,0,3000, 3,16,4000, 4,-16,4000, 5,0,2000}},
			new int[][]{new int[]{0,0,2000, 1,0,3000, 2,0,3000, 3,16,4000, 4,-16,4000, 5,0,2000, 6,0,3000}}
		};
	}
}
