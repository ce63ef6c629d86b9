namespace M_B_Re
{
	// The waves, the bosses, the phases and the background objects.
	public static class Enemy_set
	{
		public static int SYS_timer;
		public static int stage;
		public static int[] sys_data = new int[32];

		public static void Init_This_Class() {
			SYS_timer = GameSystem.SYS_timer;
			stage = GameSystem.stage;
			for (int x = 0; x < 32; x++)
				sys_data[x] = GameSystem.sys_data[x];
		}

		public static void Get_enemy(int i) {
		}

		public static void Get_enemy_sub(int i) {
		}

		public static void Get_back_obj() {
		}
	}
}
