/*
 * Queues up to 1024 draw requests per frame in parallel arrays, then renders them in layer order.
 * Callers reset the queue with spr_clr and register sprites through the spr_get overloads,
 * spr_get_p or the Spr_str helpers. They may adjust the public arrays through the returned index,
 * then call spr_wrt. Each registration also appends its index to one of 20 lists chosen from z and
 * the sprite's kind. spr_wrt walks the lists in order, dispatches on the type byte to AppMain
 * drawing routines, and flushes AppMain's vertex and image batches after every pair of lists.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;

namespace M_B_Re
{
	public static class SpriteSystem
	{
		/// <summary>
		/// Matches the 1024-slot arrays below; spe can reach SPR_MAX - 1, so at most 1024 sprites
		/// are registered between resets.
		/// </summary>
		private const int SPR_MAX = 1024;
		
		//モデル型定数
		public static int DISPLAY_WIDTH2;
		public static int DISPLAY_HEIGHT2;
		//モデル変数
		public static int spe;
		
		//スプライト配列
		private static int[,] spr_s_t = new int[20, 3072];
		/// <summary>
		/// Draw lists: list 2z is drawn before list 2z+1, which receives pattern 5 and
		/// alpha-blended types 5 to 11. spr_s_t_n counts entries per list, and with at most 1024
		/// sprites no row of 3072 can fill.
		/// </summary>
		private static int[] spr_s_t_n = new int[20];
		
		/// <summary>
		/// spr_f bits: bit 0 marks the sprite active, bit 2 makes images use spr_pr as a
		/// sub-rectangle, bits 3-4 are the alpha mode read by spr_wrt, and bit 15 is what spr_clr_L
		/// tests.
		/// </summary>
		public static short[] spr_f = new short[1024];
		/// <summary>
		/// spr_a is the type byte selecting the spr_wrt case; spr_pt selects a row of
		/// AppMain.texture_pr.
		/// </summary>
		public static byte[] spr_a = new byte[1024];
		public static byte[] spr_pt = new byte[1024];
		/// <summary>
		/// Every spr_get variant stores x with 64 added.
		/// </summary>
		public static int[] spr_x = new int[1024];
		public static int[] spr_y = new int[1024];
		/// <summary>
		/// Scale where 10000 means 1.0; for example 5000 halves the size values used in spr_wrt.
		/// </summary>
		public static int[] spr_sz = new int[1024];
		/// <summary>
		/// Per-type parameters; slot 4 is the alpha byte for coloured types.
		/// </summary>
		public static int[,] spr_pr = new int[1024, 8];
		public static string[] spr_str = new string[1024];
		
		//スプライトシステム
		public static void spr_clr()
		{
			
			// With spe at -1, spr_wrt returns at once. Counts and spe only grow otherwise, so this
			// must run before each frame's registrations.
			spe = -1; //スプライト管理ポインタ
			for(int i = 0; i < 20; i++) spr_s_t_n[i] = 0; //関数spr_s_tの配列数		
		}
		
		//全スプライトに関してclockの処理を停止状態にする
		public static void spr_clr_L()
		{
			// Zeroing the whole flag also clears bit 0, so spr_wrt skips these entries although
			// they stay in their draw lists.
			for(int i = 0; i <= spe; i++) if((spr_f[i] & 0x8000) != 0) spr_f[i] = 0;		
		}

		/// <summary>
		/// Forces only bit 0, so whether an image uses the spr_pr sub-rectangle depends on the
		/// caller's bit 2. spr_pr is not written, so its slots keep values from earlier use of the
		/// same index. Returns the index, or -1 when full.
		/// </summary>
		public static int spr_get(int f, int a, int p, int x, int y, int z)//PTP0 固定1,2 拡縮5,6 回転9,10 ALPHA3,4
		{
			// When spe is already 1023 nothing is written and -1 is returned; callers must check
			// before indexing with spe.
			if (spe < SPR_MAX - 1)
				spe++;
			else
				return -1;
			
			spr_f[spe] = (short)(f | 0x0001);
			spr_a[spe] = (byte)a;
			spr_pt[spe] = (byte)p;
			// spr_wrt uses spr_x as stored, so every sprite lands 64 to the right; the line end
			// point in case 0x05 adds the same 64.
			spr_x[spe] = 64 + x;
			spr_y[spe] = y;
		
			spr_sz[spe] = 10000;
			
			// && binds tighter than ||, so pattern 5 always goes to the odd list, as do types 5 to
			// 11 when alpha bits 3-4 are nonzero; the rest go to the even list. z must be 0 to 9.
			// Example: z=3, alpha mode 1, type 7 gives list 7.
			if(spr_pt[spe] == 5 || ((spr_f[spe] >> 3) & 3) != 0 && spr_a[spe] >= 5 && spr_a[spe] <= 11){
				spr_s_t[z * 2 + 1, spr_s_t_n[z * 2 + 1]++] = spe;
			}
			else{
				spr_s_t[z * 2, spr_s_t_n[z * 2]++] = spe;
			}
			
			return spe;
		}
		
		/// <summary>
		/// Sets bits 0 and 2 and fills pr0-pr3 but leaves pr4-pr7 untouched, so callers needing
		/// alpha set spr_pr[index,4] afterwards, as Spr_str does.
		/// </summary>
		public static int spr_get(int f, int a, int p, int x, int y, int z, int pr0, int pr1, int pr2, int pr3)//PTP0 固定1,2 拡縮5,6 回転9,10 ALPHA3,4
		{
			if (spe < SPR_MAX - 1)
				spe++;
			else
				return -1;
			
			spr_f[spe] = (short)(f | 0x0005);
			spr_a[spe] = (byte)a;
			spr_pt[spe] = (byte)p;
			spr_x[spe] = 64 + x;
			spr_y[spe] = y;
		
			spr_pr[spe, 0] = pr0;
			spr_pr[spe, 1] = pr1;
			spr_pr[spe, 2] = pr2;
			spr_pr[spe, 3] = pr3;
			
			spr_sz[spe] = 10000;
			
			if(spr_pt[spe] == 5 || ((spr_f[spe] >> 3) & 3) != 0 && spr_a[spe] >= 5 && spr_a[spe] <= 11){
				spr_s_t[z * 2 + 1, spr_s_t_n[z * 2 + 1]++] = spe;
			}
			else{
				spr_s_t[z * 2, spr_s_t_n[z * 2]++] = spe;
			}
			
			return spe;
		}
		
		/// <summary>
		/// Only this overload fills pr6 and pr7, which the four-colour rectangle (type 3) reads.
		/// </summary>
		public static int spr_get(int f, int a, int p, int x, int y, int z, int pr0, int pr1, int pr2, int pr3, int pr4, int pr5, int pr6, int pr7)//PTP0 固定1,2 拡縮5,6 回転9,10 ALPHA3,4
		{
			if (spe < SPR_MAX - 1)
				spe++;
			else
				return -1;
			
			spr_f[spe] = (short)(f | 0x0005);
			spr_a[spe] = (byte)a;
			spr_pt[spe] = (byte)p;
			spr_x[spe] = 64 + x;
			spr_y[spe] = y;
		
			spr_pr[spe, 0] = pr0;
			spr_pr[spe, 1] = pr1;
			spr_pr[spe, 2] = pr2;
			spr_pr[spe, 3] = pr3;
			spr_pr[spe, 4] = pr4;
			spr_pr[spe, 5] = pr5;
			spr_pr[spe, 6] = pr6;
			spr_pr[spe, 7] = pr7;
			
			spr_sz[spe] = 10000;
			
			if(spr_pt[spe] == 5 || ((spr_f[spe] >> 3) & 3) != 0 && spr_a[spe] >= 5 && spr_a[spe] <= 11){
				spr_s_t[z * 2 + 1, spr_s_t_n[z * 2 + 1]++] = spe;
			}
			else{
				spr_s_t[z * 2, spr_s_t_n[z * 2]++] = spe;
			}
			
			return spe;
		}
		
		/// <summary>
		/// Selects cell pr0 of a grid over pattern p. X and Y are texture_pr columns 5 and 6
		/// divided by columns 0 and 1. pr0 is split by column 1 into a quotient scaled by X and a
		/// remainder scaled by Y. Example: 64×32 with columns 0=4 and 1=2 gives X=Y=16, and pr0=5
		/// gives offsets 32 and 16.
		/// </summary>
		public static int spr_get_p(int f, int a, int p, int x, int y, int z, int pr0)//PTP0 固定1,2 拡縮5,6 回転9,10 ALPHA3,4
		{
			if (spe < SPR_MAX - 1)
				spe++;
			else
				return -1;
			
			spr_f[spe] = (short)(f | 0x0005);
			spr_a[spe] = (byte)a;
			spr_pt[spe] = (byte)p;
			spr_x[spe] = 64 + x;
			spr_y[spe] = y;
			
			int X = AppMain.texture_pr[spr_pt[spe], 5] / AppMain.texture_pr[spr_pt[spe], 0];
			int Y = AppMain.texture_pr[spr_pt[spe], 6] / AppMain.texture_pr[spr_pt[spe], 1];
			
			spr_pr[spe, 0] = pr0 / AppMain.texture_pr[spr_pt[spe], 1] * X;
			// pr0 minus its rounded-down multiple is pr0 % texture_pr[p,1]; all divisions are
			// integer, and a zero divisor throws.
			spr_pr[spe, 1] = (pr0 - pr0 / AppMain.texture_pr[spr_pt[spe], 1] * AppMain.texture_pr[spr_pt[spe], 1]) * Y;
			spr_pr[spe, 2] = X;
			spr_pr[spe, 3] = Y;
			
			
			spr_sz[spe] = 10000;
			
			if(spr_pt[spe] == 5 || ((spr_f[spe] >> 3) & 3) != 0 && spr_a[spe] >= 5 && spr_a[spe] <= 11){
				spr_s_t[z * 2 + 1, spr_s_t_n[z * 2 + 1]++] = spe;
			}
			else{
				spr_s_t[z * 2, spr_s_t_n[z * 2]++] = spe;
			}
			
			return spe;
		}
		
		
		
		/// <summary>
		/// Sine scaled by 1000 with 128 steps per turn. Index 32 reads 1000, so sin[(32+a)&amp;127]
		/// serves as the cosine.
		/// </summary>
		public static int[] sin = new int[] 
		{
			0,	49,	97,	146,	195,	242,	290,	336,	382,	427,	471,	514,	555,	595,	634,	671,
	707,	740,	772,	803,	831,	857,	881,	904,	923,	941,	957,	969,	980,	989,	995,	998,
	1000,	998,	995,	989,	980,	969,	957,	941,	923,	904,	881,	857,	831,	803,	772,	740,
	707,	671,	634,	595,	555,	514,	471,	427,	382,	336,	290,	242,	195,	146,	97,	49,
	0,	-50,	-98,	-147,	-196,	-243,	-291,	-337,	-383,	-428,	-472,	-515,	-556,	-596,	-635,	-672,
	-708,	-741,	-773,	-804,	-832,	-858,	-882,	-905,	-924,	-942,	-958,	-970,	-981,	-990,	-996,	-999,
	-1000,	-999,	-996,	-990,	-981,	-970,	-958,	-942,	-924,	-905,	-882,	-858,	-832,	-804,	-773,	-741,
	-708,	-672,	-635,	-596,	-556,	-515,	-472,	-428,	-383,	-337,	-291,	-243,	-196,	-147,	-98,	-50,
	0
			
		};
			
		/// <summary>
		/// Lays out a string as one type-4 sprite per character, placed at x + cont*2. Each
		/// character advances cont before placement and again after. Narrow characters (printable
		/// ASCII or 0xFF61-0xFF9F) add ad/4+1 then ad/4, spaces ad/8 twice, and others ad/2 twice.
		/// Example: f=0, ad=12, "AB" puts A at x+8 and B at x+22.
		/// </summary>
		public static void Spr_str(int x, int y, int z, string str, int f, int cl, int alf)//f-文字サイズ
		{
			int i;
			int ad;
		
			int cont = 0;
			int tap = 10;
			
			char ce;
			
			int[] con_size = new int[5] {12, 16, 24, 6, 8};
			// f must be 0 to 4, or the index throws.
			ad = con_size[f];
			for(i=0; i<str.Length; i++)
			{
				ce = str[i];
				if((ce >= ' ' && ce <= '~') || (ce >= 0xff61 && ce <= 0xff9f))
				{
					if(ce == ' ')cont += (int)(ad / 8);
					else cont += (int)(ad / 4 + 1);
				}else{
					cont += (int)(ad / 2);
				}
				// Alpha is stored only when registration succeeded, since on failure spe still
				// names the previous sprite.
				if(spr_get(0, 0x4, 0x0, x + cont * 2, y + tap, z, ce, f, cl, 1) != -1)spr_pr[spe, 4] = alf;
				
				if((ce >= ' ' && ce <= '~') || (ce >= 0xff61 && ce <= 0xff9f))
				{
					if(ce == ' ')cont += (int)(ad / 8);
					else cont += (int)(ad / 4);
				}else{
					cont += (int)(ad / 2);
				}
			}
		}
		
		/// <summary>
		/// Registers the whole string as one type-0x0c sprite holding its length in pr0 and the
		/// text in spr_str, so spr_wrt draws it in a single Draw_Text call with no per-character
		/// spacing.
		/// </summary>
		public static void Spr_str_N(int x, int y, int z, string str, int f, int cl, int alf)//f-文字サイズ
		{
			float ad;
		
			int tap = 10;
			
			int[] con_size = new int[5] {12, 16, 24, 6, 8};
			ad = con_size[f];

			if(spr_get(0, 0x0c, 0x0, x, y + tap, z, str.Length, f, cl, 1) != -1){
				spr_pr[spe, 4] = alf;
				spr_str[spe] = str;
			}
		}
		
		/// <summary>
		/// Centres on x in two passes. The first sums widths (ad/4 for spaces, ad/2+1 for narrow
		/// characters, ad otherwise) and halves the total into cente. The second places characters
		/// like Spr_str, shifted by -cente + ad/8. Returns cente*2. Example: f=0, "AB" gives total
		/// 14 and cente 7, puts A at x-4 and B at x+10, and returns 14.
		/// </summary>
		public static int Spr_str_C(int x, int y, int z, string str, int f, int cl, int alf)//f-文字サイズ
		{
			int i;
			int ad;
		
			int cont = 0;
			int cente;
			int tap = 10;
			
			char ce;
			
			int[] con_size = new int[5] {12, 16, 24, 6, 8};
			ad = con_size[f];
			
			for(i=0; i<str.Length; i++)
			{
				ce = str[i];
				if((ce >= ' ' && ce <= '~') || (ce >= 0xff61 && ce <= 0xff9f))
				{
					if(ce == ' ')cont += (int)(ad / 4);
					else cont += (int)(ad / 2 + 1);
				}else{
					cont += (int)(ad);
				}
			}
			
			cente = cont / 2;
			cont = 0;
			
			for(i=0; i<str.Length; i++)
			{
				ce = str[i];
				if((ce >= ' ' && ce <= '~') || (ce >= 0xff61 && ce <= 0xff9f))
				{
					if(ce == ' ')cont += (int)(ad / 8);
					else cont += (int)(ad / 4 + 1);
				}else{
					cont += (int)(ad / 2);
				}
				if(spr_get(0, 0x4, 0x0, x + ((cont - cente + ad / 8)) * 2, y + tap, z, ce, f, cl, 1) != -1)spr_pr[spe, 4] = alf;
				
				if((ce >= ' ' && ce <= '~') || (ce >= 0xff61 && ce <= 0xff9f))
				{
					if(ce == ' ')cont += (int)(ad / 8);
					else cont += (int)(ad / 4);
				}else{
					cont += (int)(ad / 2);
				}
			}
			return cente * 2;
		}
		

		/// <summary>
		/// Lists run from 0 to 19, each walked from its last entry to its first, so within a list
		/// later registrations draw first.
		/// </summary>
		public static void spr_wrt()
		{
			int i, j;
			int k = -1;
			int x, y, mx, my, sx, sy, ex, ey, px, py;
			int rot, n;
			int ali;
			float ipx, ipy, ads;
			
			Font font;
			
			uint cl, cl1, cl2, cl3;
			
			char[] srtI = new char[1];
			
			// Nothing registered since spr_clr: nothing is drawn and AppMain's counters are left
			// unchanged.
			if(spe == -1) return;
			
			AppMain.ALPHA_MODE = 0;
			
			for (i = 0; i < 20; i++)
			{
				// Each even/odd list pair starts with empty vertex and image counters; they are
				// flushed after the odd list.
				if(i % 2 == 0)
				{
					AppMain.G_vertexs_nm = 0;
					AppMain.G_I_vertexs_nm = 0;
				}
				
				j = spr_s_t_n[i] - 1;
				while (j >= 0)
				{
					k = spr_s_t[i, j];
					
					// Entries with bit 0 clear, such as those zeroed by spr_clr_L, are skipped but
					// still stepped past.
					if((spr_f[k] & 0x0001) == 0)
					{
			
					}else{
					AppMain.ALPHA_MODE = (spr_f[k] >> 3) & 3;
					//j-- ケツから決定
				
				switch (spr_a[k])
				{
				case 0x00:
					x = spr_x[k];
					y = spr_y[k];
					
					// Without bit 2 the image takes texture_pr columns 3-6 of its pattern, with
					// the two size values scaled by spr_sz. With bit 2, pr0 and pr1 offset columns
					// 3 and 4 and pr2 and pr3 replace the size, as spr_get_p fills them.
					if((spr_f[k] & 4) == 0)
					{
						AppMain.Draw_Image_G(AppMain.texture[AppMain.texture_pr[spr_pt[k], 2]],
						x,
						y,
						AppMain.texture_pr[spr_pt[k], 5] * spr_sz[k] / 10000,
						AppMain.texture_pr[spr_pt[k], 6] * spr_sz[k] / 10000,
						AppMain.texture_pr[spr_pt[k], 3],
						AppMain.texture_pr[spr_pt[k], 4],
						AppMain.texture_pr[spr_pt[k], 5],
						AppMain.texture_pr[spr_pt[k], 6]);
					}else{
						AppMain.Draw_Image_G(AppMain.texture[AppMain.texture_pr[spr_pt[k], 2]],
						x,
						y,
						spr_pr[k, 2] * spr_sz[k] / 10000,
						spr_pr[k, 3] * spr_sz[k] / 10000,
						AppMain.texture_pr[spr_pt[k], 3] + spr_pr[k, 0],
						AppMain.texture_pr[spr_pt[k], 4] + spr_pr[k, 1],
						spr_pr[k, 2],
						spr_pr[k, 3]);
					}

					
					break;
				case 0x02:
					// Alpha mode ORs pr4 into the top byte, otherwise the top byte is forced to
					// 0xff. Example: pr2 0x00FF00 with pr4 0x80 gives 0x8000FF00.
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
							
					x = spr_x[k];
					y = spr_y[k];
					
					AppMain.Draw_Rect(
					x,
					y,
					spr_pr[k, 0] * spr_sz[k] / 10000,
					spr_pr[k, 1] * spr_sz[k] / 10000,
					cl);
					break;
					
				case 0x03:
					
					// Four colours from pr2, pr3, pr6 and pr7 share pr4 as alpha.
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
					if(AppMain.ALPHA_MODE != 0) cl1 = (uint)(spr_pr[k, 3] | (spr_pr[k, 4] << 24));
					else cl1 = (uint)(spr_pr[k, 3] | 0xff000000);
					if(AppMain.ALPHA_MODE != 0) cl2 = (uint)(spr_pr[k, 6] | (spr_pr[k, 4] << 24));
					else cl2 = (uint)(spr_pr[k, 6] | 0xff000000);
					if(AppMain.ALPHA_MODE != 0) cl3 = (uint)(spr_pr[k, 7] | (spr_pr[k, 4] << 24));
					else cl3 = (uint)(spr_pr[k, 7] | 0xff000000);
							
					x = spr_x[k];
					y = spr_y[k];
					
					AppMain.Draw_Rect(
					x,
					y,
					spr_pr[k, 0] * spr_sz[k] / 10000,
					spr_pr[k, 1] * spr_sz[k] / 10000,
					cl, cl1, cl2, cl3);
					break;
					
				case 0x04:
					// pr0 holds the character code. ali is 16 for size 1, 24 for size 2, otherwise
					// 12, times 0.88 truncated (10, 14, 21), and the text shifts left by half of
					// it.
					srtI[0] = (char)spr_pr[k, 0];
					string srt = new string(srtI);
					
					ali = 12;
					if(spr_pr[k, 1] == 1) ali = 16;
					if(spr_pr[k, 1] == 2) ali = 24;
					
					ali = (int)(ali * 0.88f);
					AppMain.Draw_Text(srt, spr_x[k] - ali / 2, spr_y[k],
						spr_pr[k, 1], spr_pr[k, 2], spr_pr[k, 4]);
					break;
					
				case 0x0c:
					srtI[0] = (char)spr_pr[k, 0];
					
					ali = 12;
					if(spr_pr[k, 1] == 1) ali = 16;
					if(spr_pr[k, 1] == 2) ali = 24;
					
					ali = (int)(ali * 0.88f);
					// The whole string shifts right by half the estimate, unlike the left shift
					// for single characters.
					AppMain.Draw_Text(spr_str[k], spr_x[k] + ali / 2, spr_y[k],
						spr_pr[k, 1], spr_pr[k, 2], spr_pr[k, 4]);
					break;
					
				case 0x05:
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 3] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 3] | 0xff000000);
					
					x = spr_x[k];
					y = spr_y[k];
					
					// spr_x already includes the 64, so the end point gets the same offset.
					mx = 64 + spr_pr[k, 0];
					my = spr_pr[k, 1];

					AppMain.Draw_Line_G(x, y, mx, my, cl);
					
					break;
					
				case 0x06:
					
					sx = spr_x[k];
					sy = spr_y[k];
					
					// rot is an angle in 128 steps; x and y both come from pr1, so the shape is
					// square, and a negative scaled size draws nothing.
					rot = spr_pr[k, 0] & 127;
					x = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					if(x < 0) break;
					
					y = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					// The four points are corners (-x,-y), (x,-y), (x,y), (-x,y) rotated by rot
					// about (sx,sy). sx and sy are overwritten last because the other corners
					// still need the centre.
					mx = sx + (-x * sin[(32 + rot) & 127] + y * sin[rot & 127]) / 1000;
					my = sy + (-x * sin[rot & 127] - y * sin[(32 + rot) & 127]) / 1000;
					
					ex = sx + (x * sin[(32 + rot) & 127] + y * sin[rot & 127]) / 1000;
					ey = sy + (x * sin[rot & 127] - y * sin[(32 + rot) & 127]) / 1000;
					
					px = sx + (x * sin[(32 + rot) & 127] - y * sin[rot & 127]) / 1000;
					py = sy + (x * sin[rot & 127] + y * sin[(32 + rot) & 127]) / 1000;
					
					sx = sx + (-x * sin[(32 + rot) & 127] - y * sin[rot & 127]) / 1000;
					sy = sy + (-x * sin[rot & 127] + y * sin[(32 + rot) & 127]) / 1000;
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 3] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 3] | 0xff000000);
					// Lines join opposite corners, giving a rotated cross; each is repeated one
					// pixel right to thicken it.
					AppMain.Draw_Line_G(mx, my, px, py, cl);
					AppMain.Draw_Line_G(ex, ey, sx, sy, cl);
					AppMain.Draw_Line_G(mx + 1, my, px + 1, py, cl);
					AppMain.Draw_Line_G(ex + 1, ey, sx + 1, sy, cl);
					break;
					
				case 0x07:
					x = spr_x[k];
					y = spr_y[k];
					
					mx = spr_pr[k, 0] * spr_sz[k] / 10000;
					my = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
					// Point n is (-mx,-my) rotated by n*8 steps, and dividing by 2500 rather than
					// 1000 scales it by 0.4. Example: mx=my=100, n=0 gives (x-40, y-40). The last
					// index, 128, wraps to 0 and closes the 16-sided shape.
					for(n = 0; n < 16; n++)
					{
						sx = x + ((-mx * sin[(32 + n * 8) & 127] + my * sin[(n * 8) & 127]) / 2500);
						sy = y + ((-mx * sin[(n * 8) & 127] - my * sin[(32 + n * 8) & 127]) / 2500);
						ex = x + ((-mx * sin[(32 + (n + 1) * 8) & 127] + my * sin[((n + 1) * 8) & 127]) / 2500);
						ey = y + ((-mx * sin[((n + 1) * 8) & 127] - my * sin[(32 + (n + 1) * 8) & 127]) / 2500);
						
						AppMain.Draw_Line_G(sx,sy, ex,ey, cl);
					}
					break;
					
				case 0x08:
					x = spr_x[k];
					y = spr_y[k];
					
					mx = spr_pr[k, 0] * spr_sz[k] / 10000;
					my = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
					// Same as above with 8 points 16 steps apart.
					for(n = 0; n < 8; n++)
					{
						sx = x + ((-mx * sin[(32 + n * 16) & 127] + my * sin[(n * 16) & 127]) / 2500);
						sy = y + ((-mx * sin[(n * 16) & 127] - my * sin[(32 + n * 16) & 127]) / 2500);
						ex = x + ((-mx * sin[(32 + (n + 1) * 16) & 127] + my * sin[((n + 1) * 16) & 127]) / 2500);
						ey = y + ((-mx * sin[((n + 1) * 16) & 127] - my * sin[(32 + (n + 1) * 16) & 127]) / 2500);
						
						AppMain.Draw_Line_G(sx,sy, ex,ey, cl);
					}
					break;
					
				case 0x09:
					x = spr_x[k];
					y = spr_y[k];
					
					mx = spr_pr[k, 0] * spr_sz[k] / 10000;
					my = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
					// Five edges, each spanning 26 steps, starting at angle pr3.
					for(n = 0; n < 5; n++)
					{
						sx = x + ((-mx * sin[(32 + n * 26 + spr_pr[k, 3]) & 127] + my * sin[(n * 26 + spr_pr[k, 3]) & 127]) / 2500);
						sy = y + ((-mx * sin[(n * 26 + spr_pr[k, 3]) & 127] - my * sin[(32 + n * 26 + spr_pr[k, 3]) & 127]) / 2500);
						ex = x + ((-mx * sin[(32 + (n + 1) * 26 + spr_pr[k, 3]) & 127] + my * sin[((n + 1) * 26 + spr_pr[k, 3]) & 127]) / 2500);
						ey = y + ((-mx * sin[((n + 1) * 26 + spr_pr[k, 3]) & 127] - my * sin[(32 + (n + 1) * 26 + spr_pr[k, 3]) & 127]) / 2500);
						
						AppMain.Draw_Line_G(sx,sy, ex,ey, cl);
					}
					break;
					
				case 0x0a:
					x = spr_x[k];
					y = spr_y[k];
					
					mx = spr_pr[k, 0] * spr_sz[k] / 10000;
					my = spr_pr[k, 1] * spr_sz[k] / 10000;
					
					if(AppMain.ALPHA_MODE != 0) cl = (uint)(spr_pr[k, 2] | (spr_pr[k, 4] << 24));
					else cl = (uint)(spr_pr[k, 2] | 0xff000000);
					// Six vertices 21 steps apart from pr3; 6*21 is 126, not 128, so the last edge
					// returns to the start angle explicitly.
					for(n = 0; n < 6; n++)
					{
						sx = x + ((-mx * sin[(32 + n * 21 + spr_pr[k, 3]) & 127] + my * sin[(n * 21 + spr_pr[k, 3]) & 127]) / 2500);
						sy = y + ((-mx * sin[(n * 21 + spr_pr[k, 3]) & 127] - my * sin[(32 + n * 21 + spr_pr[k, 3]) & 127]) / 2500);
						
						if(n < 5)
						{
							ex = x + ((-mx * sin[(32 + (n + 1) * 21 + spr_pr[k, 3]) & 127] + my * sin[((n + 1) * 21 + spr_pr[k, 3]) & 127]) / 2500);
							ey = y + ((-mx * sin[((n + 1) * 21 + spr_pr[k, 3]) & 127] - my * sin[(32 + (n + 1) * 21 + spr_pr[k, 3]) & 127]) / 2500);
						}else{
							ex = x + ((-mx * sin[(32 + spr_pr[k, 3]) & 127] + my * sin[(spr_pr[k, 3]) & 127]) / 2500);
							ey = y + ((-mx * sin[(spr_pr[k, 3]) & 127] - my * sin[(32 + spr_pr[k, 3]) & 127]) / 2500);
						
						}
						AppMain.Draw_Line_G(sx,sy, ex,ey, cl);
					}
					break;
				}
					
					}
					
					j--;
				}
				
				// After the odd list, pending batches draw with ALPHA_MODE_PLB and ALPHA_MODE_ILB
				// instead of the last sprite's mode, and their counters are zeroed.
				if(i % 2 == 1)
				{
					if(AppMain.G_vertexs_nm != 0)
					{
						AppMain.ALPHA_MODE = AppMain.ALPHA_MODE_PLB;
						AppMain.Draw_Vertexs();
						AppMain.G_vertexs_nm = 0;
					}
					
					if(AppMain.G_I_vertexs_nm != 0)
					{
						AppMain.ALPHA_MODE = AppMain.ALPHA_MODE_ILB;
						AppMain.Draw_Image_Array();
						AppMain.G_I_vertexs_nm = 0;
					}
				}
			}
		}
	}
}
