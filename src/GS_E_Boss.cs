/*
 * Runs the per-frame behaviour of boss enemies, the bits that orbit them and one small jointed
 * enemy, all kept in GameSystem's object table. Each task copies one object's fields into the
 * static o_* scratch fields with Get_OBJ_Param, works on that copy and writes it back with
 * Set_OBJ_Param, so a task's changes only land if it ends with that write. New objects go through
 * the parallel get_* fields via Get_OBJ3 and Set_G_OBJ_Param. A boss reads (command, argument)
 * pairs from BOSS_ACTION_TBL, glides to BOSS_MOVE_TBL points by accelerating and then braking,
 * fires bullets or asks its joint children to attack, and turns its facing toward a target angle;
 * the number of live joints, listed in O_mem, sets attack level, item drops and forced
 * destruction. Wrapper methods flush the scratch copy to GameSystem before calling into it, and
 * some of them reload it afterwards.
 */
using System;
using Sce.PlayStation.Core;

namespace M_B_Re {
	/// <summary>
	/// All state is static, so only one object is handled at a time; the o_* block always describes
	/// whichever object was loaded last.
	/// </summary>
	public class GS_E_Boss {
		//*********
		//* BOSS
		//*********
		
		// ALG_BOSS - ACTION NUMBER //
		private const int BOSS_C_MOV = 1;
		
		/// <summary>
		/// The attack codes also serve as bare integers across the class: BOSS_C_ATK8 as 10,
		/// BOSS_C_ATK14 as the 16-bit shift and the o_pr length, BOSS_C_ATK18 as 20 and so on.
		/// Renumbering them changes shifts, indices and timings, not just script codes.
		/// </summary>
		private const int BOSS_C_ATK0 = 2;
		private const int BOSS_C_ATK1 = 3;
		private const int BOSS_C_ATK2 = 4;
		private const int BOSS_C_ATK3 = 5;
		private const int BOSS_C_ATK4 = 6;
		private const int BOSS_C_ATK5 = 7;
		private const int BOSS_C_ATK6 = 8;
		private const int BOSS_C_ATK7 = 9;
		private const int BOSS_C_ATK8 = 10;
		private const int BOSS_C_ATK9 = 11;
		private const int BOSS_C_ATK10 = 12;
		private const int BOSS_C_ATK11 = 13;
		private const int BOSS_C_ATK12 = 14;
		private const int BOSS_C_ATK13 = 15;
		private const int BOSS_C_ATK14 = 16;
		private const int BOSS_C_ATK15 = 17;
		private const int BOSS_C_ATK16 = 18;
		private const int BOSS_C_ATK17 = 19;
		private const int BOSS_C_ATK18 = 20;
		private const int BOSS_C_ATK19 = 21;
		
		/// <summary>
		/// Ends each BOSS_ACTION_TBL row; ALG_BOSS_ACTION_SUB wraps the script to its first pair
		/// when the next pair starts with this value.
		/// </summary>
		private const int BOSS_C_END = 255;
		
		private static int[] boss_mem = new int[512];
		
		
		// ALG_BOSS_BIT - ACTION NUMBER //
		
		private const int BS3_C_MOV = 1;
		private const int BS3_C_END = 255;
		
		
		
		// BOSS_MOVE_DATA
		// X,Y,時間
		private static int[][] BOSS_MOVE_TBL = new int[][]{
															new int[]{110000,-70000,88,  110000,-35000,96,  110000,0,96,  110000,35000,96,  110000,70000,104,  50000,-40000,96,  30000,0,96,  50000,40000,96,  -30000,0,96},
															new int[]{90000,-90000,84,  100000,-60000,90,  110000,-30000,96,  110000,0,96,  110000,30000,96,  100000,60000,102,  90000,90000,108,  -60000,-80000,64,  -60000,80000,64,  -100000,-50000,96,  -100000,50000,96,  0,0,32,  110000,0,0},
															new int[]{70000,-90000,72,  90000,-60000,84,  110000,0,65632,  90000,60000,108,  70000,90000,120,  40000,0,65632,  -70000,-90000,56,  -90000,-60000,44,  -110000,0,65568,  -90000,60000,20,  -70000,90000,8,  110000,0,131104,  -110000,0,131168,  40000,0,65568},
															new int[]{110000,-90000,80,  110000,-60000,88,  110000,-30000,96,  110000,0,96,  110000,30000,96,  110000,60000,104,  110000,90000,112,  -60000,80000,0,  -60000,-80000,64},
															new int[]{110000,-90000,72,  110000,-70000,84,  110000,0,96,  110000,70000,108,  110000,90000,120,  40000,90000,96,  40000,80000,131072,
																					40000,-90000,0,  30000,-90000,131168,  -40000,-90000,96,  -40000,-80000,131136,  -40000,90000,64,  -50000,90000,131168,  -110000,90000,8,  -110000,0,32,  -110000,-90000,56,  0,-30000,32,
																					40000,-90000,96,  40000,-80000,131136,  40000,90000,64,  30000,90000,131168,  -40000,90000,96,  -40000,80000,131072,  -40000,-90000,0,  -50000,-90000,131168,  -110000,-90000,56,  -110000,0,32,  -110000,90000,8,  0,30000,32},
																					};
		
		
		/// <summary>
		/// One script row per BOSS_TYPE, read in (command, argument) pairs. After BOSS_C_MOV the
		/// argument picks a triple in the same row of BOSS_MOVE_TBL: target x, target y and a
		/// packed value that ALG_SUB_MOVE_SET splits into a facing target (low 16 bits) and extra
		/// turn steps per frame (upper bits). After an attack code the argument goes to o_pr[4].
		/// Two move pairs in a row chain moves with no attack between them.
		/// </summary>
		private static int[][] BOSS_ACTION_TBL = new int[][]{
															new int[]{BOSS_C_MOV,2,BOSS_C_ATK1,1,  BOSS_C_MOV,6,BOSS_C_ATK5,1,  BOSS_C_MOV,5,BOSS_C_ATK7,1,  BOSS_C_MOV,0,BOSS_C_ATK1,1,  BOSS_C_MOV,3,BOSS_C_ATK5,1,  BOSS_C_MOV,1,BOSS_C_ATK5,1,  BOSS_C_MOV,4,BOSS_C_ATK1,1,  BOSS_C_MOV,2,BOSS_C_ATK5,1,  BOSS_C_MOV,7,BOSS_C_ATK0,1,  BOSS_C_MOV,5,BOSS_C_ATK0,1,  BOSS_C_MOV,6,BOSS_C_ATK5,1,BOSS_C_ATK6,1,  BOSS_C_MOV,8,BOSS_C_ATK1,1,  BOSS_C_MOV,6,BOSS_C_ATK7,1,  BOSS_C_MOV,7,BOSS_C_ATK7,1,  BOSS_C_END,0},
															new int[]{BOSS_C_MOV,3,BOSS_C_ATK12,0,  BOSS_C_MOV,0,BOSS_C_ATK1,0,  BOSS_C_MOV,4,BOSS_C_ATK4,0,  BOSS_C_MOV,7,BOSS_C_ATK1,0,  BOSS_C_MOV,9,BOSS_C_ATK12,0,  BOSS_C_MOV,10,BOSS_C_ATK12,0,  BOSS_C_MOV,8,BOSS_C_ATK1,0,  BOSS_C_MOV,2,BOSS_C_ATK3,0,  BOSS_C_MOV,5,BOSS_C_ATK11,0,  BOSS_C_MOV,1,BOSS_C_ATK4,0,  BOSS_C_MOV,3,BOSS_C_ATK5,0,  BOSS_C_MOV,12,BOSS_C_ATK3,0,BOSS_C_ATK5,0,  BOSS_C_MOV,11,BOSS_C_ATK1,0,  BOSS_C_MOV,7,BOSS_C_ATK3,0,  BOSS_C_MOV,8,BOSS_C_ATK3,0,  BOSS_C_MOV,10,BOSS_C_ATK5,0,  BOSS_C_MOV,9,BOSS_C_ATK12,0,  BOSS_C_MOV,10,BOSS_C_ATK9,0,  BOSS_C_MOV,7,BOSS_C_ATK4,0,  BOSS_C_MOV,11,BOSS_C_ATK5,0,  BOSS_C_END,0},
															new int[]{BOSS_C_MOV,5,BOSS_C_ATK14,0,  BOSS_C_MOV,0,BOSS_C_ATK4,0,  BOSS_C_MOV,2,BOSS_C_ATK15,0,  BOSS_C_MOV,11,BOSS_C_ATK13,0,  BOSS_C_MOV,4,BOSS_C_ATK4,0,  BOSS_C_MOV,5,BOSS_C_ATK14,0,  BOSS_C_MOV,6,BOSS_C_ATK16,0,  BOSS_C_MOV,8,BOSS_C_ATK10,0,  BOSS_C_MOV,10,BOSS_C_ATK16,0,  BOSS_C_MOV,13,BOSS_C_ATK15,0,  BOSS_C_MOV,2,BOSS_C_ATK16,0,  BOSS_C_MOV,4,BOSS_C_ATK14,0,  BOSS_C_MOV,0,BOSS_C_ATK14,0,  BOSS_C_MOV,5,BOSS_C_ATK10,0,  BOSS_C_MOV,10,BOSS_C_ATK14,0,  BOSS_C_MOV,9,BOSS_C_ATK16,0,  BOSS_C_MOV,8,BOSS_C_ATK4,0,  BOSS_C_MOV,12,BOSS_C_ATK13,0,  BOSS_C_MOV,7,BOSS_C_ATK16,0,  BOSS_C_MOV,6,BOSS_C_ATK14,0,  BOSS_C_MOV,13,BOSS_C_ATK13,0,  BOSS_C_MOV,5,BOSS_C_ATK15,0,  BOSS_C_MOV,2,BOSS_C_ATK16,0,  BOSS_C_MOV,11,BOSS_C_ATK13,0,BOSS_C_ATK4,0,  BOSS_C_MOV,3,BOSS_C_ATK15,0,  BOSS_C_MOV,1,BOSS_C_ATK15,0,  BOSS_C_END,0},
															new int[]{BOSS_C_MOV,3,BOSS_C_ATK0,0,  BOSS_C_MOV,1,BOSS_C_ATK2,0,  BOSS_C_MOV,5,BOSS_C_ATK2,0,  BOSS_C_MOV,3,BOSS_C_MOV,7,BOSS_C_ATK1,0,  BOSS_C_MOV,6,BOSS_C_ATK3,0,  BOSS_C_MOV,4,BOSS_C_ATK4,0,  BOSS_C_MOV,2,BOSS_C_ATK1,0,  BOSS_C_MOV,0,BOSS_C_ATK3,0,  BOSS_C_MOV,2,BOSS_C_ATK1,0,  BOSS_C_MOV,3,BOSS_C_ATK5,0,BOSS_C_ATK4,0,  BOSS_C_MOV,4,BOSS_C_ATK4,0,  BOSS_C_MOV,6,BOSS_C_ATK2,0,  BOSS_C_MOV,3,BOSS_C_MOV,8,BOSS_C_ATK1,0,  BOSS_C_MOV,0,BOSS_C_ATK2,0,  BOSS_C_MOV,3,BOSS_C_ATK1,0,  BOSS_C_MOV,2,BOSS_C_ATK0,0,  BOSS_C_MOV,4,BOSS_C_ATK0,0,  BOSS_C_END,0},
															new int[]{BOSS_C_MOV,2,BOSS_C_ATK12,0,  BOSS_C_MOV,3,BOSS_C_ATK16,0,  BOSS_C_MOV,1,BOSS_C_ATK16,0,  BOSS_C_MOV,0,BOSS_C_ATK13,0,  BOSS_C_MOV,4,BOSS_C_ATK8,0,  BOSS_C_MOV,5,BOSS_C_MOV,6,BOSS_C_ATK5,0,  BOSS_C_MOV,7,BOSS_C_MOV,8,BOSS_C_ATK13,0,  BOSS_C_MOV,9,BOSS_C_MOV,10,BOSS_C_ATK5,0,  BOSS_C_MOV,11,BOSS_C_MOV,12,BOSS_C_ATK15,0,  BOSS_C_MOV,13,BOSS_C_ATK9,0,  BOSS_C_MOV,14,BOSS_C_ATK12,0,  BOSS_C_MOV,15,BOSS_C_ATK8,0,  BOSS_C_MOV,16,BOSS_C_ATK4,0,BOSS_C_ATK5,0,  BOSS_C_MOV,0,BOSS_C_ATK8,0,  BOSS_C_MOV,2,BOSS_C_ATK16,0,  BOSS_C_MOV,1,BOSS_C_ATK9,0,  BOSS_C_MOV,3,BOSS_C_ATK9,0,  BOSS_C_MOV,4,BOSS_C_ATK7,0,  BOSS_C_MOV,2,BOSS_C_ATK8,0,  BOSS_C_MOV,0,BOSS_C_ATK7,0,  BOSS_C_MOV,17,BOSS_C_MOV,18,BOSS_C_ATK5,0,  BOSS_C_MOV,19,BOSS_C_MOV,20,BOSS_C_ATK13,0,  BOSS_C_MOV,21,BOSS_C_MOV,22,BOSS_C_ATK5,0,  BOSS_C_MOV,23,BOSS_C_MOV,24,BOSS_C_ATK15,0,  BOSS_C_MOV,25,BOSS_C_ATK9,0,  BOSS_C_MOV,26,BOSS_C_ATK16,0,  BOSS_C_MOV,27,BOSS_C_ATK8,0,  BOSS_C_MOV,28,BOSS_C_ATK4,0,BOSS_C_ATK5,0,  BOSS_C_END,0}
															};
		
		public const int V_HEX = 0;
		public const int V_LINE = 1;
		public const int V_DELTA = 2;
		public const int V_NULL = 3;
		public const int V_WEDGE = 4;
		
		
		public static void Log_E (string a) {
			if (((AppMain.Debug & 4)==0)) {
			}
		}

		// BOSS Effect
		private static void ALG_BOSS_EXPLOSION (int i,int ct,int sz,int pt,int sb_pt) {
			Set_OBJ_Param(nw_nm);
			
			Get_OBJ_Param(i);
			o_x+=(4000+(sz*8000));
			int s0,s1;
			if(sys_data[3]>=2)s1=2;
			else s1=0;
			if(o_pr[3]==0){
				o_pr[9]=0;
				if((o_f&65536)==0){
					GameSystem.bs_d_flag|=GameSystem.bs_type;
				}
			}
			
			if(o_pr[3]<(ct*0.3)){
				if(o_pr[3]>(ct*0.2))o_pr[9]+=(rand(5)-2);
				for(s0=0;s0<(6+rand(4));s0++)if(Get_OBJ3(0,4)!=0xffff){
					get_x=o_x;
					get_y=o_y;
					get_pr[1]=4;
					get_pr[2]=BOSS_C_ATK14;
					get_pr[8]=96+o_pr[9];
					get_pr[6]=(3+rand(3));
					get_pr[3]=(get_pr[8]+rand(25)-BOSS_C_ATK10)&127;
					get_pr[4]=(BOSS_C_ATK14+rand(4));
					get_pr[5]=(2+rand(6));
					Set_G_OBJ_Param(get_nm);
				}
			}
			if(((o_pr[3]>(ct*0.2))&&(o_pr[3]<=(ct*0.8)))){
				if((o_pr[3]%BOSS_C_ATK8)==5)AppMain.snd_set(BOSS_C_ATK8);
				for(s0=0;s0<(5+s1);s0++){
					if(Get_OBJ(0,4)!=0xffff){
						get_x=o_x+(rand_nextInt()%8000);
						get_y=o_y+(rand_nextInt()%8000);
						get_pr[0]=(s0&1);get_pr[1]=0;
						get_pr_ex[0]=get_pr_ex[1]=stage_tbl.Exp[get_pr[0]];
						Set_G_OBJ_Param(get_nm);
					}
				}
			}
			if(o_pr[3]==(ct*0.25)){
				if(AppMain.scr_g_var[8]>1)startTimer(200);
				AppMain.snd_set(7);
				if(sz==0)Shock_wave(nw_nm,70,0xffffff);
				else Shock_wave(nw_nm,90,0xffffff);
			}
			if(((((o_pr[3]>=(ct*0.25))&&(o_pr[3]<=(ct*0.7)))&&((o_pr[3]%BOSS_C_ATK8)==5)))){
				if(AppMain.scr_g_var[8]>1)startTimer(100);
				AppMain.snd_set(7);
				int t,u;
				t=o_x;u=o_y;
				o_x+=(rand_nextInt()%6000);
				o_y+=(rand_nextInt()%6000);
				if(sz==0)Shock_wave(nw_nm,(30+rand(BOSS_C_ATK13)),0xffffff);
				else Shock_wave(nw_nm,(50+rand(BOSS_C_ATK18)),0xffffff);
				o_x=t;o_y=u;
			}
			if(o_pr[3]==(ct*0.8)){
				if(AppMain.scr_g_var[8]>1)startTimer(200);
				AppMain.snd_set(7);
				if(sz==0)Shock_wave(nw_nm,90,0xffffff);
				else Shock_wave(nw_nm,120,0xffffff);
			}
			if(o_pr[3]>(ct*0.6)){
				o_y+=((int)(o_pr[3]-(ct*0.6)))*160;
			}
			
			o_x-=(4000+(sz*8000));
			
			if(o_pr[3]<=(ct*0.8)){
				s0=0;
				if(((o_pr[3]>(ct*0.4))&&(o_pr[3]<(ct*0.6)))){
					s0=rand(1500);
				}
			}
			else{
				if(sb_pt!=-2)GameSystem.stoper=0;
			}
			o_pr[3]++;
			if(o_pr[3]==ct){
				o_f=0;
			}
			
			Set_OBJ_Param(i);
		}

		/// <summary>
		/// Runs before the kill check each frame. GameSystem.bs_timer is cleared once the boss has
		/// no HP and otherwise counts down by one per frame; when it drops below zero the boss's HP
		/// is forced to zero, flag 0x80000 is set, the death counter o_pr[3] restarts and a stage
		/// boss's music stops.
		/// </summary>
		private static void ALG_BOSS_DAMAGE (int i) {
			if((o_h==0)){
				GameSystem.bs_timer=0;
			}
			else{
				GameSystem.bs_timer--;
				if(GameSystem.bs_timer<0){
					GameSystem.bs_timer=0;
					o_h=0;
					o_f|=0x80000;
					o_pr[3]=0;
					if(GameSystem.stage_boss==1){
						AppMain.bgm_stop();
						AppMain.s_f2=0;
					}
				}
				try{
					if(o_h<(o_hm/2)){
						// Below half HP the boss sheds 1 + rand(6 - 6*o_h/(o_hm/2)) debris pieces
						// a frame, more as HP falls: with o_hm 8000 and o_h 1000 the quotient is
						// 1, giving 1 + rand(5), so 1 to 5 pieces.
						for(int x=0;x<(1+rand(6-((6*o_h)/((o_hm/2)))));x++)if(Get_OBJ3(0,4)!=0xffff){
							get_x=(o_x+rand(8001)-4000);
							get_y=(o_y+rand(8001)-4000);
							get_pr[1]=4;
							get_pr[2]=9;
							get_pr[6]=(3+rand(3));
							get_pr[3]=rand(128);
							get_pr[4]=(BOSS_C_ATK10+rand(4));
							get_pr[5]=(2+rand(4));
							Set_G_OBJ_Param(get_nm);
						}
					}
				} catch(System.Exception){
					// Any exception thrown while spawning debris is caught here, and only a sound
					// plays in its place.
					AppMain.snd_set(BOSS_C_ATK9);
				}
			}
		}
		
		/// <summary>
		/// Plans a move to (x, y) on each axis separately. For x it counts k, the frames whose
		/// speed grows by p until the distance covered passes the midpoint, and stores k in both
		/// halves of o_pr[6] (low half for accelerating, high half for braking), with speed o_pr[5]
		/// at 0 and step o_pr[4] at p; y uses o_pr[9], o_pr[8] and o_pr[7] the same way. Example:
		/// from o_x 0 to x 110000 with p 500, the distance after k frames is 250*k*(k+1), which
		/// first passes 54750 at k 15.
		/// </summary>
		private static void ALG_SUB_MOVE_SET (int i,int x,int y,int p,int q,int v) {
			// A zero step would keep the counting loop from ever ending, so it is raised to one; q
			// is treated the same below.
			if(p==0)p+=1;
			o_pr[BOSS_C_ATK8]=x;
			// For v 131104 this gives 32 in o_pr[12], the facing target OBJ_ALG_BOSS_TASK turns
			// toward, and 2 in o_pr[13], the extra turn passes per frame.
			o_pr[BOSS_C_ATK10]=(v&65535);
			o_pr[BOSS_C_ATK11]=((v>>BOSS_C_ATK14)&65535);
			int k=0,z;
			int b=0;
			z=o_x;
			// The direction is fixed by where the object starts; each branch keeps adding a
			// growing step b until z crosses the midpoint offset by half a step.
			if(o_pr[BOSS_C_ATK8]>o_x)while(true){
				if((((o_x+o_pr[BOSS_C_ATK8])/2)-p/2)<z)
					break;
				b+=p;z+=b;k++;
			} else while(true){
				if((((o_x+o_pr[BOSS_C_ATK8])/2)+p/2)>z)
					break;
				b+=p;z-=b;k++;
			}
			// For a zero-length move the first test already breaks, so k is 0 and ALG_SUB_MOVE
			// snaps to the target on its first frame.
			o_pr[6]=(k+(k<<BOSS_C_ATK14));
			o_pr[5]=0;
			o_pr[4]=p;
			if(q==0)q+=1;
			o_pr[BOSS_C_ATK9]=y;
			k=0;b=0;
			z=o_y;
			if(o_pr[BOSS_C_ATK9]>o_y)while(true){
				if((((o_y+o_pr[BOSS_C_ATK9])/2)-q/2)<z)
					break;
				b+=q;z+=b;k++;
			} else while(true){
				if((((o_y+o_pr[BOSS_C_ATK9])/2)+q/2)>z)
					break;
				b+=q;z-=b;k++;
			}
			o_pr[9]=(k+(k<<BOSS_C_ATK14));
			o_pr[8]=0;
			o_pr[7]=q;
		}

		/// <summary>
		/// Advances the plan from ALG_SUB_MOVE_SET by one frame and returns true once both axes sit
		/// exactly on the target. While the low half of an axis count is nonzero, speed rises by
		/// the step before moving; then the high half counts braking frames, in which speed falls
		/// before moving. The direction is checked against the target every frame, so an overshoot
		/// is walked back, and once both halves are spent the position snaps to the target.
		/// </summary>
		private static bool ALG_SUB_MOVE (int i) {
			if((o_pr[6]&65535)!=0){
				o_pr[5]+=o_pr[4];
				if(o_pr[BOSS_C_ATK8]>o_x)o_x+=o_pr[5];
				else o_x-=o_pr[5];
				o_pr[6]=((o_pr[6]&(~0xffff))|((o_pr[6]&65535)-1));
				// Adding the step once more here makes the first braking frame, which subtracts a
				// step, move at the same peak speed as the last accelerating frame, so braking
				// mirrors acceleration.
				if((o_pr[6]&65535)==0)o_pr[5]+=o_pr[4];
			}
			else if(((o_pr[6]>>BOSS_C_ATK14)!=0)){
				o_pr[5]-=o_pr[4];
				if(o_pr[BOSS_C_ATK8]>o_x)o_x+=o_pr[5];
				else o_x-=o_pr[5];
				o_pr[6]=((((o_pr[6]&65535))|(((o_pr[6]>>BOSS_C_ATK14)-1)<<BOSS_C_ATK14)));
			}
			else{o_x=o_pr[BOSS_C_ATK8];}
			if((o_pr[9]&65535)!=0){
				o_pr[8]+=o_pr[7];
				if(o_pr[BOSS_C_ATK9]>o_y)o_y+=o_pr[8];
				else o_y-=o_pr[8];
				o_pr[9]=((o_pr[9]&(~0xffff))|((o_pr[9]&65535)-1));
				if((o_pr[9]&65535)==0)o_pr[8]+=o_pr[7];
			}
			else if(((o_pr[9]>>BOSS_C_ATK14)!=0)){
				o_pr[8]-=o_pr[7];
				if(o_pr[BOSS_C_ATK9]>o_y)o_y+=o_pr[8];
				else o_y-=o_pr[8];
				o_pr[9]=((((o_pr[9]&65535))|(((o_pr[9]>>BOSS_C_ATK14)-1)<<BOSS_C_ATK14)));
			}
			else{o_y=o_pr[BOSS_C_ATK9];}

			if(o_x==o_pr[BOSS_C_ATK8]&&o_y==o_pr[BOSS_C_ATK9])return true;
			else return false;
		}
		
		
		/// <summary>
		/// Loads the script pair at o_pr[2] for BOSS_TYPE, sets the state o_pr[0] to its command
		/// with o_pr[1] restarted as the state's tick counter, and advances o_pr[2]. Each attack
		/// state handled in OBJ_ALG_BOSS_TASK calls this on its last tick, and a finished move
		/// calls it too.
		/// </summary>
		private static void ALG_BOSS_ACTION_SUB (int i) {
			switch(BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)]){
			case BOSS_C_MOV:
				int mu=BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)+1];
				// Every scripted move uses a step of 500 on both axes.
				ALG_SUB_MOVE_SET(i,BOSS_MOVE_TBL[BOSS_TYPE][(mu*3)],BOSS_MOVE_TBL[BOSS_TYPE][(mu*3)+1],500,500,BOSS_MOVE_TBL[BOSS_TYPE][(mu*3)+2]);
				o_pr[0]=BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)];
				o_pr[1]=0;
				break;
			case BOSS_C_ATK0:
			case BOSS_C_ATK1:
			case BOSS_C_ATK2:
			case BOSS_C_ATK3:
			case BOSS_C_ATK4:
			case BOSS_C_ATK5:
			case BOSS_C_ATK6:
			case BOSS_C_ATK7:
			case BOSS_C_ATK8:
			case BOSS_C_ATK9:
			case BOSS_C_ATK10:
			case BOSS_C_ATK11:
			case BOSS_C_ATK12:
			case BOSS_C_ATK13:
			case BOSS_C_ATK14:
			case BOSS_C_ATK15:
			case BOSS_C_ATK16:
			case BOSS_C_ATK17:
			case BOSS_C_ATK18:
			case BOSS_C_ATK19:
				o_pr[0]=BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)];
				o_pr[1]=0;
				// Clears o_pr[6], the packed x move counter, and stores the argument in o_pr[4];
				// several attacks later overwrite o_pr[4] with an aim angle.
				o_pr[6]=0;
				o_pr[4]=BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)+1];
				break;
			}
			o_pr[2]++;
			// Checking the next pair rather than the one just run means an end marker is never
			// executed: the command after the last real pair is the row's first.
			if(BOSS_ACTION_TBL[BOSS_TYPE][(o_pr[2]*2)]==BOSS_C_END)o_pr[2]=0;
		}
		
		/// <summary>
		/// Per-frame task for a boss of type t. It loads the object, runs the damage timer, takes
		/// the joint set and score value from BOSS_TBL, and lets M_B_Re_OBJ_KILL_BS play the death
		/// sequence once HP is gone. While alive it builds joints on its first frame, runs the
		/// state in o_pr[0] (0 spawns bits, 128 slides in, BOSS_C_MOV moves, attack codes fire),
		/// turns its facing, checks hits, handles joint-driven destruction, animates joint vectors
		/// and draws, then writes everything back.
		/// </summary>
		public static void OBJ_ALG_BOSS_TASK(int i,int t) {
			// Helpers such as ALG_BOSS_ACTION_SUB read BOSS_TYPE rather than taking it as a
			// parameter, so it must be set before any of them run this frame.
			BOSS_TYPE=t;
			Get_OBJ_Param(i);
			ALG_BOSS_DAMAGE(i);
			JOP_NM=BOSS_TBL[BOSS_TYPE][(4)];
			BASE_SCORE=BOSS_TBL[BOSS_TYPE][(8)];
			
			// BOSS_TBL columns 5, 6 and 7 become the explosion size, the death sequence length in
			// frames and the value that decides whether GameSystem.stoper is cleared; a false
			// result means the boss is dying, so only the write-back is needed.
			if ((M_B_Re_OBJ_KILL_BS(i,BOSS_TBL[BOSS_TYPE][(5)],BOSS_TBL[BOSS_TYPE][(6)],BOSS_TBL[BOSS_TYPE][(7)])==false)) {
				Set_OBJ_Param(i);
			} else {
				int s0,s1,s2,s3,s4;
				// Get_Joint_OBJ sets bit 0 of o_pr_ex[7], so joints are built once; if no storage
				// is available the frame ends early and the next frame tries again.
				if((o_pr_ex[7]&1)==0){
					if(Get_Joint_OBJ(nw_nm,JOP_NM,stage_tbl.Joint_set_p[JOP_NM][(0)])==false){
						Set_OBJ_Param(i);
						return;
					}
					Set_Joint_Vector(nw_nm,JOP_NM,0,(o_pr_ex[4]&65535));
					o_pr_ex[4]&=65535;
					// o_pr_ex[4] keeps the joint count in its low half and the score value in its
					// high half; every later use masks with 65535 to get the count back.
					o_pr_ex[4]|=(BASE_SCORE<<BOSS_C_ATK14);
					switch(BOSS_TYPE){
					case 2:
						// The high half of o_pr_ex[5] is the size used for hit checks and drawing:
						// 786444000 is 12000*65536 + 12000, giving a hit extent of
						// 12000*6000/10000 + 4000 = 11200 and a draw size of 20000. Type 2 gets
						// 8000 in each half.
						o_pr_ex[5]=524296000;
						break;
					default:
						o_pr_ex[5]=786444000;
						break;
					}
				}

				// ATK_LEVEL must be current before any attack or fallback shot of this frame reads
				// it.
				Chk_ATK_LEVEL();
				// o_pr_ex[3] is a running phase that falls by 6 of 128 steps each frame; the
				// orbiting bits add it to their own angle, so they circle the boss.
				o_pr_ex[3]-=6;
				o_pr_ex[3]&=127;
				switch(o_pr[0]){
				case 0:
					// When stage_type bit 16 is set no bits are spawned and the boss goes straight
					// to the entry slide.
					if((stage_tbl.stage_type[(stage),(0)]&BOSS_C_ATK14)!=0){
						o_pr[0]=128;
					} else {
						// Spawns BOSS_TBL column 0 bits spread evenly around the circle: with 3
						// bits, 128/3 is 42, giving start angles 0, 42 and 84. Each takes HP from
						// column 2, dh[1] from column 3 and orbit radius from column 1, its index
						// in get_pr[1], and 20000, 20000 and 25 as the sizes and value
						// OBJ_ALG_BOSS_BIT_TASK passes to its hit calls.
						for(s0=0;s0<BOSS_TBL[BOSS_TYPE][(0)];s0++){
							if(Get_OBJ3(8,80)!=0xffff){
								get_hm=get_h=BOSS_TBL[BOSS_TYPE][(2)];
								get_ad=300;
								get_dh[1]=BOSS_TBL[BOSS_TYPE][(3)];
								get_pr[0]=0;
								get_pr[1]=s0;
								get_pr[2]=((128/BOSS_TBL[BOSS_TYPE][(0)])*s0)&127;
								get_pr[3]=BOSS_TBL[BOSS_TYPE][(1)];
								get_pr[4]=20000;
								get_pr[5]=20000;
								get_pr[6]=25;
								Set_G_OBJ_Param(get_nm);
							}
						}
						// o_pr_ex[0] and o_pr[12] both start at 96, so the boss faces, and aims to
						// keep facing, angle 96, which points toward smaller x.
						o_pr[0]=128;
						o_pr_ex[0]=80;
						o_pr[BOSS_C_ATK10]=96;
					}
					break;
				case 128:
					// During the entry slide x falls by 600 times the remaining count, so the boss
					// slows to a stop; with o_pr[1] at 10 it travels 600*(10+9+...+1) = 33000
					// before the script starts.
					o_x-=(o_pr[1]*600);
					o_pr[1]--;
					if(o_pr[1]==0){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_MOV:
					// The tick counter only counts while moving; ALG_BOSS_ACTION_SUB restarts it
					// when the move ends.
					if(ALG_SUB_MOVE(i))ALG_BOSS_ACTION_SUB(i);
					else o_pr[1]++;
					break;
				case BOSS_C_ATK0:
					// Aims once at tick 0 and keeps the angle in o_pr[4], so the 3-way burst at
					// tick 8 and the 5-way bursts at ticks 16 and 24 all fire, 3 steps apart, at
					// where the target stood when the attack began; the state ends at tick 48.
					if(o_pr[1]==0){
						o_pr[4]=Eb_s(o_x,o_y,m_ship_x,m_ship_y);
					}
					if(o_pr[1]==8){
						AppMain.snd_set(6);
						for(s0=0;s0<3;s0++){
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=6;
								get_x=o_x;get_y=o_y;
								get_pr[0]=(o_pr[4]+((-1+s0)*3))&127;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					if((o_pr[1]==BOSS_C_ATK14||o_pr[1]==24)){
						AppMain.snd_set(6);
						for(s0=0;s0<5;s0++){
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=6;
								get_x=o_x;get_y=o_y;
								get_pr[0]=(o_pr[4]+((-2+s0)*3))&127;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					o_pr[1]++;
					if(o_pr[1]==48){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK1:
					if((o_pr[1]>=4)&&(o_pr[1]<28)){
						AppMain.snd_set(BOSS_C_ATK9);
						if(Kick_ATTACK_Joint_OBJ(2,2,2,ATK_LEVEL,((o_pr[1]-4)*6)&127)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[1]++;
					if(o_pr[1]==45){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK2:
					if(o_pr[1]==8){
						AppMain.snd_set(8);
						if(Kick_ATTACK_Joint_OBJ(1,5,BOSS_C_ATK14,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[1]+=(1);
					if(o_pr[1]==BOSS_C_ATK18){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK3:
					if(o_pr[1]==6){
						AppMain.snd_set(9);
						if(Kick_ATTACK_Joint_OBJ(2,2,5,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[1]+=(1);
					if(o_pr[1]==BOSS_C_ATK14){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK4:
					o_pr[1]++;
					// Fires at tick 8 and again at tick 13; the second volley needs difficulty
					// sys_data[1] of 1 or more, or stage_type bit 0 clear. Because o_pr[1] is
					// raised first, these ticks count from 1. The state ends once the tick reaches
					// 21.
					if(o_pr[1]==8||(o_pr[1]==BOSS_C_ATK11&&(sys_data[1]>=1||((stage_tbl.stage_type[(stage),(0)]&1)==0)))){
						AppMain.snd_set(8);
						if(Get_OBJ(8,26)!=0xffff){
							get_y=o_y+1000;
							// Eb_s below 64 means the target lies toward larger x (or straight
							// toward smaller y); the object is then placed on the smaller-x side,
							// pushed (tick-8)*1000 out: 0 at tick 8, 5000 at tick 13. Its
							// direction value is also stored, shifted left by 5, in get_pr_ex[2].
							if(Eb_s(o_x,o_y,m_ship_x,m_ship_y)<64){
								get_x=o_x-((o_pr[1]-8)*1000);
								get_pr[4]=48;
							} else {
								get_x=o_x+((o_pr[1]-8)*1000);
								get_pr[4]=112;
							}
							get_h=200;
							get_pr[3]=3;
							get_pr[7]=0;
							get_pr_ex[2]=(get_pr[4]<<5);
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ(8,26)!=0xffff){
							get_y=o_y-1000;
							if(Eb_s(o_x,o_y,m_ship_x,m_ship_y)<64){
								get_x=o_x-((o_pr[1]-8)*1000);
								get_pr[4]=BOSS_C_ATK14;
							} else {
								get_x=o_x+((o_pr[1]-8)*1000);
								get_pr[4]=80;
							}
							get_h=200;
							get_pr[3]=3;
							get_pr[7]=0;
							get_pr_ex[2]=(get_pr[4]<<5);
							Set_G_OBJ_Param(get_nm);
						}
					}
					if(o_pr[1]>=BOSS_C_ATK19){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK5:
					if(o_pr[1]==6){
						AppMain.snd_set(6);
						for(s0=0;s0<BOSS_C_ATK14;s0++){
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=4;
								get_x=o_x;get_y=o_y;
								// A ring of 16 shots 8 steps apart. o_pr[2] has already moved past
								// this command, so odd positions turn the ring by 4, half a gap,
								// and back-to-back rings interleave.
								get_pr[0]=((o_pr[2]&1)*4+(s0*8))&127;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					o_pr[1]++;
					if(o_pr[1]==BOSS_C_ATK10){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK6:
					o_pr[1]++;
					// Same timing as BOSS_C_ATK4, but each volley is a request to a joint on any
					// line (15) with type 4; BOSS_C_ATK7 and BOSS_C_ATK8 differ only in the attack
					// value passed.
					if(o_pr[1]==8||(o_pr[1]==BOSS_C_ATK11&&(sys_data[1]>=1||((stage_tbl.stage_type[(stage),(0)]&1)==0)))){
						AppMain.snd_set(8);
						if(Kick_ATTACK_Joint_OBJ(BOSS_C_ATK13,4,BOSS_C_ATK16,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					if(o_pr[1]>=BOSS_C_ATK19){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK7:
					o_pr[1]++;
					if(o_pr[1]==8||(o_pr[1]==BOSS_C_ATK11&&(sys_data[1]>=1||((stage_tbl.stage_type[(stage),(0)]&1)==0)))){
						AppMain.snd_set(8);
						if(Kick_ATTACK_Joint_OBJ(BOSS_C_ATK13,4,BOSS_C_ATK15,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					if(o_pr[1]>=BOSS_C_ATK19){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK8:
					o_pr[1]++;
					if(o_pr[1]==8||(o_pr[1]==BOSS_C_ATK11&&(sys_data[1]>=1||((stage_tbl.stage_type[(stage),(0)]&1)==0)))){
						AppMain.snd_set(8);
						if(Kick_ATTACK_Joint_OBJ(BOSS_C_ATK13,4,BOSS_C_ATK17,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					if(o_pr[1]>=BOSS_C_ATK19){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK9:
					o_pr[1]++;
					if(o_pr[1]==8||(o_pr[1]==BOSS_C_ATK11&&(sys_data[1]>=1||((stage_tbl.stage_type[(stage),(0)]&1)==0)))){
						AppMain.snd_set(8);
						// Same timing and side choice as BOSS_C_ATK4 with a different object kind;
						// both objects start 1000 along y from the boss and differ in get_pr[8] (6
						// and 7).
						if(Get_OBJ3(8,40)!=0xffff){
							get_y=o_y+1000;
							if(Eb_s(o_x,o_y,m_ship_x,m_ship_y)<64){
								get_x=o_x-((o_pr[1]-8)*1000);
								get_pr[4]=48;
							} else {
								get_x=o_x+((o_pr[1]-8)*1000);
								get_pr[4]=112;
							}
							get_h=300;
							get_ad=250;
							get_pr[8]=6;
							get_pr[9]=BOSS_C_ATK13;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ3(8,40)!=0xffff){
							get_y=o_y+1000;
							if(Eb_s(o_x,o_y,m_ship_x,m_ship_y)<64){
								get_x=o_x-((o_pr[1]-8)*1000);
								get_pr[4]=BOSS_C_ATK14;
							} else {
								get_x=o_x+((o_pr[1]-8)*1000);
								get_pr[4]=80;
							}
							get_h=300;
							get_ad=250;
							get_pr[8]=7;
							get_pr[9]=BOSS_C_ATK13;
							Set_G_OBJ_Param(get_nm);
						}
					}
					if(o_pr[1]>=BOSS_C_ATK19){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK10:
					for(s0=0;s0<2;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xff00ff);
					if((o_pr[1]>=BOSS_C_ATK8&&o_pr[1]<=100&&(o_pr[1]%30)==0)){
						AppMain.snd_set(BOSS_C_ATK9);
						if(Get_OBJ(8,32)!=0xffff){
							get_y=-48000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=60);get_pr[BOSS_C_ATK9]=(s);
							Set_G_OBJ_Param(get_nm);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
						}
						if(Get_OBJ(8,32)!=0xffff){
							get_y=-72000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=60);get_pr[BOSS_C_ATK9]=(s);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ(8,32)!=0xffff){
							get_y=-96000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=60);get_pr[BOSS_C_ATK9]=(s);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							Set_G_OBJ_Param(get_nm);
						}
					}
					if((o_pr[1]>=BOSS_C_ATK8&&o_pr[1]<=100&&(o_pr[1]%30)==BOSS_C_ATK13)){
						AppMain.snd_set(BOSS_C_ATK9);
						for(s0=0;s0<2;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xff00ff);
						if(Get_OBJ(8,33)!=0xffff){
							get_y=48000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=4);get_pr[BOSS_C_ATK9]=(s);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ(8,33)!=0xffff){
							get_y=72000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=4);get_pr[BOSS_C_ATK9]=(s);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ(8,33)!=0xffff){
							get_y=96000;get_x=180000;get_h=300;get_ad=200;get_dh[1]=0;
							int s;get_pr[2]=(s=4);get_pr[BOSS_C_ATK9]=(s);
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500+BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							if(SpriteSystem.spr_get(0,5,0,360+o_x/500,240+o_y/500,4,360+get_x/500,240+get_y/500-BOSS_C_ATK18,0,0xff00ff)==-1)SPR_GET_RET=false;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_pr[1]++;
					if(o_pr[1]==120){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK11:
					if(o_pr[1]==8||o_pr[1]==BOSS_C_ATK12||o_pr[1]==BOSS_C_ATK18){
						AppMain.snd_set(8);
						// Fires at ticks 8, 14 and 20, where s3 is 0, 12 and 24, so each volley's
						// shots leave further from the facing o_pr_ex[0]. One pair starts 16000
						// either side in y, the other 5000 along x and 11000 either side in y.
						s3=(o_pr[1]-8)*2;
						if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
							get_h=500;
							get_pr[0]=((o_pr_ex[0]+4)-s3)&127;
							get_pr[1]=2;
							get_pr[8]=1;
							// On difficulty 1 or more with HP under half, each shot's get_pr[4]
							// becomes 1 or -1, opposite for the two sides.
							if((sys_data[1]>=1&&o_h<(o_hm/2)))get_pr[4]=1;
							get_x=o_x;get_y=o_y+16000;
							get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
							get_h=500;
							get_pr[0]=((o_pr_ex[0]-4)+s3)&127;
							get_pr[1]=2;
							get_pr[8]=1;
							if((sys_data[1]>=1&&o_h<(o_hm/2)))get_pr[4]=-1;
							get_x=o_x;get_y=o_y-16000;
							get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
							get_h=500;
							get_pr[0]=((o_pr_ex[0]+4)-s3)&127;
							get_pr[1]=2;
							get_pr[8]=1;
							if((sys_data[1]>=1&&o_h<(o_hm/2)))get_pr[4]=1;
							get_x=o_x+5000;get_y=o_y+11000;
							get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
							Set_G_OBJ_Param(get_nm);
						}
						if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
							get_h=500;
							get_pr[0]=((o_pr_ex[0]-4)+s3)&127;
							get_pr[1]=2;
							get_pr[8]=1;
							if((sys_data[1]>=1&&o_h<(o_hm/2)))get_pr[4]=-1;
							get_x=o_x+5000;get_y=o_y-11000;
							get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_pr[1]++;
					if(o_pr[1]==28){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK12:
					if(o_pr[1]==8){
						AppMain.snd_set(8);
						// Aims once at tick 8 and fires three rounds of four shots at that angle
						// minus and plus 4*s1, so 12 shots fan out 0, 4 and 8 steps either side;
						// the state ends at tick 20.
						s0=Eb_s(o_x,o_y,m_ship_x,m_ship_y);
						for(s1=0;s1<3;s1++){
							if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
								get_h=500;
								get_pr[0]=(s0-(s1*4))&127;
								get_pr[1]=2;
								get_pr[8]=1;
								get_x=o_x;get_y=o_y+16000;
								get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
								get_h=500;
								get_pr[0]=(s0+(s1*4))&127;
								get_pr[1]=2;
								get_pr[8]=1;
								get_x=o_x;get_y=o_y-16000;
								get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
								get_h=500;
								get_pr[0]=(s0-(s1*4))&127;
								get_pr[1]=2;
								get_pr[8]=1;
								get_x=o_x+5000;get_y=o_y+11000;
								get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(8,BOSS_C_ATK19)!=0xffff){
								get_h=500;
								get_pr[0]=(s0+(s1*4))&127;
								get_pr[1]=2;
								get_pr[8]=1;
								get_x=o_x+5000;get_y=o_y-11000;
								get_pr_ex[2]=((get_pr[0]+64)&127)<<5;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					o_pr[1]+=(1);
					if(o_pr[1]==BOSS_C_ATK18){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK13:
					o_pr[1]++;
					if((o_pr[1]==24||o_pr[1]==32||o_pr[1]==40)){
						AppMain.snd_set(BOSS_C_ATK8);
						if(Kick_ATTACK_Joint_OBJ(0,4,BOSS_C_ATK9,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					if(o_pr[1]>=48){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK14:
					// y is moved by -2000 for this state and put back below, so shots start 2000
					// off centre while the stored position is unchanged.
					o_y-=2000;
					if(o_pr[1]==8){
						o_pr[4]=Eb_s(o_x,o_y,m_ship_x,m_ship_y);
					}
					// Aims at tick 8, then on each even tick from 8 to 24, nine in all, fires one
					// shot within 5 steps of that angle (rand(11) - 5).
					if(((o_pr[1]>=8&&o_pr[1]<=24)&&(o_pr[1]&1)==0)){
						AppMain.snd_set(BOSS_C_ATK8);
						if(Get_OBJ3(0,34)!=0xffff){
							get_pr[4]=5;
							get_x=o_x;get_y=o_y;
							get_pr[0]=(o_pr[4]+rand(BOSS_C_ATK9)-5)&127;
							get_pr[BOSS_C_ATK8]=1;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_y+=2000;
					o_pr[1]++;
					if(o_pr[1]==32){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK15:
					if(o_pr[1]==8){
						AppMain.snd_set(9);
						// One full ring of 16 shots 8 steps apart at tick 8; BOSS_C_ATK16 below
						// instead requests any line with type 2 at tick 6. Both end at tick 16.
						for(s0=0;s0<BOSS_C_ATK14;s0++){
							if(Get_OBJ3(0,34)!=0xffff){
								get_pr[4]=4;
								get_x=o_x;get_y=o_y;
								get_pr[0]=((s0*8))&127;
								get_pr[BOSS_C_ATK8]=1;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					o_pr[1]+=(1);
					if(o_pr[1]==BOSS_C_ATK14){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				case BOSS_C_ATK16:
					if(o_pr[1]==6){
						AppMain.snd_set(9);
						if(Kick_ATTACK_Joint_OBJ(BOSS_C_ATK13,2,3,ATK_LEVEL,0)==false){
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[1]+=(1);
					if(o_pr[1]==BOSS_C_ATK14){
						ALG_BOSS_ACTION_SUB(i);
					}
					break;
				}
				// Turns the facing o_pr_ex[0] toward o_pr[12] by one step per pass, o_pr[13]+1
				// passes a frame, always the short way round the 128-step circle. Comparing 256 +
				// facing - target with 192 and 320 tests whether the gap exceeds a half turn of
				// 64. Example: facing 10, target 100 gives 166, below 192, so it steps down
				// through 0 and 127, 38 steps instead of 90 up.
				s4=o_pr[BOSS_C_ATK10]&127;
				for(s0=0;s0<=(o_pr[BOSS_C_ATK11]-(0));s0++){
					s3=o_pr_ex[0];
					if(o_pr_ex[0]<s4){
						if((256+o_pr_ex[0]-s4)>320||(256+o_pr_ex[0]-s4)<192)o_pr_ex[0]-=1;
						else if(((256+o_pr_ex[0]-s4)==320||(256+o_pr_ex[0]-s4)==192)){
							if((o_st[6]&65536)!=0)o_pr_ex[0]+=1;
							else o_pr_ex[0]-=1;
						}
						else o_pr_ex[0]+=1;
					} else if(o_pr_ex[0]>s4){
						if((256+o_pr_ex[0]-s4)>320||(256+o_pr_ex[0]-s4)<192)o_pr_ex[0]+=1;
						else if(((256+o_pr_ex[0]-s4)==320||(256+o_pr_ex[0]-s4)==192)){
							if((o_st[6]&65536)!=0)o_pr_ex[0]+=1;
							else o_pr_ex[0]-=1;
						}
						else o_pr_ex[0]-=1;
					}
					o_pr_ex[0]=(o_pr_ex[0])&127;
					// Records in o_st[6] bit 16 whether this step went up or down, counting a wrap
					// from 127 to 0 as up and from 0 to 127 as down, so a half-turn tie keeps
					// turning the same way.
					if(o_pr_ex[0]<s3)o_st[6]&=~65536;
					else o_st[6]|=65536;
					if(o_pr_ex[0]==0&&s3==127)o_st[6]|=65536;
					if(o_pr_ex[0]==127&&s3==0)o_st[6]&=~65536;
				}
				// Hit extent from the high half of o_pr_ex[5], scaled by 0.6 and widened by 4000.
				s4=((o_pr_ex[5]>>BOSS_C_ATK14)&65535)*6000/10000;
				Hchk_OBJ(s4+4000,s4+4000,BASE_SCORE);
				Ene_c2(BASE_SCORE,s4,s4);
				if((o_f&65536)!=0){
					o_pr[3]=0;
					if(GameSystem.stage_boss==1){
						AppMain.bgm_stop();
						AppMain.s_f2=0;
					}
				}
				// May force HP to zero when too few joints survive, and the kill check then starts
				// the death sequence on the next frame.
				SELF_EXP_PRC_BS(i);
				for(s3=0;s3<(o_pr_ex[4]&65535);s3++){
					// Each joint's first vector value is its base from Joint_vector plus V_MOVE at
					// a phase offset by the joint's index, so the joints ripple one entry apart;
					// o_pr[14] rises every frame, moving the wave one entry every two frames. The
					// values live in O_mem and are saved with the boss by Set_OBJ_Param.
					O_mem[(64+(stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][(s3*3)]*2))]=stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][(s3*3)+1]+V_MOVE[((o_pr[BOSS_C_ATK12]/2+s3)%BOSS_C_ATK14)];
				}
				o_pr[BOSS_C_ATK12]++;
				// Draw size is the high half of o_pr_ex[5] times 10000/6000, so 12000 becomes
				// 20000.
				M_B_Re_OBJ(i,((o_pr_ex[5]>>BOSS_C_ATK14)&65535)*10000/6000);
				// Clears the hit marker after drawing, so M_B_Re_OBJ's damage flash shows only on
				// the frame of a hit.
				o_hn=0;
				// Status_HP_Fit sets a countdown of 10 in o_pr[15] whenever the displayed HP
				// changes, so the bar shows for 10 frames after each change.
				if(Status_HP_Fit()||o_pr[BOSS_C_ATK13]>0){
					o_pr[BOSS_C_ATK13]--;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&65535,(o_dh[0]>>BOSS_C_ATK14)&65535);
				}
				Set_OBJ_Param(i);
			}
		}
		
		// BOSS SUB TASK
		public static void OBJ_ALG_BOSS_BIT_TASK(int i) {
			// Per-frame task for a bit orbiting its parent o_mn. The parent counts as alive only
			// while its flag bit 0 is set, its id still equals o_mid (so a reused slot is not
			// taken for the parent) and its HP is nonzero; otherwise the bit ends itself with a
			// shock wave.
			Get_OBJ_Param(i);
			int s0,s1,j;
			if(((GameSystem.Read_OBJ_f(o_mn)&1)!=0&&o_mid==GameSystem.Read_OBJ_id(o_mn)&&GameSystem.Read_OBJ_h(o_mn)!=0)){
				switch(o_pr[0]){
				case 0:
					// sin values are scaled by 1000 and index + 32 reads the cosine, so radius 30
					// at angle 0 puts the bit 30000 toward smaller y from the parent. As the
					// parent's phase falls by 6 a frame, the bit goes round about every 21 frames.
					o_x=GameSystem.Read_OBJ_x(o_mn)+(sin[(GameSystem.Read_OBJ_pr_ex(o_mn,3)+o_pr[2])&127]*o_pr[3]);
					o_y=GameSystem.Read_OBJ_y(o_mn)-(sin[(GameSystem.Read_OBJ_pr_ex(o_mn,3)+o_pr[2]+32)&127]*o_pr[3]);
					s1=o_h;
					// o_pr[4], o_pr[5] and o_pr[6] come from the spawn in OBJ_ALG_BOSS_TASK; the
					// HP saved in s1 shows whether this check did damage.
					Hchk_OBJ(o_pr[4],o_pr[5],o_pr[6]);
					Ene_c2(o_pr[6],o_pr[4]-4000,o_pr[5]-3000);
					
					o_pr_ex[0]+=7;
					o_pr_ex[0]&=127;
					
					// A hit this frame picks frames from 22, otherwise from 44; the spin
					// o_pr_ex[0] rises 7 a frame and (spin/2 + 6) % 11 picks one of 11 frames, so
					// spin 40 gives 26 % 11 = 4.
					if(s1!=o_h)SPR_GET_CV(i,5,22+((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					else SPR_GET_CV(i,5,44+((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					if(SPR_GET_RET){
						SpriteSystem.spr_sz[SpriteSystem.spe]=20000;
					}
					
					// Once the bit has flag 65536, its index o_pr[1], shifted into the top byte,
					// is ORed into the parent's o_pr_ex[7], whose low bit is the parent's
					// joints-built flag.
					if((o_f&65536)!=0){
						GameSystem.Write_OBJ_pr_ex(o_mn,7,GameSystem.Read_OBJ_pr_ex(o_mn,7)|o_pr[1]<<24);
					}
					break;
				default:
					break;
				}
			} else{
				// o_f 0 drops every flag, including bit 0, which the liveness checks test.
				o_f=0;Shock_wave(i,50,0xffffff);
			}
			o_hn=0;
			if(Status_HP_Fit()||o_pr[BOSS_C_ATK13]>0){
				o_pr[BOSS_C_ATK13]--;
				Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&65535,(o_dh[0]>>BOSS_C_ATK14)&65535);
			}
			Set_OBJ_Param(i);
		}
		
		
		/// <summary>
		/// Per-frame task for a small jointed enemy using joint set 6 and score value 20. In state
		/// 0 it flies along heading o_pr[2] while the speed o_pr[1] counts down to zero, in state 1
		/// it fires once according to o_pr[8], and in state 2 it curves away at rising speed until
		/// it leaves the ±190000 by ±140000 area, where it removes its joints and itself. Its aim
		/// o_pr[4] turns gradually toward the heading or the target.
		/// </summary>
		public static void OBJ_ALG_ZACO0_TASK(int i) {
			Get_OBJ_Param(i);
			
			JOP_NM=6;
			BASE_SCORE=BOSS_C_ATK18;
			
			// While dying, M_B_Re_OBJ_KILL plays a spinning fall and returns false.
			if ((M_B_Re_OBJ_KILL(i)==false)) {
				Set_OBJ_Param(i);
			} else {
				if((o_pr_ex[7]&1)==0){
					if(Get_Joint_OBJ(nw_nm,JOP_NM,stage_tbl.Joint_set_p[JOP_NM][(0)])==false){
						Set_OBJ_Param(i);
						return;
					}
					Set_Joint_Vector(nw_nm,JOP_NM,0,(o_pr_ex[4]&65535));
					o_pr_ex[4]&=65535;
					o_pr_ex[4]|=(BASE_SCORE<<BOSS_C_ATK14);
					// 3000 in both halves of o_pr_ex[5] gives a hit extent of 3000*0.6 + 4000 =
					// 5800 and a draw size of 5000.
					o_pr_ex[5]=196611000;
				}

				Chk_ATK_LEVEL();
				
				int s0,s1;
				// Type 3 tracks the target until state 2 (ATK-DASH); other types turn toward their
				// own heading. Halving maps both onto a 64-step circle.
				if((o_pr[8]!=3||(o_pr[8]==3&&o_pr[0]>1)))s0=o_pr[2]/2;
				else s0=Eb_s(o_x,o_y,m_ship_x,m_ship_y)/2;
				s0&=(~(~0<<(6)));
				o_pr[4]=o_pr[4]/2;
				int s2;
				// The turn runs on the 64-step circle: o_pr[4] is halved, moved one step per pass
				// (two passes on odd SYS_timer frames) and doubled back, which keeps it even on
				// the 128-step circle. The short-way rule matches the boss's, using 96 and 160
				// around 128, and o_pr[9] (0 or 0xff) keeps the last direction for exact half-turn
				// ties.
				for(int x=0;x<1+(SYS_timer&1);x++){
					s2=o_pr[4];
					if(o_pr[4]<s0){
						if((128+o_pr[4]-s0)>160||(128+o_pr[4]-s0)<96)o_pr[4]-=1;
						else if(((128+o_pr[4]-s0)==160||(128+o_pr[4]-s0)==96)){
							if(o_pr[9]==0xff)o_pr[4]+=1;
							else o_pr[4]-=1;
						}
						else o_pr[4]+=1;
					} else if(o_pr[4]>s0){
						if((128+o_pr[4]-s0)>160||(128+o_pr[4]-s0)<96)o_pr[4]+=1;
						else if(((128+o_pr[4]-s0)==160||(128+o_pr[4]-s0)==96)){
							if(o_pr[9]==0xff)o_pr[4]+=1;
							else o_pr[4]-=1;
						}
						else o_pr[4]-=1;
					}
					o_pr[4]=(o_pr[4]&63);
					if(o_pr[4]<s2)o_pr[9]=0;
					else o_pr[9]=0xff;
					if(o_pr[4]==0&&s2==63)o_pr[9]=0;
					if(o_pr[4]==63&&s2==0)o_pr[9]=0xff;
				}
				o_pr[4]=(o_pr[4]<<1);
				o_f|=512;

				switch(o_pr[0]){

				case 0:
					// The heading indexes sin unmasked here, so it must already be within 0 to
					// 128.
					o_x+=(sin[(o_pr[2])]*o_pr[1]);
					o_y-=(sin[((o_pr[2]+32)&127)]*o_pr[1]);
					o_pr[1]--;
					if(o_pr[1]==0){
						o_pr[0]+=(1);
					}
					break;
				case 1: // ATK-MOVE
					o_pr[1]++;
					// At tick 8 type 3 sends three shots along the turned aim o_pr[4] with
					// get_pr[4] 6, 7 and 8; type 1 does the same along the heading; type 0 fans
					// five shots from heading -2 to +2 with get_pr[4] 4, 5, 6, 5, 4. Other types
					// fire nothing. At tick 16 the counter restarts and the dash begins.
					if(o_pr[1]==8){
						if(o_pr[8]==3){
							AppMain.snd_set(BOSS_C_ATK8);
							for(int x=0;x<3;x++)if(Get_OBJ3(0,34)!=0xffff){
								get_pr[4]=6+x;
								get_x=o_x;get_y=o_y;
								get_pr[0]=o_pr[4];
								Set_G_OBJ_Param(get_nm);
							}
						} else if(o_pr[8]==1){
							AppMain.snd_set(BOSS_C_ATK8);
							for(int x=0;x<3;x++)if(Get_OBJ3(0,34)!=0xffff){
								get_pr[4]=6+x;
								get_x=o_x;get_y=o_y;
								get_pr[0]=o_pr[2];
								Set_G_OBJ_Param(get_nm);
							}
						} else if(o_pr[8]==0){
							AppMain.snd_set(6);
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=4;
								get_x=o_x;get_y=o_y;
								get_pr[0]=((o_pr[2]+2));
								get_pr[0]&=127;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=5;
								get_x=o_x;get_y=o_y;
								get_pr[0]=((o_pr[2]+1));
								get_pr[0]&=127;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=6;
								get_x=o_x;get_y=o_y;
								get_pr[0]=(o_pr[2]);
								get_pr[0]&=127;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=5;
								get_x=o_x;get_y=o_y;
								get_pr[0]=((o_pr[2]-1));
								get_pr[0]&=127;
								Set_G_OBJ_Param(get_nm);
							}
							if(Get_OBJ3(0,5)!=0xffff){
								get_pr[4]=4;
								get_x=o_x;get_y=o_y;
								get_pr[0]=((o_pr[2]-2));
								get_pr[0]&=127;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					if(o_pr[1]==BOSS_C_ATK14){
						o_pr[1]=0;
						o_pr[0]+=(1);
					}
					break;
				case 2: // ATK-DASH
					// The heading bends one step a frame, up when o_pr[5] is 0 and down otherwise,
					// while speed climbs from 0 to 24; the step is sin*speed/4, at most 6000 a
					// frame.
					if(o_pr[5]==0)o_pr[2]++;else o_pr[2]--;
					o_pr[2]&=127;
					o_x+=(sin[(o_pr[2])]*o_pr[1]/4);
					o_y-=(sin[((o_pr[2]+32)&127)]*o_pr[1]/4);
					if(o_pr[1]<24)o_pr[1]++;
					break;
				}
				// Only a dashing enemy leaves: Kill_Joint_OBJ removes the joints it owns, o_f 0
				// ends the object and the early write-back skips hit checks and drawing.
				if(o_pr[0]==2)
					if(o_x<(-190000)||o_x>190000||o_y<(-140000)||o_y>140000){
						Kill_Joint_OBJ(i,JOP_NM,(o_pr_ex[4]&65535));
						o_f=0;
						Set_OBJ_Param(i);
						return;
				}
				
				
				// The drawn facing follows the turned aim.
				o_pr_ex[0]=o_pr[4];
				s0=((o_pr_ex[5]>>BOSS_C_ATK14)&65535)*6000/10000;
				Hchk_OBJ(s0+4000,s0+4000,BASE_SCORE);
				Ene_c2(BASE_SCORE,s0,s0);
				SELF_EXP_PRC(i);
				for(int x=0;x<(o_pr_ex[4]&65535);x++){
					O_mem[(64+(stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][(x*3)]*2))]=stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][(x*3)+1]+V_MOVE[((o_pr[BOSS_C_ATK12]/2+x)%BOSS_C_ATK14)];
				}
				o_pr[BOSS_C_ATK12]++;
				M_B_Re_OBJ(i,((o_pr_ex[5]>>BOSS_C_ATK14)&65535)*10000/6000);
				o_hn=0;
				if(Status_HP_Fit()||o_pr[BOSS_C_ATK13]>0){
					o_pr[BOSS_C_ATK13]--;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&65535,(o_dh[0]>>BOSS_C_ATK14)&65535);
				}
				Set_OBJ_Param(i);
		  }
		}
		
		
		/// <summary>
		/// Flushes the scratch copy to nw_nm so GameSystem works on current values, then reloads it
		/// so any changes it made are visible to the caller. Ene_cr, Ene_c2, Set_Eblt and Kiriage
		/// follow the same pattern.
		/// </summary>
		public static bool Hchk_OBJ (int x,int y,int l) {
			Set_OBJ_Param(nw_nm);
			bool r=GameSystem.Hchk_OBJ(x,y,l);
			Get_OBJ_Param(nw_nm);
			return r;
		}
		public static void Ene_cr (int j,int h) {
			Set_OBJ_Param(nw_nm);
			GameSystem.Ene_cr(j,h);
			Get_OBJ_Param(nw_nm);
		}
		public static void Ene_c2 (int j,int x,int y) {
			Set_OBJ_Param(nw_nm);
			GameSystem.Ene_c2(j,x,y);
			Get_OBJ_Param(nw_nm);
		}
		
		public static int Set_Eblt (int s) {
			Set_OBJ_Param(nw_nm);
			int t=GameSystem.Set_Eblt(s);
			Get_OBJ_Param(nw_nm);
			return t;
		}
		
		/// <summary>
		/// Flushes the scratch copy but does not reload it, so the caller keeps its own values; a
		/// caller that moves o_x or o_y first hands GameSystem the moved position. Shock_wave2,
		/// Shock_wave3 and Spark_fire work the same way.
		/// </summary>
		public static void Shock_wave(int i,int s,int c) {
 			Set_OBJ_Param(nw_nm);
			GameSystem.Shock_wave(i,s,c);
		}
		public static void Shock_wave2(int i,int s,int c) {
 			Set_OBJ_Param(nw_nm);
			GameSystem.Shock_wave2(i,s,c);
		}
		public static void Shock_wave3(int i,int s,int c) {
 			Set_OBJ_Param(nw_nm);
			GameSystem.Shock_wave3(i,s,c);
		}
		public static void Spark_fire(int i,int s,int v,int vw) {
 			Set_OBJ_Param(nw_nm);
			GameSystem.Spark_fire(i,s,v,vw);
		}
		
		public static void Kiriage(int i) {
 			Set_OBJ_Param(nw_nm);
			GameSystem.Kiriage(i);
			Get_OBJ_Param(nw_nm);
		}
		
		public static void Put_ITEM (int tp,int lv) {
			GameSystem.Put_ITEM(tp,lv);
		}
		
		/// <summary>
		/// Kill check for bosses. Each frame it clears the joint attack request in o_pr_ex[6] and,
		/// once the o_st[1] delay is over, regrows dh[1]; on the frame HP first reaches zero with
		/// flag 8 set it starts the death sequence. With HP at zero it plays ct frames counted in
		/// o_pr[3], setting flag 0x10000 at frame ct, and returns false; it returns true while HP
		/// is positive.
		/// </summary>
		public static bool M_B_Re_OBJ_KILL_BS (int i,int sz,int ct,int sb_pt) {
			o_pr_ex[6]=0;
			int s0,s1,s2;
			// o_st[1] is a delay before regrowth and counts down first.
			if(o_st[1]>0)o_st[1]--;
			else{
				if((o_pr_ex[7]&1)!=0){
					s0=(o_st[0]*100);
					s1=1;
					// Regrowth pace depends on live joints with column 6 bit 2: more than 2 leaves
					// s1 at 1, and SYS_timer % 1 is always 0, so nothing regrows; none alive means
					// every other frame; one or two mean four frames in five.
					s2=Chk_A_Joint_OBJ_G(nw_nm,JOP_NM,(o_pr_ex[4]&65535));
					if(s2==0)s1=2;
					else if(!(s2>2))s1=5;
					if(o_st[0]<BOSS_C_ATK8&&(SYS_timer%s1)!=0){
						// dh[1] grows by one up to twice the low half of dh[2], reduced by o_st[0]
						// tenths: with that half at 1000 and o_st[0] 3 the cap is 2000*700/1000 =
						// 1400. Regrowth stops once o_st[0] reaches 10.
						if(o_dh[1]+1<(((o_dh[2]&65535)<<1)*(1000-s0)/1000))o_dh[1]++;
						else o_dh[1]=(((o_dh[2]&65535)<<1)*(1000-s0)/1000);
					}
				}
			}
			// Clearing flag 8 makes this start block run once per death.
			if(o_h<=0&&(o_f&8)!=0){
				Log_E("DESTROY");
				o_h=0;
				o_f&=~8;
				Shock_wave3(i,50,0xffffff);
				AppMain.snd_set(3);
				o_pr[3]=0;
				if(GameSystem.stage_boss==1){
					AppMain.bgm_stop();
					AppMain.s_f2=0;
				}
			}
			// Phases are fractions of ct. With ct 60: debris before frame 18, small explosions on
			// frames 13 to 48, big shock waves at 15 and 48 with random smaller ones at 15, 25 and
			// 35, and from frame 37 a fall that adds 160 more to y each frame. x is moved by 4000
			// + 8000*sz during the effects and moved back before drawing.
			if(!(o_h>0)){
				o_x+=(4000+(sz*8000));
				if(sys_data[3]>=2)s0=2;
				else s0=0;
				if(o_pr[3]==0){
					o_pr[9]=0;
					// A boss killed by the timer (flag 0x80000) is not added to
					// GameSystem.bs_d_flag.
					if((o_f&524288)==0){
						GameSystem.bs_d_flag|=GameSystem.bs_type;
					}
				}
				
				if(o_pr[3]<(ct*0.3)){
					if(o_pr[3]>(ct*0.2))o_pr[9]+=(rand(5)-2);
					for(s2=0;s2<(6+rand(4));s2++)if(Get_OBJ3(0,4)!=0xffff){
						get_x=o_x;
						get_y=o_y;
						get_pr[1]=4;
						get_pr[2]=BOSS_C_ATK14;
						get_pr[8]=96+o_pr[9];
						get_pr[6]=(3+rand(3));
						get_pr[3]=(get_pr[8]+rand(25)-BOSS_C_ATK10)&127;
						get_pr[4]=(BOSS_C_ATK14+rand(4));
						get_pr[5]=(2+rand(6));
						Set_G_OBJ_Param(get_nm);
					}
				}
				if(((o_pr[3]>(ct*0.2))&&(o_pr[3]<=(ct*0.8)))){
					if((o_pr[3]%BOSS_C_ATK8)==5)AppMain.snd_set(BOSS_C_ATK8);
					
					for(s2=0;s2<(5+s0);s2++){
						if(Get_OBJ(0,4)!=0xffff){
							get_x=o_x+(rand_nextInt()%8000);
							get_y=o_y+(rand_nextInt()%8000);
							get_pr[0]=(s2&1);
							// Explosions get get_pr[1] 1 when the boss died by losing joints (flag
							// 1048576) or by the timer (0x80000), and 0 otherwise.
							get_pr[1]=(((o_f&1048576)!=0||(o_f&524288)!=0)?1:0);
							get_pr_ex[0]=get_pr_ex[1]=stage_tbl.Exp[get_pr[0]];
							Set_G_OBJ_Param(get_nm);
						}
					}
				}
				if(o_pr[3]==(ct*0.25)){
					if(AppMain.scr_g_var[8]>1)startTimer(200);
					AppMain.snd_set(7);
					if(sz==0)Shock_wave(nw_nm,140,0xffffff);
					else Shock_wave(nw_nm,180,0xffffff);
				}
				if(((((o_pr[3]>=(ct*0.25))&&(o_pr[3]<=(ct*0.7)))&&((o_pr[3]%BOSS_C_ATK8)==5)))){
					if(AppMain.scr_g_var[8]>1)startTimer(100);
					AppMain.snd_set(7);
					int t,u;
					t=o_x;u=o_y;
					o_x+=(rand_nextInt()%6000);
					o_y+=(rand_nextInt()%6000);
					if(sz==0)Shock_wave(nw_nm,(30+rand(BOSS_C_ATK13)),0xffffff);
					else Shock_wave(nw_nm,(50+rand(BOSS_C_ATK18)),0xffffff);
					o_x=t;o_y=u;
				}
				if(o_pr[3]==(ct*0.8)){
					if(AppMain.scr_g_var[8]>1)startTimer(200);
					AppMain.snd_set(7);
					if(sz==0)Shock_wave(nw_nm,90,0xffffff);
					else Shock_wave(nw_nm,120,0xffffff);
				}
				if(o_pr[3]>(ct*0.6)){
					o_y+=((int)(o_pr[3]-(ct*0.6)))*160;
				}
				
				o_x-=(4000+(sz*8000));
				
				if(o_pr[3]<=(ct*0.8)){
					s2=0;
					if(((o_pr[3]>(ct*0.4))&&(o_pr[3]<(ct*0.6)))){
						s2=rand(1500);
					}
					// Between 0.4ct and 0.6ct a random y shake of up to 1499 is applied only for
					// drawing and removed right after.
					o_y+=s2;
					M_B_Re_OBJ(i,((o_pr[8]*o_pr_ex[2])/6000));
					o_y-=s2;
				}
				else{
					// After 0.8ct the boss is no longer drawn, and unless sb_pt is -2
					// GameSystem.stoper is zeroed.
					if(sb_pt!=-2)GameSystem.stoper=0;
				}
				o_pr[3]++;
				// o_pr[3] keeps counting past ct, so this fires once.
				if(o_pr[3]==ct){
					Shock_wave3(i,50,0xffffff);
					o_f|=0x10000;
				}
				return false;
			} else {
				return true;
			}
		}
		
		/// <summary>
		/// Kill check for the small jointed enemy, with the same regrowth and one-shot death start
		/// as the boss version. At death it picks a fall of 13 to 21 frames in o_pr[9], a sideways
		/// drift of -2 to -6 in o_pr[10] and a spin direction in o_pr[11]. Unless it owns joints
		/// (flag 0x20000), its size comes from the parent's o_pr_ex[5] high half.
		/// </summary>
		public static bool M_B_Re_OBJ_KILL (int i) {
			o_pr_ex[6]=0;
			int s0,s1,s2;
			if(o_st[1]>0)o_st[1]--;
			else{
				if((o_pr_ex[7]&1)!=0){
					s0=(o_st[0]*100);
					s1=1;
					s2=Chk_A_Joint_OBJ_G(nw_nm,JOP_NM,(o_pr_ex[4]&65535));
					if(s2==0)s1=2;
					else if(!(s2>2))s1=5;
					if(o_st[0]<BOSS_C_ATK8&&(SYS_timer%s1)!=0){
						if(o_dh[1]+1<(((o_dh[2]&65535)<<1)*(1000-s0)/1000))o_dh[1]++;
						else o_dh[1]=(((o_dh[2]&65535)<<1)*(1000-s0)/1000);
					}
				}
			}
			if(o_h<=0&&(o_f&8)!=0){
				o_pr[9]=(BOSS_C_ATK11+rand(9));
				o_pr[BOSS_C_ATK8]=((-2-rand(5)));
				o_pr[BOSS_C_ATK9]=rand(2);
				if((o_f&131072)==0)o_pr[8]=(GameSystem.Read_OBJ_pr_ex(o_mn,5)>>BOSS_C_ATK14)&65535;
				o_h=0;
				o_f&=~8;
				Shock_wave3(i,25,0xffffff);
				AppMain.snd_set(3);
			}
			if(!(o_h>0)){
				// Each frame it moves along facing + 64 by o_pr[9]/7, slowing as the count drops,
				// and drifts by -350*o_pr[10]: from -4 that is +1400, shrinking as o_pr[10] rises
				// and reversing once it passes zero. The facing spins 2 steps a frame.
				o_x+=(sin[(o_pr_ex[0]+64)&127]*o_pr[9]/7-350*o_pr[BOSS_C_ATK8]);
				o_y-=(sin[((o_pr_ex[0]+64+32)&127)]*o_pr[9]/7);
				if(o_pr[BOSS_C_ATK9]==0)o_pr_ex[0]+=(2);
				else o_pr_ex[0]-=(2);
				o_pr[9]--;
				o_pr[BOSS_C_ATK8]++;
				if(o_pr[9]==0){
					o_f|=0x10000;
				}
				M_B_Re_OBJ(i,((o_pr[8]*o_pr_ex[2])/6000));
				return false;
			} else {
				return true;
			}
		}
		
		/// <summary>
		/// Draws the object in the style set by the high half of o_pr_ex[1], then a ring marker for
		/// joint owners. Screen positions are 360 + x/500 and 240 + y/500 throughout, and dead or
		/// just-hit objects get spr_f bits 24 and spr_pr[.,4] 128 on each sprite drawn.
		/// </summary>
		public static void M_B_Re_OBJ (int i,int sz) {
			int s0,s1,s2,s3,s4,s5;
			switch(o_pr_ex[1]>>BOSS_C_ATK14){
			case 0:

				SPR_GET_RET=false;
				if(o_h>0){
					// In style 0 the low bits of o_pr_ex[1] (bit 0, bit 1 and the attack type in
					// bits 2 to 6) add overlay sprites 88, 89 or 92 to 96 while alive, and pick
					// the body's frame set: 11 frames starting at 0, 11, 22 or 33, indexed by
					// (facing/2 + 6) % 11.
					if((o_pr_ex[1]&1)!=0)SPR_GET_CV(i,5,88,6);
					if((o_pr_ex[1]>>2&31)!=0){
						if((o_pr_ex[1]&1)==0)SPR_GET_CV(i,5,89,6);
					}
					if(SPR_GET_RET){
						SpriteSystem.spr_sz[SpriteSystem.spe]=sz;
					}
					if((o_pr_ex[1]>>2&31)!=0){
						SPR_GET_CV(i,5,92+(((o_pr_ex[1]>>2&31)-1)%5),6);
						if(SPR_GET_RET){
							SpriteSystem.spr_sz[SpriteSystem.spe]=sz;
						}
					}
				}

				if((o_pr_ex[1]>>2&31)!=0||(o_pr_ex[1]&1)!=0||(o_pr_ex[1]&2)!=0){
					if((o_pr_ex[1]&2)!=0)SPR_GET_CV(i,5,33+((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					else SPR_GET_CV(i,5,BOSS_C_ATK9+((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				}else{
					if((o_pr_ex[1]&2)!=0)SPR_GET_CV(i,5,22+((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					else SPR_GET_CV(i,5,((o_pr_ex[0]/2+6)%BOSS_C_ATK9),6);
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				}
				if(SPR_GET_RET){
					SpriteSystem.spr_sz[SpriteSystem.spe]=sz;
				}
				break;
			case 1:
			// Style 1 draws three lines from the point at facing + 64 to the point at facing, each
			// sin*sz*6/10000 from the centre; with sz 20000 that reaches 12000, or 24 pixels. The
			// second and third lines have their ends pushed a quarter turn either way by half that
			// length.
			s0=sz*6/100;
			s1=o_x+((sin[(o_pr_ex[0]+64)&127]*s0)/100);s2=o_y-((sin[((o_pr_ex[0]+64+32)&127)]*s0)/100);
			s3=o_x+((sin[(o_pr_ex[0])&127]*s0)/100);s4=o_y-((sin[((o_pr_ex[0]+32)&127)]*s0)/100);
				
				SPR_GET_RET=true;
				if(SpriteSystem.spr_get(0,5,0,360+s1/500,240+s2/500,4,360+s3/500,240+s4/500,0,0xff80)==-1)SPR_GET_RET=false;
				if(o_h<=0||o_hn!=0){
					if(SPR_GET_RET){
						SpriteSystem.spr_f[SpriteSystem.spe]|=24;
						SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
					}
				}
				s1=o_x+((sin[(o_pr_ex[0]+64)&127]*s0)/100);s2=o_y-((sin[((o_pr_ex[0]+64+32)&127)]*s0)/100);
				s1+=((sin[((o_pr_ex[0]+64+32)&127)]*s0)/200);s2-=((sin[((o_pr_ex[0]+64+32+32)&127)]*s0)/200);
				s3=o_x+((sin[(o_pr_ex[0])&127]*s0)/100);s4=o_y-((sin[((o_pr_ex[0]+32)&127)]*s0)/100);
				s3+=((sin[((o_pr_ex[0]+32)&127)]*s0)/200);s4-=((sin[((o_pr_ex[0]+32+32)&127)]*s0)/200);
				
				SPR_GET_RET=true;
				if(SpriteSystem.spr_get(0,5,0,360+s1/500,240+s2/500,4,360+s3/500,240+s4/500,0,0xff80)==-1)SPR_GET_RET=false;
				if(o_h<=0||o_hn!=0){
					if(SPR_GET_RET){
						SpriteSystem.spr_f[SpriteSystem.spe]|=24;
						SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
					}
				}
				s1=o_x+((sin[(o_pr_ex[0]+64)&127]*s0)/100);s2=o_y-((sin[((o_pr_ex[0]+64+32)&127)]*s0)/100);
				s1+=((sin[((o_pr_ex[0]+64-32)&127)]*s0)/200);s2-=((sin[((o_pr_ex[0]+64+32-32)&127)]*s0)/200);
				s3=o_x+((sin[(o_pr_ex[0])&127]*s0)/100);s4=o_y-((sin[((o_pr_ex[0]+32)&127)]*s0)/100);
				s3+=((sin[((o_pr_ex[0]-32)&127)]*s0)/200);s4-=((sin[((o_pr_ex[0]+32-32)&127)]*s0)/200);
				
				SPR_GET_RET=true;
				if(SpriteSystem.spr_get(0,5,0,360+s1/500,240+s2/500,4,360+s3/500,240+s4/500,0,0xff80)==-1)SPR_GET_RET=false;
				if(o_h<=0||o_hn!=0){
					if(SPR_GET_RET){
						SpriteSystem.spr_f[SpriteSystem.spe]|=24;
						SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
					}
				}
				break;
			case 2:
				// Styles 2 and 4 draw red when the object is armed (bit 0, bit 1 or an attack
				// type) and green otherwise, with reach sin*(sz*6/10000); sz 5000 gives s0 3, a
				// reach of 3000 units or 6 pixels, and any sz below 1667 collapses to a point.
				if((o_pr_ex[1]>>2&31)!=0||(o_pr_ex[1]&1)!=0||(o_pr_ex[1]&2)!=0)s1=0xff0000;else s1=0x00ff00;
				s0=sz*6/10000;
				s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
				s4=o_x+(sin[(o_pr_ex[0])&127]*s0);s5=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
				
				SPR_GET_RET=true;
				if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
				if(o_h<=0||o_hn!=0){
					if(SPR_GET_RET){
						SpriteSystem.spr_f[SpriteSystem.spe]|=24;
						SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
					}
				}
				// s6, 3 minus bits 1 to 3 of o_pr_ex[3], stretches the second line, and s7, 2 when
				// bits 5 to 7 equal 1 and 3 otherwise, divides its sideways offset; bit 0 of
				// o_pr_ex[3] picks the side of that offset.
				int s6=3-((o_pr_ex[3]>>1)&7);
				int s7=3;
				if(((o_pr_ex[3]>>5)&7)==1)s7=2;
				if((o_pr_ex[3]&1)!=0){
					s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
					s4=o_x+((sin[(o_pr_ex[0])&127]*s0*s6)/2);s5=o_y-((sin[((o_pr_ex[0]+32)&127)]*s0*s6)/2);
					s4+=((sin[((o_pr_ex[0]+32)&127)]*s0)/s7);s5-=((sin[((o_pr_ex[0]+32+32)&127)]*s0)/s7);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
					s2=o_x+(sin[(o_pr_ex[0])&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				} else {
					s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
					s4=o_x+((sin[(o_pr_ex[0])&127]*s0*s6)/2);s5=o_y-((sin[((o_pr_ex[0]+32)&127)]*s0*s6)/2);
					s4+=((sin[((o_pr_ex[0]-32)&127)]*s0)/s7);s5-=((sin[((o_pr_ex[0]+32-32)&127)]*s0)/s7);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
					s2=o_x+(sin[(o_pr_ex[0])&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				}
				break;
			case 4:
				if((o_pr_ex[1]>>2&31)!=0||(o_pr_ex[1]&1)!=0||(o_pr_ex[1]&2)!=0)s1=0xff0000;else s1=0x00ff00;
				s0=sz*6/10000;
				s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
				s4=o_x+(sin[(o_pr_ex[0])&127]*s0);s5=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
				
				SPR_GET_RET=true;
				if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
				if(o_h<=0||o_hn!=0){
					if(SPR_GET_RET){
						SpriteSystem.spr_f[SpriteSystem.spe]|=24;
						SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
					}
				}
				if((o_pr_ex[3]&1)!=0){
					s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
					s4=o_x+(sin[(o_pr_ex[0])&127]*s0);s5=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
					s4+=((sin[((o_pr_ex[0]+32)&127)]*s0)/4);s5-=((sin[((o_pr_ex[0]+32+32)&127)]*s0)/4);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				} else {
					s2=o_x+(sin[(o_pr_ex[0]+64)&127]*s0);s3=o_y-(sin[((o_pr_ex[0]+64+32)&127)]*s0);
					s4=o_x+(sin[(o_pr_ex[0])&127]*s0);s5=o_y-(sin[((o_pr_ex[0]+32)&127)]*s0);
					s4+=((sin[((o_pr_ex[0]-32)&127)]*s0)/4);s5-=((sin[((o_pr_ex[0]+32-32)&127)]*s0)/4);
					SPR_GET_RET=true;
					if(SpriteSystem.spr_get(0,5,0,360+s2/500,240+s3/500,4,360+s4/500,240+s5/500,0,s1)==-1)SPR_GET_RET=false;
					if(o_h<=0||o_hn!=0){
						if(SPR_GET_RET){
							SpriteSystem.spr_f[SpriteSystem.spe]|=24;
							SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
						}
					}
				}break;
			case 3:
			default:
			break;
			}

			// Joint owners get a ring: fixed at size 25 in yellow while dh[1] is nonzero,
			// otherwise one that grows as o_st[1] falls below 50, so o_st[1] 20 gives size 15.
			if((o_f&131072)!=0){
				if(o_dh[1]!=0)SpriteSystem.spr_get(0,BOSS_C_ATK8,3,360+o_x/500,240+o_y/500,9,0x0019,0x0019,0xffff00,(SYS_timer*3)&0x7f);
				else if(o_st[1]<50)SpriteSystem.spr_get(0,BOSS_C_ATK8,3,360+o_x/500,240+o_y/500,9,(50-o_st[1])/2,(50-o_st[1])/2,0xC000+((o_st[1]*5)<<BOSS_C_ATK14),(SYS_timer*3)&0x7f);
				SpriteSystem.spr_sz[SpriteSystem.spe]=sz;
			}
		}
		
		/// <summary>
		/// Builds the joint children of the object in slot i. It first gets O_mem storage from
		/// GameSystem, setting flag 0x10000 and returning false if none is free. It then marks the
		/// object as a joint owner (0x20000), sets facing, draw style, joint count and size, and
		/// sets the joints-built bit in o_pr_ex[7]. Each Joint_init_pt row for p_nm spawns one
		/// child into the O_mem slot named by column 0. Once storage exists it returns true, even
		/// if some children could not be spawned.
		/// </summary>
		public static bool Get_Joint_OBJ (int i,int p_nm,int joint_nm) {
			Log_E("Get_Joint_OBJ");
			if(GameSystem.Get_O_Mem(i)==false){Log_E("GJ_ERROR");o_f|=0x10000;return false;}
			Get_OBJ_MEM(i);
			// o_pr_ex[1] 7 is draw style 0 with bits 0 and 1 set and attack type 1; 393222000 is
			// 6000*65536 + 6000, so 6000 in each half of o_pr_ex[5].
			o_f|=0x20000;o_pr_ex[0]=96;o_pr_ex[1]=7;o_pr_ex[2]=0;
			o_pr_ex[4]=joint_nm;
			o_pr_ex[5]=393222000;
			o_pr_ex[6]=(0);
			o_pr_ex[7]|=(1);
			for(int x=0;x<joint_nm;x++){
				int s0=stage_tbl.Joint_init_pt[p_nm][(x)][(0)];
				if(Get_OBJ3(8,500)!=0xffff){
					// Child HP is the owner's HP times column 4 in thousandths; when stage_type
					// bit 0 is clear, difficulty 0 scales it by 8/10 and difficulty 1 by 10/12. So
					// o_h 8000 with column 4 at 250 gives 2000, or 1600 on difficulty 0.
					get_h=(o_h*stage_tbl.Joint_init_pt[p_nm][(x)][(4)])/1000;
					if(sys_data[1]==0&&(stage_tbl.stage_type[(stage),(0)]&1)==0)get_h=get_h*8/BOSS_C_ATK8;
					if(sys_data[1]==1&&(stage_tbl.stage_type[(stage),(0)]&1)==0)get_h=get_h*BOSS_C_ATK8/BOSS_C_ATK10;
					get_ad=(stage_tbl.Joint_init_pt[p_nm][(x)][(5)]);
					if(get_ad==0){get_ad=o_ad;}
					get_pr_ex[0]=0;
					get_pr_ex[1]=(stage_tbl.Joint_init_pt[p_nm][(x)][(6)]);
					get_pr_ex[2]=(stage_tbl.Joint_init_pt[p_nm][(x)][(7)]);
					get_pr_ex[3]=(stage_tbl.Joint_init_pt[p_nm][(x)][(8)]);
					get_pr_ex[4]=(stage_tbl.Joint_init_pt[p_nm][(x)][(9)]);
					get_pr_ex[5]=(stage_tbl.Joint_init_pt[p_nm][(x)][(3)]);
					get_pr[BOSS_C_ATK8]=s0;
					get_pr[BOSS_C_ATK9]=(stage_tbl.Joint_init_pt[p_nm][(x)][(1)]);
					get_pr[BOSS_C_ATK10]=(stage_tbl.Joint_init_pt[p_nm][(x)][(2)]);
					Set_G_OBJ_Param(get_nm);
					// Storing the child's id next to its index lets the Chk_A_Joint_OBJ functions
					// reject a slot later reused by another object; a failed spawn leaves both
					// entries zero.
					O_mem[(s0*2)]=get_nm;
					O_mem[(s0*2)+1]=GameSystem.Read_OBJ_id(get_nm);
				}
				else O_mem[(s0*2)]=O_mem[(s0*2)+1]=0;
			}
			return true;
		}
		/// <summary>
		/// Records a joint attack request in o_pr_ex[6], which the kill checks clear at the start
		/// of every frame. A request needs a live joint on line ID_LINE with type ATK_TP, or
		/// failing that any live type-1 joint on any line (15 is the wildcard line); if neither
		/// exists it returns false, so the caller fires DUMMY_ATK_Prc. ATK_TP 0 always returns
		/// false.
		/// </summary>
		public static bool Kick_ATTACK_Joint_OBJ (int ID_LINE,int ATK_TP,int atk,int level,int opt) {
			if(ATK_TP==0)return false;
			if(Chk_A_Joint_OBJ_A(nw_nm,JOP_NM,(o_pr_ex[4]&65535),ID_LINE,ATK_TP)==0){
				if(Chk_A_Joint_OBJ_A(nw_nm,JOP_NM,(o_pr_ex[4]&65535),BOSS_C_ATK13,1)==0)return false;
				else ID_LINE=BOSS_C_ATK13;
			}
			o_pr_ex[6]=(((opt&255)<<24)|((ID_LINE&BOSS_C_ATK13)<<BOSS_C_ATK14)|((ATK_TP&BOSS_C_ATK13)<<BOSS_C_ATK18)|(atk&255)|((level&7)<<8));
			return true;
		}
		
		/// <summary>
		/// Counts live joints: a slot counts when the object at its stored index has flag bit 0,
		/// the id Get_Joint_OBJ recorded, and nonzero HP.
		/// </summary>
		public static int Chk_A_Joint_OBJ (int i,int p_nm,int joint_nm) {
			int s0,c;
			c=0;
			for(s0=0;s0<joint_nm;s0++){
				int j=stage_tbl.Joint_init_pt[p_nm][(s0)][(0)];
				if(((GameSystem.Read_OBJ_f(O_mem[(j*2)])&1)!=0&&(GameSystem.Read_OBJ_id(O_mem[(j*2)])==O_mem[(j*2)+1])&&(GameSystem.Read_OBJ_h(O_mem[(j*2)])!=0))){
					c++;
				}
			}
			return c;
		}
		/// <summary>
		/// Counts only joints whose Joint_init_pt column 6 has bit 256; in a set whose
		/// Joint_set_p[2] is nonzero the owner is destroyed once none of these is left.
		/// </summary>
		public static int Chk_A_Joint_OBJ_B (int i,int p_nm,int joint_nm) {
			int s0,c;
			c=0;
			for(s0=0;s0<joint_nm;s0++){
				int j=stage_tbl.Joint_init_pt[p_nm][(s0)][(0)];
				if((stage_tbl.Joint_init_pt[p_nm][(s0)][(6)]&256)==0){
				}
				else if(((GameSystem.Read_OBJ_f(O_mem[(j*2)])&1)!=0&&(GameSystem.Read_OBJ_id(O_mem[(j*2)])==O_mem[(j*2)+1])&&(GameSystem.Read_OBJ_h(O_mem[(j*2)])!=0))){
					c++;
				}
			}
			return c;
		}
		/// <summary>
		/// Counts live joints whose column 6 has bit 2; this count drives ATK_LEVEL and the
		/// regrowth pace in the kill checks.
		/// </summary>
		public static int Chk_A_Joint_OBJ_G (int i,int p_nm,int joint_nm) {
			int s0,c;
			c=0;
			for(s0=0;s0<joint_nm;s0++){
				int j=stage_tbl.Joint_init_pt[p_nm][(s0)][(0)];
				if((stage_tbl.Joint_init_pt[p_nm][(s0)][(6)]&2)==0){
				}
				else if(((GameSystem.Read_OBJ_f(O_mem[(j*2)])&1)!=0&&(GameSystem.Read_OBJ_id(O_mem[(j*2)])==O_mem[(j*2)+1])&&(GameSystem.Read_OBJ_h(O_mem[(j*2)])!=0))){
					c++;
				}
			}
			return c;
		}
		/// <summary>
		/// Counts live joints whose attack type (column 6, bits 2 to 6) equals ATK and whose line
		/// (column 2) equals ID_LINE; ID_LINE 15 matches every line.
		/// </summary>
		public static int Chk_A_Joint_OBJ_A (int i,int p_nm,int joint_nm,int ID_LINE,int ATK) {
			int s0,c;
			c=0;
			for(s0=0;s0<joint_nm;s0++){
				int j=stage_tbl.Joint_init_pt[p_nm][(s0)][(0)];
				if(ID_LINE!=stage_tbl.Joint_init_pt[p_nm][(s0)][(2)]&&ID_LINE!=BOSS_C_ATK13)
					continue;
				if(((stage_tbl.Joint_init_pt[p_nm][(s0)][(6)]>>2)&31)!=ATK)
					continue;
				if(((GameSystem.Read_OBJ_f(O_mem[(j*2)])&1)!=0&&(GameSystem.Read_OBJ_id(O_mem[(j*2)])==O_mem[(j*2)+1])&&(GameSystem.Read_OBJ_h(O_mem[(j*2)])!=0))){
					c++;
				}
			}
			return c;
		}
		/// <summary>
		/// ATK_LEVEL 0 to 3 from the bit-2 joint count against Joint_set_p[JOP_NM][1] in tenths:
		/// with a total of 10, 8 or more alive gives 3, 6 or 7 gives 2, 3 to 5 gives 1, and fewer
		/// gives 0.
		/// </summary>
		public static void Chk_ATK_LEVEL () {
			ATK_LEVEL=0;
			int s0=Chk_A_Joint_OBJ_G(nw_nm,JOP_NM,o_pr_ex[4]&65535);
			if(s0>=stage_tbl.Joint_set_p[JOP_NM][1]*8/BOSS_C_ATK8)ATK_LEVEL=3;
			else if(s0>=stage_tbl.Joint_set_p[JOP_NM][1]*6/BOSS_C_ATK8)ATK_LEVEL=2;
			else if(s0>=stage_tbl.Joint_set_p[JOP_NM][1]*3/BOSS_C_ATK8)ATK_LEVEL=1;
		}
		/// <summary>
		/// Death handling for the small enemy. With HP at zero it plays a sound and sparks, calls
		/// Put_ITEM(0, 0) 4 - ATK_LEVEL times if it owns joints and Joint_set_p[1] is nonzero, then
		/// drops one more item whose level adds 2 for flag 262144 and 4 for flag 4, and clears
		/// flags 65536 and 8. While alive it is forced to zero HP, with half the score and flag
		/// 1048576, once a third or fewer of its joints live (3 of 9, for example), or when all its
		/// bit-256 joints are gone in a set with Joint_set_p[2] nonzero.
		/// </summary>
		public static void SELF_EXP_PRC (int i) {
			int s0;
			if(o_h<=0){
				AppMain.snd_set(BOSS_C_ATK12);
				for(s0=0;s0<3;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xffff00);
				int i0=0;
				if((o_f&131072)!=0){
					if(stage_tbl.Joint_set_p[JOP_NM][(1)]!=0){
						Chk_ATK_LEVEL();
						for(s0=0;s0<(4-ATK_LEVEL);s0++)GameSystem.Put_ITEM(0,0);
					}
				}
				if((o_f&262144)!=0)i0+=2;
				if((o_f& 4 )!=0)i0+=4;
				GameSystem.Put_ITEM(0,i0);
				o_f&=~(65536|8);
			}
			if((o_h>0&&(Chk_A_Joint_OBJ(nw_nm,JOP_NM,(o_pr_ex[4]&65535))<=(o_pr_ex[4]&65535)/3||(Chk_A_Joint_OBJ_B(nw_nm,JOP_NM,(o_pr_ex[4]&65535))==0&&stage_tbl.Joint_set_p[JOP_NM][(2)]!=0)))){
				o_h=0;
				GameSystem.score+=BASE_SCORE/2;
				AppMain.snd_set(BOSS_C_ATK14);
				o_f|=(1048576);
				for(s0=0;s0<2;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xff0000);
			}
		}
		/// <summary>
		/// Boss version: twice the sparks, and forced destruction only when all bit-256 joints are
		/// gone. It also sets up the o_pr[9] to o_pr[11] fall values and stops a stage boss's
		/// music.
		/// </summary>
		public static void SELF_EXP_PRC_BS (int i) {
			int s0;
			if(o_h<=0){
				AppMain.snd_set(BOSS_C_ATK12);
				for(s0=0;s0<6;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xffff00);
				int i0=0;
				if((o_f&131072)!=0){
					if(stage_tbl.Joint_set_p[JOP_NM][(1)]!=0){
						Chk_ATK_LEVEL();
						for(s0=0;s0<(4-ATK_LEVEL);s0++)GameSystem.Put_ITEM(0,0);
					}
				}
				if((o_f&262144)!=0)i0+=2;
				if((o_f& 4 )!=0)i0+=4;
				GameSystem.Put_ITEM(0,i0);
				o_f&=~(65536|8);
			}
			if((o_h>0&&(Chk_A_Joint_OBJ_B(nw_nm,JOP_NM,(o_pr_ex[4]&65535))==0&&stage_tbl.Joint_set_p[JOP_NM][(2)]!=0))){
				o_h=0;
				GameSystem.score+=BASE_SCORE/2;
				o_pr[9]=(BOSS_C_ATK11+rand(9));
				o_pr[BOSS_C_ATK8]=((-2-rand(5)));
				o_pr[BOSS_C_ATK9]=rand(2);
				AppMain.snd_set(BOSS_C_ATK14);
				o_f|=(1048576);
				for(s0=0;s0<2;s0++)SpriteSystem.spr_get(0,6,0,360+o_x/500,240+o_y/500,7,rand(128),60,0,0xff0000);
				if(GameSystem.stage_boss==1){
					AppMain.bgm_stop();
					AppMain.s_f2=0;
				}
			}
		}
		
		// DUMMY ATK
		public static void DUMMY_ATK_Prc (int i) {
			// Fallback when no joint can take the attack: at ATK_LEVEL 2 or 3 the object fires
			// three shots 3 steps apart at the target, each tagged with the level in get_pr[12];
			// at lower levels it calls Set_Eblt(2) through the wrapper.
			switch(ATK_LEVEL){
			case 2:
			case 3:
				o_pr[4]=Eb_s(o_x,o_y,m_ship_x,m_ship_y);
				AppMain.snd_set(6);
				for(int j=0;j<3;j++)if(Get_OBJ3(0,5)!=0xffff){
					get_pr[4]=4;
					get_pr[BOSS_C_ATK10]=ATK_LEVEL;
					get_x=o_x;get_y=o_y;
					get_pr[0]=(o_pr[4]+((-1+j)*3))&127;
					Set_G_OBJ_Param(get_nm);
				}
				break;
			default:
				Set_Eblt(2);
				break;
			}
		}
		
		/// <summary>
		/// Removes the children of owner i; every slot entry is zeroed even when its object is not
		/// cleared.
		/// </summary>
		public static void Kill_Joint_OBJ (int i,int p_nm,int joint_nm) {
			for(int x=0;x<joint_nm;x++){
				int j=stage_tbl.Joint_init_pt[p_nm][(x)][(0)];
				// Checking that the object's parent index is i keeps a slot reused by an unrelated
				// object from being cleared.
				if(GameSystem.Read_OBJ_f(O_mem[(j*2)])!=0&&GameSystem.Read_OBJ_mn(O_mem[(j*2)])==i)GameSystem.Write_OBJ_f(O_mem[(j*2)],0);
				O_mem[(j*2)]=0;
				O_mem[(j*2)+1]=0;
			}
		}

		/// <summary>
		/// Copies (slot, a, b) triples from Joint_vector into two O_mem blocks: 64 + 2*slot holds
		/// the values the boss animates each frame, and 128 + 2*slot keeps the starting copy.
		/// </summary>
		public static void Set_Joint_Vector (int i,int s_nm,int p_nm,int joint_nm) {
			for(int x=0;x<joint_nm;x++){
				int j=stage_tbl.Joint_vector[s_nm][(p_nm)][(x*3)];
				O_mem[(64+(j*2))]=stage_tbl.Joint_vector[s_nm][(p_nm)][(x*3)+1];
				O_mem[(128+(j*2))]=stage_tbl.Joint_vector[s_nm][(p_nm)][(x*3)+1];
				O_mem[(64+(j*2)+1)]=stage_tbl.Joint_vector[s_nm][(p_nm)][(x*3)+2];
				O_mem[(128+(j*2)+1)]=stage_tbl.Joint_vector[s_nm][(p_nm)][(x*3)+2];
			}
		}
		
		/// <summary>
		/// The low half of o_dh[0] holds the displayed total (HP plus dh[1], divided by 4) and the
		/// high half the starting total, as set by Set_G_OBJ_Param. Returns true and restarts the
		/// 10-frame countdown in o_pr[15] only when the low half is out of date.
		/// </summary>
		public static bool Status_HP_Fit () {
			int s0=o_dh[0]&65535;
			if(s0==(o_h+o_dh[1])>>2)return false;
			o_dh[0]&=~65535;
			o_dh[0]|=(o_h+o_dh[1])>>2;
			o_pr[BOSS_C_ATK13]=BOSS_C_ATK8;
			return true;
		}
		
		/// <summary>
		/// Draws a 48-pixel bar at the object's screen point plus (fx2, fy2): a green HP segment, a
		/// yellow dh segment after it when nf is positive, a 50-wide back plate and two lines
		/// linking bar and object. Widths scale by h_max: with nh 1000, nf 250 and h_max 2500 the
		/// total is 24 pixels, yellow 4 and green 19.
		/// </summary>
		public static void Status_Bar (int fx,int fy,int fx2,int fy2,int nh,int nf,int h,int h_max) {
			int s0;
			if(nf>0){
				// Each segment is placed by its centre: the bar's left edge is 24 pixels left of
				// its middle, so a segment of width w ending at s0 is centred at -24 + s0 - w/2.
				s0=(((nh+nf)*48)/h_max);
				int s1=((nf*48)/h_max);
				SpriteSystem.spr_get(0+0x18,2,3,360+fx/500+fx2 -24+s0-s1/2,240+fy/500+fy2,8,s1,0xC-4,0xFFE040,0);
				SpriteSystem.spr_pr[SpriteSystem.spe,4]=128+16;
				SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
				s0=((nh*48)/h_max);
				SpriteSystem.spr_get(0+0x18,2,3,360+fx/500+fx2 -24+s0/2,240+fy/500+fy2,8,s0,0xC-4,0x30FF80,0);
				SpriteSystem.spr_pr[SpriteSystem.spe,4]=128+16;
				SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			} else{
				s0=(((nh)*48)/h_max);
				SpriteSystem.spr_get(0+0x18,2,3,360+fx/500+fx2 -24+s0/2,240+fy/500+fy2,8,s0,0xC-4,0x30FF80,0);
				SpriteSystem.spr_pr[SpriteSystem.spe,4]=128+16;
				SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			}
			SpriteSystem.spr_get(0+0x8,2,3,360+fx/500+fx2,240+fy/500+fy2,8,(48+2),10,0x7030,0);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			SpriteSystem.spr_get(0+0x8,5,0,360+fx/500+fx2-25,240+fy/500+fy2+4+1,4,360+fx/500+fx2+25,240+fy/500+fy2+4+1,0,0xff80);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			// The connector runs from the object to the nearer end of the bar, picked by the sign
			// of fx2.
			if(fx2<0)SpriteSystem.spr_get(0+0x8,5,0,360+fx/500,240+fy/500,4,360+fx/500+fx2+25,240+fy/500+fy2+4+1,0,0xff80);
			else SpriteSystem.spr_get(0+0x8,5,0,360+fx/500,240+fy/500,4,360+fx/500+fx2-25,240+fy/500+fy2+4+1,0,0xff80);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
		}
		/// <summary>
		/// A 38-pixel variant that draws HP and dh as one segment, with no separate yellow part.
		/// </summary>
		public static void Status_Bar2 (int fx,int fy,int fx2,int fy2,int nh,int nf,int h,int h_max) {
			int n;
			n=(((nh+nf)*38)/h_max);
			SpriteSystem.spr_get(0+0x8,2,3,360+fx/500+fx2-BOSS_C_ATK17+n/2,240+fy/500+fy2,8,n,4+0,0xffd0,0);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			SpriteSystem.spr_get(0+0x8,2,3,360+fx/500+fx2,240+fy/500+fy2,8,40,4+2,0x7030,0);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			SpriteSystem.spr_get(0+0x8,5,0,360+fx/500+fx2-BOSS_C_ATK18,240+fy/500+fy2+5,4,360+fx/500+fx2+BOSS_C_ATK18,240+fy/500+fy2+4-1,0,0xff80);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
			if(fx2<0)SpriteSystem.spr_get(0+0x8,5,0,360+fx/500,240+fy/500,4,360+fx/500+fx2+BOSS_C_ATK18,240+fy/500+fy2+4-1,0,0xff80);
			else SpriteSystem.spr_get(0+0x8,5,0,360+fx/500,240+fy/500,4,360+fx/500+fx2-BOSS_C_ATK18,240+fy/500+fy2+4-1,0,0xff80);
			SpriteSystem.spr_pr[SpriteSystem.spe,4]=96;
			SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
		}
		
		/// <summary>
		/// Asks GameSystem for a free slot; 0xffff means none, and each spawn site in this class
		/// checks for it. On success get_* is filled with the slot's current fields, so callers
		/// change only what they need and then commit with Set_G_OBJ_Param. Get_OBJ2 and Get_OBJ3
		/// differ only in the GameSystem call.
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

		private static void OBJ_Parm_Reset(int i) {
			GameSystem.OBJ_Parm_Reset(i);
		}

		private static void Clear_OBJ() {
			GameSystem.Clear_OBJ();
		}
		/// <summary>
		/// The tasks read SYS_timer, stage and sys_data only from these copies, so they are only as
		/// current as the last call.
		/// </summary>
		public static void Init_This_Class() {
			SYS_timer=GameSystem.SYS_timer;
			stage=GameSystem.stage;
			for(int x=0;x<32;x++)
				sys_data[x]=GameSystem.sys_data[x];
		}
		/// <summary>
		/// Also refreshes nw_nm, my_nm and the position of my_nm into m_ship_x and m_ship_y, which
		/// the aimed attacks use. Only 16 pr and 8 pr_ex entries are copied.
		/// </summary>
		public static void Get_OBJ_Param (int i) {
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
			// O_mem is loaded only when the object has storage; otherwise it keeps the previous
			// object's contents.
			Get_OBJ_MEM(i);
		}
		
		/// <summary>
		/// Writes every scratch field back, and O_mem too when the object has storage, so any
		/// change GameSystem made to slot i since the load is overwritten.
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
		
		/// <summary>
		/// Recomputes packed health before writing: dh[0] gets (h + dh[1])/4 in both halves, and
		/// dh[2] gets h/2 high and dh[1]/2 low. With h 8000 and dh[1] 2000, dh[0] holds 2500 twice
		/// and dh[2] holds 4000 and 1000.
		/// </summary>
		public static void Set_G_OBJ_Param (int i) {
			get_dh[0]=((((get_h + get_dh[1])>>2)<<16)+((get_h + get_dh[1])>>2)); // 合計値
			get_dh[2]=(((get_h)>>1)<<16)+((get_dh[1])>>1); // 最大値
			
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
		
		/// <summary>
		/// Loads from the same storage flag that Set_OBJ_MEM checks, so objects without storage
		/// never touch the shared O_mem through this pair.
		/// </summary>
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
		/// Draws a sprite at the object's screen point and reports success both as the result and
		/// in SPR_GET_RET, which callers check before patching spr_sz or flags of the sprite just
		/// drawn (SpriteSystem.spe). Bit 65536 of i becomes 32768 in the first spr_get argument;
		/// overloads taking x and y draw at that point instead.
		/// </summary>
		public static bool SPR_GET_CV (int i,int p,int pr0,int z) {
			int c=0;SPR_GET_RET=true;
			if((i&65536)!=0){
				i&=~65536;
				c=32768;
			}
			if(SpriteSystem.spr_get_p(c,0,p,360+o_x/500,240+o_y/500,z,pr0)==-1)SPR_GET_RET=false;return SPR_GET_RET;
		}
		public static bool SPR_GET_CV (int i,int p,int pr0,int x,int y,int z) {
			int c=0;SPR_GET_RET=true;
			if((i&65536)!=0){
				i&=~65536;
				c=32768;
			}
			if(SpriteSystem.spr_get_p(c,0,p,360+x/500,240+y/500,z,pr0)==-1)SPR_GET_RET=false;return SPR_GET_RET;
		}
		public static bool SPR_GET_CV (int i,int p,int z) {
			int c=0;SPR_GET_RET=true;
			if((i&65536)!=0){
				i&=~65536;
				c=32768;
			}
			if(SpriteSystem.spr_get(c,0,p,360+o_x/500,240+o_y/500,z)==-1)SPR_GET_RET=false;return SPR_GET_RET;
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
		/// Result of the latest sprite request; several draw paths set it to true before each call,
		/// so it only reflects the last one.
		/// </summary>
		public static bool SPR_GET_RET=false;
		
		// angle to target, 128 steps per turn
		public static int Eb_s (int x,int y,int x2,int y2) {
			// Angle 0 points toward smaller y and 32 toward larger x, matching the sin[a] for x
			// and -sin[a+32] for y movement used here. Negative atan2 results wrap through the
			// mask: a target straight toward smaller x gives -32, masked to 96.
			return ((int)(360d*(Math.Atan2((x2-x),(y-y2))/(2*FMath.PI))/(360d/128)))&127;
		}
		
		/// <summary>
		/// Returns 0 to i-1 from the shared AppMain.rand; System.Random throws for a negative
		/// bound.
		/// </summary>
		private static int rand (int i) {
			return (AppMain.rand.Next(i));
		}
		/// <summary>
		/// Centres Random.Next() on zero, giving -1073741823 to 1073741823; callers take % 8000 or
		/// % 6000 of it for a signed jitter.
		/// </summary>
		private static int rand_nextInt () {
			return ((AppMain.rand).Next()-1073741823);
		}
		
		private static int startTimer (int i) {
			return i;
		}
		
		/// <summary>
		/// 129 sine values scaled by 1000 at 128 steps per turn; index 32 is a quarter turn, and
		/// reading at a + 32 gives the cosine. The last entry repeats index 0, so an unmasked index
		/// of 128 still reads a value.
		/// </summary>
		public static int[] sin=new int[] {
		       0,   49,   97,  146,  195,  242,  290,  336,  382,  427,
		     471,  514,  555,  595,  634,  671,  707,  740,  772,  803,
		     831,  857,  881,  904,  923,  941,  957,  969,  980,  989,
		     995,  998, 1000,  998,  995,  989,  980,  969,  957,  941,
		     923,  904,  881,  857,  831,  803,  772,  740,  707,  671,
		     634,  595,  555,  514,  471,  427,  382,  336,  290,  242,
		     195,  146,   97,   49,    0,  -50,  -98, -147, -196, -243,
		    -291, -337, -383, -428, -472, -515, -556, -596, -635, -672,
		    -708, -741, -773, -804, -832, -858, -882, -905, -924, -942,
		    -958, -970, -981, -990, -996, -999,-1000, -999, -996, -990,
		    -981, -970, -958, -942, -924, -905, -882, -858, -832, -804,
		    -773, -741, -708, -672, -635, -596, -556, -515, -472, -428,
		    -383, -337, -291, -243, -196, -147,  -98,  -50,    0};

		/// <summary>
		/// A 16-step wave from -2 to 2 added to joint vectors, indexed modulo 16 (BOSS_C_ATK14).
		/// </summary>
		public static int[] V_MOVE=new int[]{
			0,1,2,2,2,1,0,0,0,-1,-2,-2,-2,-1,0,0
		};
		
		
				
		/// <summary>
		/// Indexed by BOSS_TYPE. Column 4 becomes JOP_NM and so picks the joint layout, columns 5
		/// to 7 go to M_B_Re_OBJ_KILL_BS with column 6 as the death sequence length in frames, and
		/// a BIT COUNT of 0 spawns no bits.
		/// </summary>
		private static int[][] BOSS_TBL=new int[][]{
			// [BIT COUNT][BIT RADIUS][BIT HP][BIT DH][JOINT SET][EXP SIZE][EXP TIME][SUB PT][SCORE]
			new int[]{0,0,0,0,BOSS_C_ATK10,0,60,0,300},
			new int[]{0,0,0,0,8,0,60,0,500},
			new int[]{3,30,8000,2000,BOSS_C_ATK11,1,90,0,1000},
			
			new int[]{4,80,8000,2000,BOSS_C_ATK12,1,90,0,1500},
			new int[]{8,50,8000,2000,BOSS_C_ATK13,1,120,0,2500}
		};
			
		/// <summary>
		/// Scratch copy of the object being processed, filled by Get_OBJ_Param and written back by
		/// Set_OBJ_Param.
		/// </summary>
		private static int o_f;
		private static short[] o_a=new short[1];
		private static int o_h;
		private static int[] o_dh=new int[4];
		private static int o_hm;
		private static int o_ad;
		private static int[] o_st=new int[8];
		private static int o_mn;
		private static int o_mid;
		private static int o_id;
		private static int o_x;
		private static int o_y;
		private static int o_z;
		private static int[] o_pr_ex=new int[8];
		private static int o_hn;
		private static int o_gn;
		private static int[] o_pr=new int[BOSS_C_ATK14];
		/// <summary>
		/// Scratch copy of the object being spawned, filled by Get_OBJ, Get_OBJ2 or Get_OBJ3 and
		/// committed by Set_G_OBJ_Param.
		/// </summary>
		private static int get_f;
		private static short[] get_a=new short[1];
		private static int get_h;
		private static int[] get_dh=new int[4];
		private static int get_hm;
		private static int get_ad;
		private static int[] get_st=new int[8];
		private static int get_mn;
		private static int get_mid;
		private static int get_id;
		private static int get_x;
		private static int get_y;
		private static int get_z;
		private static int[] get_pr_ex=new int[8];
		private static int get_hn;
		private static int get_gn;
		private static int[] get_pr=new int[BOSS_C_ATK14];
		/// <summary>
		/// Joint storage saved with its owner: entries from 0 hold (object index, id) pairs per
		/// joint slot, 64 + 2*slot the animated joint vectors and 128 + 2*slot their starting
		/// copies.
		/// </summary>
		private static int[] O_mem=new int[256];
		
		/// <summary>
		/// Slot of the latest allocation, 0xffff when it failed.
		/// </summary>
		private static int get_nm;
		private static int my_nm;
		/// <summary>
		/// The object wrappers flush to; my_nm is the object whose position fills m_ship_x and
		/// m_ship_y.
		/// </summary>
		private static int nw_nm;
		
		private static int m_ship_x,m_ship_y;
/// <summary>
/// Copied from GameSystem in Init_This_Class; SYS_timer drives the regrowth pace, turn passes and
/// ring animation.
/// </summary>
public static int SYS_timer;
public static int stage;
		/// <summary>
		/// Set by the task entry points and read by helpers during the same frame, so they are only
		/// valid while that task runs.
		/// </summary>
		private static int BOSS_TYPE;
		private static int JOP_NM=0;
		private static int BASE_SCORE;
		/// <summary>
		/// Set by Chk_ATK_LEVEL and read by joint attack requests, DUMMY_ATK_Prc and item drops.
		/// </summary>
		private static int ATK_LEVEL;
		
		public static int[] sys_data=new int[32];
	}
}
