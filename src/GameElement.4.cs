/*
 * Keeps two working copies of object fields for the GameElement code: o_* for the object being
 * updated and get_* for one just taken from the pool. Get_OBJ_Param copies object i from
 * GameSystem into o_*, along with the player's position and the object's private memory. The
 * caller then changes the copies, and Set_OBJ_Param writes every field back. The Get_OBJ family
 * takes a free slot and loads it into get_*. The caller fills get_* and calls
 * Set_G_OBJ_Param(get_nm), as Hornet_Volley does; without that call the new object keeps its pool
 * values. One set of static buffers serves every object, so each load overwrites the last.
 */
using System;

namespace M_B_Re
{
	// Per-object working copies and their loaders, in the form GS_E_Boss and MYShip each hold for
	// themselves; GameElement.2.cs and GameElement.3.cs use them unqualified.
	public partial class GameElement
	{
		/// <summary>
		/// Only element 0 of the object's a field is copied in and out.
		/// </summary>
		private static short[] o_a=new short[1];
		private static int[] o_dh=new int[4];
		private static int[] o_st=new int[8];
		private static int[] o_pr=new int[16];
		private static int[] o_pr_ex=new int[8];
		private static short[] get_a=new short[1];
		private static int[] get_dh=new int[4];
		private static int[] get_st=new int[8];
		private static int[] get_pr=new int[16];
		private static int[] get_pr_ex=new int[8];
		/// <summary>
		/// Private memory of the current object, 256 ints. It is loaded and saved only for objects
		/// whose storage field is nonzero; for any other object it still holds what the last such
		/// object left in it.
		/// </summary>
		private static int[] O_mem=new int[256];
		private static int JOP_NM=0;

		/// <summary>
		/// Filled by Init_This_Class as a snapshot. Later changes to GameSystem.sys_data are not
		/// seen here until Init_This_Class runs again.
		/// </summary>
		public static int[] sys_data=new int[32];

		// Tables and helpers with no per-object state are the existing ones.
		private static int[] sin=GameSystem.sin;
		private static int[] V_MOVE=GS_E_Boss.V_MOVE;

		public static int Eb_s (int x,int y,int x2,int y2) {
			return GameSystem.Eb_s(x,y,x2,y2);
		}
		public static void Status_Bar2 (int fx,int fy,int fx2,int fy2,int nh,int nf,int h,int h_max) {
			GS_E_Boss.Status_Bar2(fx,fy,fx2,fy2,nh,nf,h,h_max);
		}

		/// <summary>
		/// Returns 0xffff when no slot is free. In that case get_* keep the previous object's
		/// values, so callers test the result before touching them. get_nm is set either way.
		/// </summary>
		public static int Get_OBJ (int f,short a) {
			get_nm=GameSystem.Get_OBJ(f,a);
			if(get_nm!=0xffff)Get_G_OBJ_Param(get_nm);
			return get_nm;
		}
		public static int Get_OBJ2 (int f,short a) {
			get_nm=GameSystem.Get_OBJ2(f,a);
			if(get_nm!=0xffff)Get_G_OBJ_Param(get_nm);
			return get_nm;
		}
		public static int Get_OBJ3 (int f,short a) {
			get_nm=GameSystem.Get_OBJ3(f,a);
			if(get_nm!=0xffff)Get_G_OBJ_Param(get_nm);
			return get_nm;
		}

		public static void Init_This_Class() {
			SYS_timer=GameSystem.SYS_timer;
			stage=GameSystem.stage;
			for(int x=0;x<32;x++)
				sys_data[x]=GameSystem.sys_data[x];
		}

		public static void Get_OBJ_Param (int i) {
			// m_ship_x and m_ship_y are refreshed from the player object on every load, so aiming
			// code sees the player's position as of this call.
			my_nm=GameSystem.my_nm;
			nw_nm=GameSystem.nw_nm;
			m_ship_x=GameSystem.Read_OBJ_x(my_nm);
			m_ship_y=GameSystem.Read_OBJ_y(my_nm);

			o_f = GameSystem.Read_OBJ_f(i);
			o_hm = GameSystem.Read_OBJ_hm(i);
			o_h = GameSystem.Read_OBJ_h(i);
			for(int x=0;x<4;x++)o_dh[x] = GameSystem.Read_OBJ_dh(i,x);
			for(int x=0;x<8;x++)o_st[x] = GameSystem.Read_OBJ_st(i,x);
			o_a[0] = GameSystem.Read_OBJ_a(i,0);
			o_ad = GameSystem.Read_OBJ_ad(i);
			o_mn = GameSystem.Read_OBJ_mn(i);
			o_mid = GameSystem.Read_OBJ_mid(i);
			o_id = GameSystem.Read_OBJ_id(i);
			o_x = GameSystem.Read_OBJ_x(i);
			o_y = GameSystem.Read_OBJ_y(i);
			o_z = GameSystem.Read_OBJ_z(i);
			o_hn = GameSystem.Read_OBJ_hn(i);
			o_gn = GameSystem.Read_OBJ_gn(i);
			for(int x=0;x<16;x++)o_pr[x] = GameSystem.Read_OBJ_pr(i,x);
			for(int x=0;x< 8;x++)o_pr_ex[x] = GameSystem.Read_OBJ_pr_ex(i,x);
			Get_OBJ_MEM(i);
		}

		/// <summary>
		/// Writes back every field Get_OBJ_Param read, id and flags included. Changes made to o_*
		/// in between take effect here and nowhere earlier.
		/// </summary>
		public static void Set_OBJ_Param (int i) {
			GameSystem.Write_OBJ_f(i , o_f );
			GameSystem.Write_OBJ_hm(i , o_hm );
			GameSystem.Write_OBJ_h(i , o_h );
			for(int x=0;x<4;x++)GameSystem.Write_OBJ_dh(i,x , o_dh[x] );
			for(int x=0;x<8;x++)GameSystem.Write_OBJ_st(i,x ,o_st[x]);
			GameSystem.Write_OBJ_a(i,0 ,o_a[0]);
			GameSystem.Write_OBJ_ad(i , o_ad );
			GameSystem.Write_OBJ_mn(i , o_mn );
			GameSystem.Write_OBJ_mid(i , o_mid );
			GameSystem.Write_OBJ_id(i , o_id );
			GameSystem.Write_OBJ_x(i , o_x );
			GameSystem.Write_OBJ_y(i , o_y );
			GameSystem.Write_OBJ_z(i , o_z );
			GameSystem.Write_OBJ_hn(i , o_hn );
			GameSystem.Write_OBJ_gn(i , o_gn );
			for(int x=0;x<16;x++)GameSystem.Write_OBJ_pr(i , x ,o_pr[x]);
			for(int x=0;x< 8;x++)GameSystem.Write_OBJ_pr_ex(i , x,o_pr_ex[x]);
			Set_OBJ_MEM(i);
		}

		public static void Get_G_OBJ_Param (int i) {
			get_f = GameSystem.Read_OBJ_f(i);
			get_hm = GameSystem.Read_OBJ_hm(i);
			get_h = GameSystem.Read_OBJ_h(i);
			for(int x=0;x<4;x++)get_dh[x] = GameSystem.Read_OBJ_dh(i,x);
			for(int x=0;x<8;x++)get_st[x] = GameSystem.Read_OBJ_st(i,x);
			get_a[0] = GameSystem.Read_OBJ_a(i,0);
			get_ad = GameSystem.Read_OBJ_ad(i);
			get_mn = GameSystem.Read_OBJ_mn(i);
			get_mid = GameSystem.Read_OBJ_mid(i);
			get_id = GameSystem.Read_OBJ_id(i);
			get_x = GameSystem.Read_OBJ_x(i);
			get_y = GameSystem.Read_OBJ_y(i);
			get_z = GameSystem.Read_OBJ_z(i);
			get_hn = GameSystem.Read_OBJ_hn(i);
			get_gn = GameSystem.Read_OBJ_gn(i);
			for ( int x = 0 ; x < 16 ; x ++ )get_pr[x] = GameSystem.Read_OBJ_pr(i,x);
			for ( int x = 0 ; x <  8 ; x ++ )get_pr_ex[x] = GameSystem.Read_OBJ_pr_ex(i,x);
		}

		public static void Set_G_OBJ_Param (int i) {
			// dh[0] and dh[2] are rebuilt from get_h and get_dh[1] before writing, so whatever was
			// loaded into them is overwritten. With h 800 and dh[1] 0: q = 200, dh[0] = (200<<16)
			// + 200 = 13107400, and dh[2] = 400<<16 = 26214400. This is the packing Enemy_set.Put
			// writes for a new enemy.
			get_dh[0]=((((get_h + get_dh[1])>>2)<<16)+((get_h + get_dh[1])>>2));
			get_dh[2]=(((get_h)>>1)<<16)+((get_dh[1])>>1);

			GameSystem.Write_OBJ_f(i , get_f );
			GameSystem.Write_OBJ_hm(i , get_hm );
			GameSystem.Write_OBJ_h(i , get_h );
			for(int x=0;x<4;x++)GameSystem.Write_OBJ_dh(i,x , get_dh[x] );
			for(int x=0;x<8;x++)GameSystem.Write_OBJ_st(i,x , get_st[x] );
			GameSystem.Write_OBJ_a(i,0 , get_a[0] );
			GameSystem.Write_OBJ_ad(i , get_ad );
			GameSystem.Write_OBJ_mn(i , get_mn );
			GameSystem.Write_OBJ_mid(i , get_mid );
			GameSystem.Write_OBJ_id(i , get_id );
			GameSystem.Write_OBJ_x(i , get_x );
			GameSystem.Write_OBJ_y(i , get_y );
			GameSystem.Write_OBJ_z(i , get_z );
			GameSystem.Write_OBJ_hn(i , get_hn );
			GameSystem.Write_OBJ_gn(i , get_gn );
			for ( int x = 0 ; x < 16 ; x ++ )GameSystem.Write_OBJ_pr(i,x , get_pr[x] );
			for ( int x = 0 ; x <  8 ; x ++ )GameSystem.Write_OBJ_pr_ex(i,x , get_pr_ex[x] );
		}

		private static void Get_OBJ_MEM (int i) {
			if(GameSystem.Read_OBJ_storage(i)!=0){
				for(int x=0;x<256;x++){
					O_mem[x]=GameSystem.Read_O_Mem(i,x);
				}
			}
		}
		private static void Set_OBJ_MEM (int i) {
			if(GameSystem.Read_OBJ_storage(i)!=0){
				for(int x=0;x<256;x++){
					GameSystem.Write_O_Mem(i,x,O_mem[x]);
				}
			}
		}

		/// <summary>
		/// Draws at the current object's position o_x, o_y.
		/// </summary>
		public static bool SPR_GET_CV (int i,int p,int pr0,int z) {
			return SPR_GET_CV(i,p,pr0,o_x,o_y,z);
		}
		/// <summary>
		/// The screen position is 360 + x/500, 240 + y/500, so x 110000, y -110000 lands at (580,
		/// 20). Bit 65536 of i selects c = 32768. The result is also kept in SPR_GET_RET, and it is
		/// false when spr_get_p returns -1.
		/// </summary>
		public static bool SPR_GET_CV (int i,int p,int pr0,int x,int y,int z) {
			int c=0;SPR_GET_RET=true;
			if((i&65536)!=0){
				i&=~65536;
				c=32768;
			}
			if(SpriteSystem.spr_get_p(c,0,p,360+x/500,240+y/500,z,pr0)==-1)SPR_GET_RET=false;return SPR_GET_RET;
		}
		public static bool SPR_GET_CV (int i,int p,int z) {
			return SPR_GET_CV(i,p,o_x,o_y,z);
		}
		public static bool SPR_GET_CV (int i,int p,int x,int y,int z) {
			int c=0;SPR_GET_RET=true;
			if((i&65536)!=0){
				i&=~65536;
				c=32768;
			}
			if(SpriteSystem.spr_get(c,0,p,360+x/500,240+y/500,z)==-1)SPR_GET_RET=false;return SPR_GET_RET;
		}

		/// <summary>
		/// Gives 0 to i-1; i of 0 gives 0.
		/// </summary>
		private static int rand (int i) {
			return (AppMain.rand.Next(i));
		}
		/// <summary>
		/// Random.Next() gives 0 to 2147483646, so the result spans -1073741823 to 1073741823,
		/// centred on zero.
		/// </summary>
		private static int rand_nextInt () {
			return ((AppMain.rand).Next()-1073741823);
		}

		// A volley of kind-34 shots at angle rt, fanned 4 steps apart: three of them.
		private static void ALG_SUB_Hornet_BLT (int i,int rt) {
			Hornet_Volley(3,rt);
		}
		// The stronger volley for counts 2 and 3: five shots, the outer ones faster.
		private static void ALG_SUB_Hornet_BLT2 (int i,int rt) {
			Hornet_Volley(5,rt);
		}
		/// <summary>
		/// Shot eb is turned (eb - n/2)*4 steps from rt, wrapped into 0 to 127 by &amp;127, and
		/// gets pr[4] = 6 + |eb - n/2|/2. For n 3 the offsets are -4, 0, 4 and pr[4] is 6 for all
		/// three. For n 5 the offsets are -8 to 8 and pr[4] runs 7, 6, 6, 6, 7. Each shot starts
		/// 2000 ahead in x, and a full pool drops that shot.
		/// </summary>
		private static void Hornet_Volley (int n,int rt) {
			for(int eb=0;eb<n;eb++){
				if(Get_OBJ3(0,34)!=0xffff){
					get_pr[4]=6+Math.Abs(eb-n/2)/2;
					get_x=o_x+2000;
					get_y=o_y;
					get_pr[0]=(rt+(eb-n/2)*4)&127;
					Set_G_OBJ_Param(get_nm);
				}
			}
		}
	}
}
