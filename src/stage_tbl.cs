namespace M_B_Re
{
	// The stage, name, message, explosion and joint tables.
	public static class stage_tbl
	{
		public static int[,] stage_type = new int[15,2];
		public static string[,] stage_name = new string[15,2];
		public static string[,] stage_name_s = new string[15,1];
		public static string[,] BOSS_name = new string[5,1];
		public static string[] SHIP_NAME = new string[6];
		public static string[] SHIP_NAME_s = new string[6];
		public static string[] SHIP_NAME_ss = new string[6];
		public static string[] RESULT_MES = new string[10];
		public static string[] REPORT_MES = new string[12];
		public static string[] REPORT2_MES = new string[12];
		public static string[] OTHER_MES = new string[2];
		public static string[] STAFF_MES = new string[1];
		public static int[] Exp = new int[12];
		public static int[][] Joint_set_p = new int[16][];
		public static int[][][] Joint_init_pt = new int[16][][];
		public static int[][][] Joint_vector = new int[16][][];
	}
}
