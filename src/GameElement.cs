/*
 * Holds part of a partial game class: integer vertex-type constants numbered 0 to 4, a logging
 * entry point gated on a debug bit, and static fields that keep one shared copy of game state for
 * the whole class.
 */
namespace M_B_Re
{
	// 基础游戏要素类
	public partial class GameElement
	{
		// 顶点类型
		public const int V_HEX=(int)0;
		public const int V_LINE=(int)1;
		public const int V_DELTA=(int)2;
		public const int V_NULL=(int)3;
		public const int V_WEDGE=(int)4;

		private static int o_f;
		/// <summary>
		/// Tests bit 0x04 of AppMain.Debug; for example, a Debug value of 0x05 has that bit set and
		/// 0x03 does not.
		/// </summary>
		public static void Log_E(string message){
		if((AppMain.Debug & 0x04)==0x00){
		}
		}
		private static int o_h;
		private static int o_hm;
		private static int o_ad;
		private static int o_mn;
		private static int o_mid;
		private static int o_id;
		private static int o_x;
		private static int o_y;
		private static int o_z;
		private static int o_hn;
		private static int o_gn;
		private static int get_f;
		private static int get_h;
		private static int get_hm;
		private static int get_ad;
		private static int get_mn;
		private static int get_mid;
		private static int get_id;
		private static int get_x;
		private static int get_y;
		private static int get_z;
		private static int get_hn;
		private static int get_gn;

		private static int get_nm;
		private static int my_nm;
		private static int nw_nm;
		private static int m_ship_x;
		private static int m_ship_y;
		/// <summary>
		/// SYS_timer and stage are public, so unlike the private fields above they can be read and
		/// changed from outside the class.
		/// </summary>
		public static int SYS_timer;
		public static int stage;
		private static int BASE_SCORE;
		private static int ATK_LEVEL;

		public static bool SPR_GET_RET;
	}
}
