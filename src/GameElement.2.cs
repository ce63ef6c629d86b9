/*
 * Advances one game object by one frame. OBJ_ALG copies slot i into the shared o_ working fields
 * with Get_OBJ_Param, then switches on the algorithm number o_a[0] to run that object's movement,
 * attacks, hit checks and drawing. At the end it writes the fields back with Set_OBJ_Param, except
 * in the cases that hand the slot to another class's task. Children such as smoke, bullets and
 * debris are made by asking Get_OBJ, Get_OBJ2 or Get_OBJ3 for a slot, filling the shared get_
 * fields and committing them with Set_G_OBJ_Param. Clearing o_f removes an object. Most jointed
 * enemies follow one order: kill check, first-frame part creation, movement, bounds check, hit
 * checks, joint animation, then drawing.
 */
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Imaging;

namespace M_B_Re {
	public partial class GameElement {
		
//*************************************
//ObjectALG
//*************************************
		public static void OBJ_ALG(int i) {	//Generic object processing
			 //Written in a number of places, and the contents of each are different.
			
			int	rt, dx, r, my, pr1, eb, x1, y1;
			int old_h, done, obj_nm, grp, part, kind, cnt, ang, x2, y2, pat;
			// s decides whether the o_ working copy loaded by Get_OBJ_Param is written back at the
			// end. The cases that pass slot i to another class's task set it to -1, so the final
			// Set_OBJ_Param is skipped for them.
			int s = 0;Get_OBJ_Param(i);
			// o_a[0] is the object's algorithm number. Every case below reads and changes the
			// shared o_ fields (o_x, o_y, o_f, o_pr, o_pr_ex and others) rather than the slot
			// itself. A number with no case leaves the copy unchanged before it is written back.
			switch (o_a[0])
			{
			case 0:	//NULL 
				GameSystem.OBJ_ALG_MAIN_TASK(i);
				s = -1;
				break;
			case 1:	//My ship's encounter
				MYShip.OBJ_ALG_MY_SHIP(i);
				s = -1;
				break;
			case 2:	//My ship's shot
				MYShip.OBJ_ALG_MY_SHOT(i);
				s = -1;
				break;
			case 3:	//Track and abandon the target's axis immediately.
				// Moves by the velocity in o_pr[0] (y) and o_pr[1] (x). Whenever the y gap to the
				// ship exceeds 2000, y is also pulled toward the ship by a third of the y speed,
				// so the item drifts into the ship's lane while x keeps accelerating left.
				o_y += o_pr[0];
				o_x += o_pr[1];
				if (o_y < m_ship_y - 2000) o_y += Math.Abs(o_pr[0]) / 3;
				if (o_y > m_ship_y + 2000) o_y -= Math.Abs(o_pr[0]) / 3;
				// The x velocity falls by 750 per frame while it is above -9000. Starting from 0
				// it reaches exactly -9000 after 12 frames and then stops changing.
				if (o_pr[1] > -9000) o_pr[1] -= 750;

				// The pickup half-size grows with o_pr[9]: 14000 + 14000*o_pr[9]*2000/10000. Level
				// 0 gives 14000 and level 2 gives 14000 + 5600 = 19600. The test is an
				// axis-aligned box around the item.
				rt = 14000 + 14000 * o_pr[9] * 2000 / 10000;
				if (m_ship_x < o_x + rt && m_ship_x >= o_x - rt && m_ship_y < o_y + rt && m_ship_y >= o_y - rt)
				{
					// Writes 10 into field 7 of the ship object. Cases 5, 34 and 41 only let their
					// hit land on the ship while that field reads 0.
					GameSystem.Write_OBJ_pr(my_nm, 7, 10);
					AppMain.snd_set(0);
					if (o_pr[8] == 0)
					{
						// o_pr[9] indexes both five-entry tables, so it must stay within 0 to 4.
						// With o_pr[9] = 2, Frag rises by 50 and my_sp by 150, and my_sp is then
						// clamped to max_sp.
						int[] place = {10, 20, 50, 100, 200};
						GameSystem.Frag += place[o_pr[9]];
						int[] plasp = {34, 75, 150, 200, 400};
						GameSystem.my_sp += plasp[o_pr[9]];
						if (GameSystem.my_sp >= GameSystem.max_sp) GameSystem.my_sp = GameSystem.max_sp;
						// A sys_data[3] of 2 or more enables the particle bursts used throughout
						// this method. The four particles share a random base direction and are
						// spaced 32 steps apart, a quarter of the 128-step angle range, so they
						// spread in a cross.
						if (sys_data[3] >= 2)
						{
							rt = rand(128);
							// Get_OBJ3 returns 0xffff when no slot is available, and the spawn is
							// then skipped. Otherwise the get_ fields set here are committed to
							// slot get_nm by Set_G_OBJ_Param.
							for (dx=0; dx<4; dx++) if (Get_OBJ3(0,4) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y;
								get_pr[1] = 4;
								get_pr[2] = 10;
								get_pr[6] = 5;
								get_pr[3] = ( rt + 32*dx ) & 127;
								get_pr[4] = 12;
								get_pr[5] = 2;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					else if (o_pr[8] == 1)
					{
						// r_timer is extended only if it is already above 60: 61 becomes 241,
						// while 60 or less is left alone.
						if (GameSystem.r_timer > 60)
							GameSystem.r_timer += 180;
						if (sys_data[3] >= 2)
						{
							rt = rand(128);
							for (dx=0; dx<4; dx++) if (Get_OBJ3(0,4) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y;
								get_pr[1] = 4;
								get_pr[2] = 11;
								get_pr[6] = 5;
								get_pr[3] = ( rt + 32*dx ) & 127;
								get_pr[4] = 12;
								get_pr[5] = 2;
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
					// Adds 5 to the score unless bit 32 of the stage's first type field is set.
					// Clearing o_f removes the item, though the animation and drawing code below
					// still runs on this frame.
					if ( (stage_tbl.stage_type[stage, 0] & 32) == 0 ) GameSystem.score += 5;
					o_f = 0;
				}

				// o_pr_ex[0] is an animation phase that advances 3 per frame and wraps at 128. The
				// frame (phase/2 + 6) % 11 picks one of 11 frames from a block chosen by o_pr[8].
				// For phase 40 it is (20+6)%11 = 4, so kind 0 shows frame 59.
				o_pr_ex[0] += 3;
				o_pr_ex[0] &= 127;
				
				if (o_pr[8] == 0) SPR_GET_CV(i, 5, 55+(o_pr_ex[0]/2+6)%11, 8);
				else if (o_pr[8] == 1) SPR_GET_CV(i, 5, 66+(o_pr_ex[0]/2+6)%11, 8);
				else SPR_GET_CV(i, 5, 77+(o_pr_ex[0]/2+6)%11, 8);

				// SPR_GET_RET tells whether SPR_GET_CV registered a sprite. Only then is the
				// sprite at SpriteSystem.spe scaled, to 10000 plus 2000 per o_pr[9] level.
				if (SPR_GET_RET)
				{
					SpriteSystem.spr_sz[SpriteSystem.spe] = 10000 + o_pr[9] * 2000;
				}

				// Removed once it drifts past the left edge at -190000; no other edge is checked
				// for this item.
				if (o_x < -190000) o_f = 0;
				break;
			case 4:	//Explode the effect
				GameSystem.OBJ_ALG_EXP_EFF(i);	
				s = -1;
				break;
			case 5:	//Zako shot part I processing for No. 1-3
				o_f |= 0x8000;
				o_f |= 0x0010;
				// o_pr[8] acts as a first-frame latch: this block runs once and then o_pr[8]
				// becomes 1. On that frame o_pr[12] is lowered by one when sys_data[1] is 0, stage
				// type bit 1 is clear and o_pr[12] is nonzero. Smoke is emitted half a step of
				// o_pr[4] ahead along heading o_pr[0], and two glow sprites are placed at the shot
				// itself.
				if (o_pr[8] == 0)
				{
					if (sys_data[1] == 0 && ( stage_tbl.stage_type[stage, 0] & 1 ) == 0 && o_pr[12] != 0) o_pr[12]--;
					if (sys_data[3] >= 2)
					{
						for (dx=0; dx<(3+rand(3)); dx++) if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x + ( (sin[o_pr[0]] * o_pr[4])>>1 );
							get_y = o_y - ( (sin[(o_pr[0]+32)&127] * o_pr[4])>>1 );
							get_pr[1] = 4;
							get_pr[2] = 0;
							get_pr[6] = 2+rand(3);
							get_pr[3] = ( o_pr[0]+rand(21)-10 ) & 127;
							get_pr[4] = 8+rand(2);
							get_pr[5] = 1+rand(3);
							Set_G_OBJ_Param(get_nm);
						}
					}
					// Screen coordinates are world coordinates divided by 500 and offset by 360
					// and 240. The same conversion recurs throughout the method.
					for (rt=0; rt<2; rt++) SpriteSystem.spr_get(0, 6, 0, 360 + o_x/500, 240 + o_y/500, 7, rand(128), 25 + rand(10), 0, 0xff8000);
					o_pr[8] += 1;
				}

				// The heading o_pr[0] indexes the 128-entry sin table for x. The entry 32 steps
				// later, a quarter turn, gives the y component, which is subtracted. The speed is
				// the table value times o_pr[4], halved.
				o_x += sin[o_pr[0]] * o_pr[4] / 2;
				o_y -= sin[(o_pr[0]+32)&127] * o_pr[4] / 2;
				Kiriage(i);
				// The hit box half-size against the ship is 3250, or 4750 when o_pr[12] is 2 or
				// more. A hit also needs field 7 of the ship object to be 0.
				rt = 3250;
				if (o_pr[12] >= 2) rt = 4750;
				if (GameSystem.Read_OBJ_pr(my_nm, 7) == 0 && m_ship_x < o_x + rt && m_ship_x >= o_x - rt && m_ship_y < o_y + rt && m_ship_y >= o_y - rt)
				{
					// Stores i + 1, never 0, in the ship's hit marker. The shot then bursts into 6
					// to 9 particles and is removed; the break skips the bounds check and drawing.
					GameSystem.Write_OBJ_hn(my_nm, 1 + i);
					SPR_GET_CV(i, 23, 23, 6);
					if (sys_data[3] >= 2)
					{
						for (dx=0; dx<(6+rand(4)); dx++) if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 4;
							get_pr[2] = 0;
							get_pr[6] = 3+rand(3);
							get_pr[3] = rand(128);
							get_pr[4] = 8+rand(2);
							get_pr[5] = 1+rand(3);
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f = 0;
					break;
				}
				// Leaving the play box of ±190000 by ±130000 removes the shot.
				if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
				{
					o_f = 0;
					break;
				}
				// anim plays frames 0, 1, 2, 3, 2, 1. Dividing o_pr[9] by 5 holds each frame for 5
				// frames, so one cycle lasts 30 frames. The frame block is 128 when o_pr[12]
				// exceeds 2 and 139 otherwise.
				int[] anim = {0, 1, 2, 3, 2, 1};
				if (o_pr[12] > 2) SPR_GET_CV(i | 0x10000, 5, 128 + anim[o_pr[9]/5%6], 7);
				else SPR_GET_CV(i | 0x10000, 5, 139 + anim[o_pr[9]/5%6], 7);
				o_pr[9]++;
				break;
			case 7:
				// o_pr[1] selects the motion. Mode 0 falls at the constant speed o_pr[0] and is
				// removed past y 70000. Modes 1 to 3 move ballistically with velocity (o_pr[2],
				// o_pr[3]) and acceleration (o_pr[4], o_pr[5]), and are removed past ±90000 in y
				// only.
				switch (o_pr[1])
				{
				case 0:
					// In mode 0, an o_pr[10] of 0 uses the sprite call without a frame argument;
					// any other value draws frame o_pr[10] - 1.
					o_y += o_pr[0];
					if (o_y > 70000) o_f = 0;
					else if (o_pr[10] == 0) SPR_GET_CV(i, o_pr[8], o_pr[9]);
					else SPR_GET_CV(i, o_pr[8], o_pr[10]-1, o_pr[9]);
					break;
				case 1:
					// Position is updated before velocity, so the first frame moves by the
					// starting velocity. For example vx 1000 with ax -100 moves 1000, then 900,
					// then 800.
					o_x += o_pr[2];
					o_pr[2] += o_pr[4];
					o_y += o_pr[3];
					o_pr[3] += o_pr[5];
					if (o_y < -90000 || o_y > 90000) o_f = 0;
					else SPR_GET_CV(i, o_pr[8], o_pr[9]);
					break;
				case 2:
					o_x += o_pr[2];
					o_pr[2] += o_pr[4];
					o_y += o_pr[3];
					o_pr[3] += o_pr[5];
					if (o_y < -90000 || o_y > 90000) o_f = 0;
					else SPR_GET_CV(i, o_pr[8], o_pr[7], o_pr[9]);
					break;
				case 3:
					o_x += o_pr[2];
					o_pr[2] += o_pr[4];
					o_y += o_pr[3];
					o_pr[3] += o_pr[5];
					if (o_y < -90000 || o_y > 90000) o_f = 0;
					else
					{
						// Mode 3 also drops one child per frame, 5000 below itself. Its heading is
						// 64 plus rand(15) - 7, and its Exp values are looked up from stage_tbl
						// using get_pr[0].
						SPR_GET_CV(i, o_pr[8], o_pr[7], o_pr[9]);
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y + 5000;
							get_pr[1] = 2;
							get_pr[3] = (rand(15) - 7 + 64) & 127;
							get_pr[4] = 5;
							get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
							get_pr[8] = 1;
							Set_G_OBJ_Param(get_nm);
						}
					}
					break;
				}
				break;
			case 8:	//No.0
				// JOP_NM selects the joint table and BASE_SCORE the score for this kind; both are
				// shared fields read by the helpers below. When M_B_Re_OBJ_KILL returns false, the
				// frame ends for this object before anything else runs.
				JOP_NM = 9; BASE_SCORE = 10;
				if (!M_B_Re_OBJ_KILL(i)) break;
				// Bit 0 of o_pr_ex[7] being clear means the attached parts are not yet built.
				// While it is clear, Get_Joint_OBJ is tried from entry Joint_set_p[JOP_NM][0], and
				// a failure ends the frame so the attempt repeats next frame. On success the part
				// vectors are set, and o_pr_ex[4] is rebuilt as the part count in its low 16 bits
				// and BASE_SCORE in its high 16 bits.
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					// o_pr_ex[5] packs two 16-bit sizes, and 0x0fa0 is 4000 in each half. The high
					// half drives the hit box below: 4000*6000/11000 = 2181, plus 4000. It also
					// sets the draw scale, 4000*10000/6000 = 6666. Case 500 parts read the low
					// half as their orbit radius.
					o_pr_ex[5] = 0x0fa00fa0;
				}
				Chk_ATK_LEVEL();
				
				// Drifts left 3250 per frame while y follows the sin table. Because & binds after
				// +, the index is ((o_pr[1]<<2) + 32) & 127, so the bob repeats every 32 frames.
				o_x -= 3250;
				o_y -= sin[(o_pr[1]<<2) + 32 & 127];
				//Boundary process
				if (o_x < -220000)
				{
					// The parts are killed together with the body when it leaves at -220000, a
					// wider left margin than the -190000 most cases use.
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				// Fires an aimed bullet when rand(40 - dif) gives 0, or on the frame where o_pr[1]
				// equals the scheduled o_pr[8]. Either way it fires only once x is right of
				// -90000. A higher dif shrinks the range, so random shots become more likely.
				if ((rand(40-GameSystem.dif)==0 || o_pr[8]==o_pr[1]) && o_x>-90000) Set_Eblt(0);
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/11000;
				// Hchk_OBJ gets a box of rt plus 4000 on each axis. Ene_c2 gets the score and rt
				// itself.
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				o_pr[1]++;
				// Animates the joints. For each part, entry dx*3 of joint vector row o_pr_ex[2]
				// names which O_mem pair to write, and entry dx*3+1 gives its base value. Adding
				// V_MOVE[(o_pr[14]/2 + dx) % 16] offsets each part by one step of a 16-entry wave
				// that advances every two frames, so neighbouring parts ripple out of phase. Case
				// 500 parts read these O_mem slots back as their joint angle.
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				// Draws the body at the scale taken from the high half of o_pr_ex[5]. o_hn is then
				// cleared, so the next frame starts with no hit marker.
				M_B_Re_OBJ(i, (((o_pr_ex[5]>>16) & 65535)*10000/6000));o_hn = 0;
				// The health bar shows while Status_HP_Fit() is true or the o_pr[15] countdown is
				// positive. HP and the second value are passed quartered, and o_dh[0] is split
				// into its low and high 16-bit halves.
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 9:	//No.1-1
				JOP_NM = 1; BASE_SCORE = 20;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					// o_pr_ex[0] is the body's facing, which case 500 parts add to their own
					// angle. Here it starts at 32.
					o_pr_ex[0] = 0x20;
					o_pr_ex[5] = 0x0fa00fa0;
				}
				Chk_ATK_LEVEL();
				
				// o_pr[0] is the state and o_pr[1] its frame counter. State 0 slides in at
				// o_pr[1]*600 per frame while o_pr[1] counts down, so a start of 10 covers 6000 +
				// 5400 + ... + 600 = 33000 in 10 frames. At zero, o_pr[8] picks the attack: 0 goes
				// to state 1 and 1 to state 4. Any other value goes to state 5 when y < 0,
				// otherwise state 6.
				switch (o_pr[0])
				{
				case 0:
					o_x -= (o_pr[1] * 600);
					o_pr[1]--;
					if (o_pr[1] == 0)
					{
						if (o_pr[8] == 0) {
							o_pr[0] += 1;
						} else if (o_pr[8] == 1) {
							o_pr[0] = 4;
						} else {
							if (o_y<0) o_pr[0] = 5;
							else o_pr[0] = 6;
						}
					}
					break;
				case 1:
					// State 1 triggers the joint attack on every frame of a window. The window is
					// frames 10 to 14 when sys_data[1] is 0 and stage type bit 1 is clear, and
					// frames 8 to 17 otherwise. If Kick_ATTACK_Joint_OBJ returns false,
					// DUMMY_ATK_Prc runs instead. At frame 24 the enemy retreats upward (state 2)
					// or downward (state 3) depending on its side.
					if (sys_data[1] == 0 && ( stage_tbl.stage_type[stage, 0] & 1 ) == 0) {
						//Normal
						if (o_pr[1] >= 10 && o_pr[1] < 15) {
							AppMain.snd_set(9);
							if (!Kick_ATTACK_Joint_OBJ(0, 5, 0, ATK_LEVEL, 0)) {
								DUMMY_ATK_Prc(i);
							}
						}
					} else {
						//Hard
						if (o_pr[1] >= 8 && o_pr[1] < 18) {
							AppMain.snd_set(9);
							if (!Kick_ATTACK_Joint_OBJ(0, 5, 0, ATK_LEVEL, 0)) {
								DUMMY_ATK_Prc(i);
							}
						}
					}
					o_pr[1]++;
					if (o_pr[1] == 24)
					{
						o_pr[1] = 0;
						if (o_y<0) o_pr[0] = 2;
						else o_pr[0] = 3;
					}
					break;
				case 2:
					// During the retreat the speed grows by one step per frame up to 18. That caps
					// it at 4500 vertically and 7200 to the right per frame.
					o_y -= (250 * o_pr[1]);
					o_x += (o_pr[1] * 400);
					if (o_pr[1] < 18) o_pr[1] += 1;
					break;
				case 3:
					o_y += (250 * o_pr[1]);
					o_x += (o_pr[1] * 400);
					if (o_pr[1] < 18) o_pr[1] += 1;
					break;
				case 4:
					// State 4 attacks once, on frame 8, and retreats at frame 20 like state 1.
					if (o_pr[1] == 8) if (!Kick_ATTACK_Joint_OBJ(0, 5, 1, ATK_LEVEL, 0)){DUMMY_ATK_Prc(i);} //The detection range is wider at No. 2-1.
					o_pr[1] += 1;
					if (o_pr[1] == 20)
					{
						o_pr[1] = 0;
						if (o_y<0) o_pr[0] = 2; else o_pr[0] = 3;
					}
					break;
				case 5:
					if (o_pr[1] >= 8 && o_pr[1] <= 16) {
						AppMain.snd_set(9);
						// Because & binds after + and -, the angle is (90 + (o_pr[1]-4)*3) & 127.
						// Frame 8 gives 102 and frame 16 gives 126, a sweep of 3 steps per frame.
						// State 6 mirrors it, from 90 down to 66.
						if (!Kick_ATTACK_Joint_OBJ(0, 5, 2, ATK_LEVEL, 90 + (o_pr[1]-4)*3 & 127)){DUMMY_ATK_Prc(i);}
					}
					o_pr[1] += 1;
					if (o_pr[1] == 20)
					{
						o_pr[1] = 0;
						if (o_y<0) o_pr[0] = 2; else o_pr[0] = 3;
					}
					break;
				case 6:
					if (o_pr[1] >= 8 && o_pr[1] <= 16) {
						AppMain.snd_set(9);
						if (!Kick_ATTACK_Joint_OBJ(0, 5, 2, ATK_LEVEL, 102 - (o_pr[1]-4)*3 & 127)){DUMMY_ATK_Prc(i);}
					}
					o_pr[1] += 1;
					if (o_pr[1] == 20)
					{
						o_pr[1] = 0;
						if (o_y<0) o_pr[0] = 2; else o_pr[0] = 3;
					}
					break;
				}
				//Boundary process
				if (o_x > 190000)
				{
					// This kind leaves to the right, so it is removed past +190000 rather than at
					// the left edge.
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				// A size of 4000 from o_pr_ex[5] gives rt = 4000*6000/10000 = 2400 and a hit box
				// of 6400.
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 10:	//No.1-2
				// Cases 10 and 11 share joint table 11 and mirror each other. Case 10 turns its
				// heading o_pr[2] down by 2 per frame and drifts y by +2000 in state 0; case 11
				// does the opposite.
				JOP_NM = 11; BASE_SCORE = 10;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					// 0x1388 is 5000 in both halves, so rt becomes 3000, the hit box 7000 and the
					// draw scale 8333.
					o_pr_ex[5] = 0x13881388;
				}
				Chk_ATK_LEVEL();
				
				switch (o_pr[0])
				{
				case 0:
					// State 0 runs for 24 frames at speed 6, curving 2 heading steps per frame (48
					// steps, over a third of a turn), plus a 2000 drift in y.
					o_x += sin[o_pr[2]]*6;
					o_y = o_y - sin[(o_pr[2]+32)&127]*6 + 2000;
					o_pr[2] = (o_pr[2]-2)&127;
					o_pr[1] += 1;
					if (o_pr[1] == 24)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					o_x += sin[o_pr[2]]*5;
					o_y -= sin[(o_pr[2]+32)&127]*5;
					o_pr[2] = (o_pr[2]-3)&127;
					o_pr[1]++;
					if (o_pr[1] == 26)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					// During the 26 frames of state 1, an aimed shot fires with chance 1 in (48 -
					// dif), but only while o_y is below 35000.
					if (rand(48-GameSystem.dif)==0 && o_y < 35000)
					{
						Set_Eblt(0);
					}
					break;
				case 2:
					// State 2 speeds up by one unit every 9 frames and turns until the heading
					// reaches 104. It never changes state again, so only the left edge ends it.
					o_x += sin[o_pr[2]]*(6+o_pr[1]/9);
					o_y = o_y - sin[(o_pr[2]+32)&127]*(6+o_pr[1]/9) - 2000;
					if (o_pr[2] < 104) o_pr[2] = o_pr[2] + 1 & 127;
					o_pr[1] += 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				// Copies the heading into o_pr_ex[0], the facing that case 500 parts rotate with.
				o_pr_ex[0] = o_pr[2];
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 11:	//No.1-3
				JOP_NM = 11; BASE_SCORE = 10;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x13881388;
				}
				Chk_ATK_LEVEL();
				
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2]]*6;
					o_y = o_y - sin[(o_pr[2]+32)&127]*6 - 2000;
					o_pr[2] = (o_pr[2]+2)&127;
					o_pr[1] += 1;
					if (o_pr[1] == 24)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					o_x += sin[o_pr[2]]*5;
					o_y -= sin[(o_pr[2]+32)&127]*5;
					o_pr[2] = (o_pr[2]+3)&127;
					o_pr[1]++;
					if (o_pr[1] == 26)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					if (rand(48-GameSystem.dif)==0 && o_y < 35000)
					{
						Set_Eblt(0);
					}
					break;
				case 2:
					o_x += sin[o_pr[2]]*(6+o_pr[1]/9);
					o_y = o_y - sin[(o_pr[2]+32)&127]*(6+o_pr[1]/9) + 2000;
					// Here the heading decreases while it lies outside 65 to 72. Coming down from
					// above, it stops at 72. From 64 or below it keeps falling, wraps from 0 to
					// 127, and then comes down to 72.
					if (o_pr[2] > 72 || o_pr[2] <= 64) o_pr[2] = o_pr[2] - 1 & 127;
					o_pr[1] += 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				o_pr_ex[0] = o_pr[2];
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 12:
				// A plain projectile with no parts. Its x velocity o_pr[0] falls by 30 + o_pr[4]
				// each frame, so it speeds up toward the left, while o_pr[1] is a constant y
				// velocity.
				o_f |= 512;
				o_x += o_pr[0];
				o_y += o_pr[1];
				o_pr[0] = o_pr[0] - (30 + o_pr[4]);
				// The removal box reaches further on the left (-210000) than on the right
				// (190000).
				if (o_x < -210000 || o_x > 190000 || o_y < -150000 || o_y > 150000)
				{
					o_f = 0;
					break;
				}
				Hchk_OBJ(11500, 11500, 1);
				Ene_c2(1, 8000, 9000);
				// Draws two sprites from set 27 with random frames 8 to 11. Each one registered
				// gets flag bits 0x10 and 0x08 and has its parameter 4 set to 128.
				SPR_GET_CV(i, 27, 8+rand(4), 8);
				if (SPR_GET_RET) {
					SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
					SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
				}
				SPR_GET_CV(i, 27, 8+rand(4), 8);
				if (SPR_GET_RET) {
					SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
					SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
				}
				break;
			case 13:	//No.2
				// Joint table 5, score 50. The size comes from the spawn value o_pr[2] and fills
				// both halves of o_pr_ex[5], so o_pr[2] = 6000 gives rt = 3272 and a hit box of
				// 7272.
				JOP_NM = 5;BASE_SCORE = 50;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = (o_pr[2]<<16)+o_pr[2];
				}
				Chk_ATK_LEVEL();
				
				// Moves left by o_pr[3] per frame while the facing o_pr_ex[0] turns by o_pr[8] per
				// frame, which rotates the attached parts.
				o_x -= o_pr[3];
				o_pr_ex[0] += o_pr[8];
				o_pr_ex[0] &= 127;
				//Boundary process
				if (o_x < -220000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/11000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				o_pr[1]++;
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 14:	//No.3-1
				// Variant pr[8] == 4 has no attached parts and leaves the switch early, to the
				// shared write back.
				if (o_pr[8] == 4)
				{
					// Bomber B
					BASE_SCORE = 20;
					
					o_f |= 512;
					switch (o_pr[0]) {
					case 0:
						//Straight ahead until the width diameter of the player's ship is cross.
						x1 = (o_x - m_ship_x)/500;
						y1 = (o_y - m_ship_y)/500;
						pr1 = 25;
						if (o_pr[9] == 2) pr1 += 4;
						else if (o_pr[9] == 1) pr1 += 8;
						if (Math.Sqrt(x1*x1 + y1*y1) < (pr1 * 3))
						{
							//Launch subject
							AppMain.snd_set(7);
							// Aims at the ship with Eb_s and fires 8 bullets 16 steps apart,
							// covering the whole 128-step circle starting from that aim.
							o_pr[2] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							for (eb=0; eb<8; eb++)
							{
								if (Get_OBJ3(0,5) != 0xffff)
								{
									get_pr[4] = 4;
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = o_pr[2] + (eb*16) & 127; 
									Set_G_OBJ_Param(get_nm);
								}
							}
							//Launch a separate weapon
							if (sys_data[3] >= 2)
							{
								// pr1 is reused as the extra debris count. When particles are
								// enabled it is 2 and one flash object is spawned first; otherwise
								// it is 0. So 7 or 5 debris pieces follow.
								pr1 = 2;
								if (Get_OBJ3(0, 4) != 0xffff) 
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 3;
									get_pr[3] = 20;
									get_pr[2] = 256;
									get_pr[8] = 20;
									get_pr_ex[2] = 0xd0d0d0;
									Set_G_OBJ_Param(get_nm);
								}
							}
							else pr1 = 0;
							for (eb=0; eb<5+pr1; eb++)
							{
								if (Get_OBJ(0, 4) != 0xffff) 
								{
									// Each debris piece gets a random offset whose magnitude is
									// below 2500, since % keeps it under the divisor. Its type
									// alternates with eb % 2, it copies the Exp value for that
									// type from stage_tbl, and its heading is 64 with up to 6
									// steps of spread.
									get_x = o_x + rand_nextInt() % 2500;
									get_y = o_y + rand_nextInt() % 2500;
									get_pr[0] = (eb%2);
									get_pr[3] = 64 + rand(13) - 6;
									get_pr[4] = 13;
									get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
									Set_G_OBJ_Param(get_nm);
								}
							}
							
							
							// The bomber removes itself on the frame it bursts.
							o_f = 0;
						} else {
							// Until triggered, it slides left at o_pr[1]*500 per frame and draws a
							// ring of size pr1*4 + 8, which is 108 at the base radius. In the
							// colour argument << binds after +, so (0xe3 + (o_pr[3]%8)*4) << 16
							// steps from 0xe3 to 0xff over 8 frames.
							o_x -= (o_pr[1] * 500);
							
							o_pr[3]++;
							SpriteSystem.spr_get(0, 10, 3, 360 + o_x/500, 240 + o_y/500, 9, pr1*4+8, pr1*4+8, 0xe3+((o_pr[3]%8)*4)<<16, 0);
							
						}
						break;
					case 8:
						// State 8 pushes the bomber along heading o_pr[2] at a speed that falls by
						// one each frame. At zero it returns to state 0 with o_pr[9] = 2 (trigger
						// radius 87), speed 5 and heading 0.
						o_x += sin[o_pr[2]]*o_pr[1]/2;
						o_y -= sin[(o_pr[2]+32)&127]*o_pr[1]/2;
						o_pr[1]-= 1;
						if (o_pr[1]==0)
						{
							o_pr[9] = 2;
							o_pr[1] = 5;
							o_pr[2] = 0;
							o_pr[0] = 0;
						}
						break;
					}
					Hchk_OBJ(11000, 12000, BASE_SCORE);
					Ene_c2(BASE_SCORE, 7000, 8000);
					// The sprite frame is the heading divided by 8, giving 16 directions. The
					// sprite gets the flash flags only when the bomber is dead or was hit this
					// frame (o_hn nonzero), after which o_hn is cleared. A dead bomber drops an
					// item with chance 1 in 12.
					SPR_GET_CV(i, 52, (o_pr[2]>>3)&15, 6);
					if (o_h <= 0 || o_hn != 0) {
						if (SPR_GET_RET) {
							SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
							SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
						}
					}
					o_hn = 0;
					if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
					if (Status_HP_Fit() || o_pr[15] > 0) {
						o_pr[15] -= 1;
						Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
					}
					break;
				}
				// The other variants carry parts: variant 5 uses joint table 3 and the rest use
				// table 2. 0x1194 is 4500 in each half of o_pr_ex[5], giving rt 2700 and a hit box
				// of 6700.
				if (o_pr[8] == 5) JOP_NM = 3;
				else JOP_NM = 2;
				BASE_SCORE = 30;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x11941194;
				}
				Chk_ATK_LEVEL();
				
				// o_pr[8] picks the behaviour. Variant 0 slides in at o_pr[1]*500 per frame while
				// o_pr[1] counts down; then state 1 counts back up from 0. It fires an 8-way ring
				// from heading o_pr[2] on its fourth frame (o_pr[1] == 3) and bursts into debris
				// and removes itself on its sixth.
				switch (o_pr[8]) {
				case 0:
					switch (o_pr[0])
					{
					case 0:
						o_x -= (o_pr[1] * 500);
						o_pr[1]-= 1;
						if ( o_pr[1]==0)
						{
							o_pr[0] += 1;
						}
						break;
					case 1:
						if (o_pr[1] == 3)
						{
							for (eb=0; eb<8; eb++)
							{
								if (Get_OBJ3(0,5) != 0xffff)
								{
									get_pr[4] = 4;
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = o_pr[2] + (eb*16) & 127; 
									Set_G_OBJ_Param(get_nm);
								}
							}
						}
						o_pr[1]++;
						if (o_pr[1] == 6)
						{
							AppMain.snd_set(7);
							//Launch a separate weapon
							if (sys_data[3] >= 2)
							{
								pr1 = 2;
								if (Get_OBJ3(0, 4) != 0xffff) 
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 3;
									get_pr[3] = 20;
									get_pr[2] = 256;
									get_pr[8] = 20;
									get_pr_ex[2] = 0xd0d0d0;
									Set_G_OBJ_Param(get_nm);
								}
							}
							else pr1 = 0;
							for (eb=0; eb<5+pr1; eb++) {
								if (Get_OBJ(0, 4) != 0xffff) 
								{
									get_x = o_x + rand_nextInt() % 2500;
									get_y = o_y + rand_nextInt() % 2500;
									get_pr[0] = (eb%2);
									get_pr[3] = 64 + rand(13) - 6;
									get_pr[4] = 13;
									get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
									Set_G_OBJ_Param(get_nm);
								}
							}
							o_f = 0;
						}
						break;
					// State 8 is a knock-back glide that slows to zero. It then re-aims o_pr[2] at
					// the ship and drops into state 1 with the count at 0, ready for the ring and
					// the burst.
					case 8:
						o_x += sin[o_pr[2]]*o_pr[1]/2;
						o_y -= sin[(o_pr[2]+32)&127]*o_pr[1]/2;
						o_pr[1]-=1;
						if (o_pr[1]==0)
						{
							o_pr[0] = 1;
							o_pr[2] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							
						} 
						break;
					}
					break;
				case 1:
					// Variants 1 and 2 fly left at o_pr[1]*400 while turning their facing 3 steps
					// per frame, in opposite directions. Once past x -90000 they trigger the joint
					// attack every third frame, counted by o_pr[3]. Variant 3 turns 2 steps per
					// frame and attacks every second frame.
					o_f |= 512;
					o_x -= o_pr[1]*400;
					o_pr[2] += 3;
					o_pr[2] &= 127;
					if (o_x > -90000 && o_pr[3]%3 == 0)
					{
						if (!Kick_ATTACK_Joint_OBJ(8, 2, 6, ATK_LEVEL, 0))
						{
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[3]++;
					break;
				case 2:
					o_f |= 512;
					o_x -= o_pr[1] *400;
					o_pr[2] -= 3;
					o_pr[2] &= 127;
					if (o_x > -90000 && o_pr[3]%3 == 0)
					{
						if (!Kick_ATTACK_Joint_OBJ(8, 2, 6, ATK_LEVEL, 0))
						{
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[3]++;
					break;
				case 3:
					o_f |= 512;
					o_x -= o_pr[1] *400;
					o_pr[2] += 2;
					o_pr[2] &= 127;
					if (o_x > -90000 && o_pr[3]%2 == 0)
					{
						if (!Kick_ATTACK_Joint_OBJ(15, 2, 6, ATK_LEVEL, 0))
						{
							DUMMY_ATK_Prc(i);
						}
					}
					o_pr[3]++;
					break;
				case 5:
					switch (o_pr[0])
					{
					case 0:
						o_x -= (o_pr[1])*400;
						o_pr[1]-= 1;
						if ( o_pr[1]==0)
						{
							o_pr[0] += 1;
						}
						break;
					case 1:
						// In variant 5's state 1, the enemy attacks on even frames and turns its
						// facing 4 steps per frame, up when left of centre and down when right of
						// it. At frame 32 it bursts like variant 0.
						if (o_pr[1] %2 == 0)
						{
							if (!Kick_ATTACK_Joint_OBJ(15, 2, 6, ATK_LEVEL, 0))
							{
								DUMMY_ATK_Prc(i);
							}
						}
						if (o_x < 0) o_pr[2] += 4;
						else o_pr[2] -= 4;
						o_pr[2] &= 127;
						o_pr[1]++;
						if (o_pr[1] == 32)
						{
							AppMain.snd_set(7);
							//Launch a separate weapon
							if (sys_data[3] >= 2)
							{
								pr1 = 2;
								if (Get_OBJ3(0, 4) != 0xffff) 
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 3;
									get_pr[3] = 20;
									get_pr[2] = 256;
									get_pr[8] = 20;
									get_pr_ex[2] = 0xd0d0d0;
									Set_G_OBJ_Param(get_nm);
								}
							}
							else pr1 = 0;
							for (eb=0; eb<5+pr1; eb++) {
								if (Get_OBJ(0, 4) != 0xffff) 
								{
									get_x = o_x + rand_nextInt() % 2500;
									get_y = o_y + rand_nextInt() % 2500;
									get_pr[0] = (eb%2);
									get_pr[3] = 64 + rand(13) - 6;
									get_pr[4] = 13;
									get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
									Set_G_OBJ_Param(get_nm);
								}
							}
							o_f = 0;
						}
						break;
					case 8:
						o_x += sin[o_pr[2]]*o_pr[1]/2;
						o_y -= sin[(o_pr[2]+32)&127]*o_pr[1]/2;
						o_pr[1]-= 1;
						if (o_pr[1]==0)
						{
							o_pr[0]=1;
						}
						break;
					}
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				// o_pr_ex[0] takes the heading after the hit checks and before the joint update.
				o_pr_ex[0] = o_pr[2];
				SELF_EXP_PRC(i);
				for (dx = 0; dx < (o_pr_ex[4]&0xffff); dx++)
				{
					O_mem[64 + stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, (((o_pr_ex[5]>>16) & 65535)*10000/6000));o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 15:	//No.3-2
				//No.3 is similar (2 symmetric patterns are running on top and bottom)
				JOP_NM = 6; BASE_SCORE = 15;
				// Cases 15 and 16 share joint table 6, score 15 and size 3000 (0x0bb8), giving rt
				// 1800 and a hit box of 5800. They differ only in the sign of the y drift and of
				// every heading change.
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x0bb80bb8;
				}
				Chk_ATK_LEVEL();
				
				switch (o_pr[0])
				{
				case 0:
					// State 0 lasts 34 frames. The x speed is 6 + (34 - o_pr[1])/6, falling from
					// 11 at frame 0 to 6 at the end. The y drift is -400 per frame here and +400
					// in case 16.
					o_x += sin[o_pr[2] & 127]*(6+(34-o_pr[1])/6);
					o_y = o_y - sin[(o_pr[2]+32) & 127]*6 - 400;
					o_pr[1] += 1;
					if (o_pr[1] == 34)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					// State 1 lasts 68 frames. The heading turns 3 steps per frame (204 steps,
					// more than a full turn) while x gains 600 per frame, giving a looping path.
					// Each frame fires with chance 1 in (58 - dif).
					o_x = o_x + sin[o_pr[2] & 127]*6 + 600;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					o_pr[2] = (o_pr[2]+3) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 68)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					if (rand(58-GameSystem.dif)==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					// State 2 turns the other way for 20 frames. State 3 then flies straight,
					// speeding up every 9 frames, until the left edge removes it.
					o_pr[2] = (o_pr[2]-1) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 20)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 3:
					o_x += sin[o_pr[2] & 127]*(6+o_pr[1]/9);
					o_y -= sin[(o_pr[2]+32) & 127]*(6+o_pr[1]/9);
					o_pr[1] += 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				o_pr_ex[0] = o_pr[2];
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) ); o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 16:	//Bomber 1 maru
				JOP_NM = 6; BASE_SCORE = 15;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x0bb80bb8;
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2] & 127]*(6+(34-o_pr[1])/6);
					o_y = o_y - sin[(o_pr[2]+32) & 127]*6 + 400;
					o_pr[1] += 1;
					if (o_pr[1] == 34)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					o_x = o_x + sin[o_pr[2] & 127]*6 + 600;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					o_pr[2] = (o_pr[2]-3) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 68)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					if (rand(58-GameSystem.dif)==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					o_pr[2] = (o_pr[2]+1) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 20)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 3:
					o_x += sin[o_pr[2] & 127]*(6+o_pr[1]/9);
					o_y -= sin[(o_pr[2]+32) & 127]*(6+o_pr[1]/9);
					o_pr[1] += 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				o_pr_ex[0] = o_pr[2];
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) ); o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 18:	//Smoke route
				// Joint table 7, score 15; this case does not assign o_pr_ex[5] in its first-frame
				// block.
				JOP_NM = 7; BASE_SCORE = 15;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					// State 0 moves left 2800 per frame until it is less than 20000 to the right
					// of the ship's x. It then dives toward the ship's side: state 1 when its y is
					// below the ship's, state 2 otherwise.
					o_x -= 2800;
					if (o_x < -190000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					}
					else if (o_x < m_ship_x + 20000)
					{
						if (o_y < m_ship_y)
							o_pr[0] = 1;
						else
							o_pr[0] = 2;
						o_pr[1] = 0;
					}
					break;
				case 1:
					// The dive keeps moving 1400 per frame to the left and accelerates vertically
					// by 450 per frame from rest. After 10 frames the speed value is 4500 and it
					// has covered 20250. It is removed past ±140000 in y.
					o_x -=	1400;
					o_y +=	o_pr[1];
					o_pr[1] += 450;
					if (o_y > 140000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					}
					break;
				case 2:
					o_x -=	1400;
					o_y +=	o_pr[1];
					o_pr[1] -= 450;
					if (o_y < -140000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					}
					break;
				}
				//Important order
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) ); o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 21:	//Crack bullets (flat)
				// Bits 16 and 512 of o_f are set every frame. o_pr[8] selects the bullet kind, and
				// kinds 8 and 9 form a brake-then-aim sequence.
				o_f |= 16;
				o_f |= 512;
				switch (o_pr[8])
				{
				case 0:
				case 2:
					// Kinds 0 and 2 emit a shock wave on their first frame (o_pr[2] still 0), fly
					// along o_pr[0], and gain one unit of speed every other frame. The sprite
					// frame is ((heading >> 3) - 4) & 15, which is 16 directions shifted by four
					// frames, so heading 32 shows frame 0.
					if (o_pr[2] == 0) Shock_wave(i, 15, 16777215);
					o_x += sin[o_pr[0]]*o_pr[1];
					o_y -= sin[(o_pr[0]+32)&127]*o_pr[1];
					if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					} else {
						if (o_pr[2] %2 == 0) o_pr[1] += 1;
						o_pr[2]++;
						if (o_pr[8] == 2) SPR_GET_CV(i, 42, (((o_pr[0]&127)>>3)-4)&15, 7);
						else SPR_GET_CV(i, 42, (((o_pr[0]&127)>>3)-4)&15, 6);
					}
					break;
				case 1:
					// On its first frame (o_pr[9] is 0), kind 1 puffs smoke and a flash half a
					// step of o_pr[4] ahead. o_pr[4] is also its turn per frame, so the bullet
					// curves. Its speed rises every third frame, it spawns a trail child each
					// frame, and after 100 frames it bursts and removes itself.
					if (o_pr[9] == 0) {
						//Smoke display
						if (sys_data[3] >= 2)
						{
							for (dx=0; dx<(3+rand(3)); dx++) if (Get_OBJ3(0,4) != 0xffff)
							{
								get_x = o_x + ( (sin[o_pr[0]] * 4)>>1 );
								get_y = o_y - ( (sin[(o_pr[0]+32)&127] * 4)>>1 );
								get_pr[1] = 4;
								get_pr[2] = 0;
								get_pr[6] = 2+rand(3);
								get_pr[3] = ( o_pr[0]+rand(21)-10 ) & 127;
								get_pr[4] = 8+rand(2);
								get_pr[5] = 1+rand(3);
								Set_G_OBJ_Param(get_nm);
							}
						}
						SPR_GET_CV(i, 23, 23, o_x+( (sin[o_pr[0]] * o_pr[4])>>1 ), o_y-( (sin[(o_pr[0]+32)&127] * o_pr[4])>>1 ), 6);
						o_pr[9]+=1;
					}
					o_x += sin[o_pr[0]]*o_pr[1];
					o_y -= sin[(o_pr[0]+32)&127]*o_pr[1];
					if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					} else {
						if (o_pr[2] %3 == 0) o_pr[1] += 1;
						o_pr[2]++;
						o_pr[0] += o_pr[4];
						o_pr[0] &= 127;
						if (o_pr[2] >= 100) {
							if (sys_data[3] >= 2)
							{
								for (dx=0; dx<(6+rand(4)); dx++) if (Get_OBJ3(0,4) != 0xffff)
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 4;
									get_pr[2] = 0;
									get_pr[6] = 3+rand(3);
									get_pr[3] = rand(128);
									get_pr[4] = 8+rand(2);
									get_pr[5] = 1+rand(3);
									Set_G_OBJ_Param(get_nm);
								}
							}
							o_f = 0;
						}
						// Bomb Bullet B
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[0] = 0;
							get_pr[1] = 6;
							// The trail child takes its Exp values from entry 6, type 0 plus 6.
							get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]+6];
							Set_G_OBJ_Param(get_nm);
						}
						SPR_GET_CV(i, 23, 0, 6);
					}
					break;
				case 8:	//At the end of the straight
					// Kind 8 starts like kind 1 but brakes: its speed falls by 2 per frame while
					// the heading turns by o_pr[5]. Once the speed reaches 0 or less it becomes
					// kind 9, aimed at the ship. o_pr[2] keeps counting, so kind 9's 100-frame
					// limit includes the braking frames.
					if (o_pr[9] == 0) {
						//Smoke display
						if (sys_data[3] >= 2) {
							for (dx=0; dx<(3+rand(3)); dx++) if (Get_OBJ3(0,4) != 0xffff)
							{
								get_x = o_x + ( (sin[o_pr[0]] * 4)>>1 );
								get_y = o_y - ( (sin[(o_pr[0]+32)&127] * 4)>>1 );
								get_pr[1] = 4;
								get_pr[2] = 0;
								get_pr[6] = 2+rand(3);
								get_pr[3] = ( o_pr[0]+rand(21)-10 ) & 127;
								get_pr[4] = 8+rand(2);
								get_pr[5] = 1+rand(3);
								Set_G_OBJ_Param(get_nm);
							}
						}
						SPR_GET_CV(i, 23, 23, o_x+( (sin[o_pr[0]] * o_pr[4])>>1 ), o_y-( (sin[(o_pr[0]+32)&127] * o_pr[4])>>1 ), 6);
						o_pr[9]+=1;
					}
					o_x += sin[o_pr[0]]*o_pr[1];
					o_y -= sin[(o_pr[0]+32)&127]*o_pr[1];
					if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					} else {
						//Brake
						o_pr[1] -= 2;
						o_pr[0] += o_pr[5];
						o_pr[0] &= 127;
						o_pr[2]++;
						if (o_pr[1] <= 0) {
							//Bomb Bullet A
							o_pr[8] = 9;
							o_pr[0] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
						}
						SPR_GET_CV(i, 23, 25, 6);
					}
					break;
				case 9:	//Accelerated bombing bullet process
					// Kind 9 flies along its aim, gaining one unit of speed per frame up to 12 and
					// turning by o_pr[4] each frame.
					o_x += sin[o_pr[0]]*o_pr[1];
					o_y -= sin[(o_pr[0]+32)&127]*o_pr[1];
					if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					} else {
						//Flying process
						if (o_pr[1] < 4) o_pr[1] += 1;
						else if (o_pr[1] < 12) o_pr[1] += 1;
						o_pr[2]++;
						o_pr[0] += o_pr[4];
						o_pr[0] &= 127;
						if (o_pr[2] >= 100) {
							if (sys_data[3] >= 2)
							{
								for (dx=0; dx<(6+rand(4)); dx++) if (Get_OBJ3(0,4) != 0xffff)
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 4;
									get_pr[2] = 0;
									get_pr[6] = 3+rand(3);
									get_pr[3] = rand(128);
									get_pr[4] = 8+rand(2);
									get_pr[5] = 1+rand(3);
									Set_G_OBJ_Param(get_nm);
								}
							}
							o_f = 0;
						}
						// Bomb bullet B
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[0] = 0;
							get_pr[1] = 6;
							get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]+6];
							Set_G_OBJ_Param(get_nm);
						}
						SPR_GET_CV(i, 23, 0, 6);
					}
					break;
				}
				// Every kind shares a fixed hit box of 11000, scored at 1.
				Hchk_OBJ(11000, 11000, 1);
				Ene_c2(1, 7000, 8000);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 22:	//Enemy ① Searchlight Search Light
				// Joint table 0, score 20, size 4000.
				JOP_NM = 0;BASE_SCORE=20;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x0fa00fa0;
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					// State 0 brakes in: x falls by o_pr[1], which drops 250 per frame. From 3000
					// it moves 3000, 2750 and so on, and switches to state 1 once the speed is 250
					// or less.
					o_x -= o_pr[1];
					if (o_pr[1] > 250) o_pr[1] = o_pr[1] - 250;
					else {o_pr[0] = 1;o_pr[1]=0;}
					break;
				case 1:
					o_pr[1]++;
					if (o_pr[1] == 2)
					{
						// On frame 2 of state 1, o_pr[2] chooses the attack. A value of 1 calls
						// Kick_ATTACK_Joint_OBJ with 16 and sound 8, and 2 calls it with 17 and
						// sound 9. The else belongs only to the second test, so it runs for every
						// value except 2. It fires an aimed Set_Eblt(1) shot plus bullets in the
						// same direction at speeds 5 and 7; speed 6 is skipped.
						if (o_pr[2] == 1)
						{
							AppMain.snd_set(8);
							if (!Kick_ATTACK_Joint_OBJ(15, 4, 16, ATK_LEVEL, 0))
							{
								DUMMY_ATK_Prc(i);
							}
						}
						if (o_pr[2] == 2)
						{
							AppMain.snd_set(9);
							if (!Kick_ATTACK_Joint_OBJ(15, 4, 17, ATK_LEVEL, 0))
							{
								DUMMY_ATK_Prc(i);
							}
						}
						else
						{
							r = Set_Eblt(1);
							for (eb=0; eb<3; eb++)
							{
								if (eb == 1)
								{
								}
								else if (Get_OBJ3(0, 5) != 0xffff)
								{
									get_pr[4] = (5+eb);
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = r;
									Set_G_OBJ_Param(get_nm);
								}
							}
						}
					}
					// At frame 5 the enemy leaves to the left, accelerating by 500 per frame up to
					// 5500.
					if (o_pr[1] == 5)
					{
						o_pr[0] = 2;o_pr[1] = 0;
					}
					break;
				case 2:
					o_x -= o_pr[1];
					if (o_pr[1] < 5500) o_pr[1] = (o_pr[1]+500);
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);
				for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) ); o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 23:	//Enemy ② Jellyfish Jellyfish
				// Cases 23 and 24 share joint table 10, score 10 and size 5000 (rt 3000). They
				// differ in turn direction, final heading and the edge they leave by.
				JOP_NM = 10; BASE_SCORE = 10;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x13881388;
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					// State 0 drifts along the heading at speed 4 for 22 frames. State 1 moves 8
					// in x but only 6 in y for 70 frames, tracing an ellipse, turning 2 steps per
					// frame (140 steps, a little over one turn). It fires when rand_nextInt() %
					// (29 - dif) is 0.
					o_x += sin[o_pr[2] & 127]*4;
					o_y -= sin[(o_pr[2]+32) & 127]*4;
					o_pr[1] += 1;
					if (o_pr[1] == 22)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					o_x += sin[o_pr[2] & 127]*8;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					o_pr[2] = (o_pr[2]-2) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 70)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					if ((rand_nextInt() % (29-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					// State 2 turns until the heading reaches 80 and leaves through the bottom at
					// y 140000.
					if (o_pr[2] < 80) o_pr[2] = o_pr[2] + 1 & 127;
					if (o_y > 140000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					}
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				// o_pr[4] changes by 5 steps per frame, backwards here and forwards in case 24. It
				// is added to the heading to give the parts' facing, so the parts spin
				// independently of the flight path.
				o_pr[4] -= 5;
				o_pr_ex[0] = o_pr[2] + o_pr[4] & 127;
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);
				for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 24:	 //Enemy ② For top and bottom
				JOP_NM = 10; BASE_SCORE = 10;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x13881388;
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2] & 127]*4;
					o_y -= sin[(o_pr[2]+32) & 127]*4;
					o_pr[1] += 1;
					if (o_pr[1] == 22)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					break;
				case 1:
					o_x = o_x + sin[o_pr[2] & 127]*8;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					o_pr[2] = (o_pr[2]+2) & 127;
					o_pr[1] += 1;
					if (o_pr[1] == 70)
					{
						o_pr[0]+=1; o_pr[1] = 0;
					}
					if ((rand_nextInt() % (29-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*6;
					// Case 24 turns only while the heading is above 48, so the heading climbs to
					// 127, wraps to 0 and stops there. The enemy leaves through the top at
					// -140000.
					if (o_pr[2] > 48) o_pr[2] = o_pr[2] + 1 & 127;
					if (o_y < -140000)
					{
						Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
						o_f = 0;
					}
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				o_pr[4] += 5;
				o_pr_ex[0] = o_pr[2] + o_pr[4] & 127;
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);
				for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 26:	//Enemy ③ Mille Mille
				// A homing projectile. For its first 50 frames (counted by o_pr[1]) it turns
				// toward the ship at half angular resolution. Both its heading o_pr[4] and the
				// Eb_s aim are halved into 0 to 63, and the heading is doubled back afterwards.
				o_f |= 512;
				if (o_pr[1] < 50)
				{
					r = Eb_s(o_x, o_y, m_ship_x, m_ship_y) /2;
					r &= 63;
					o_pr[4] = o_pr[4] /2;
					// Takes one turn step when o_pr[14] is even and two when it is odd, an average
					// of 1.5 half-resolution steps per frame.
					for (dx = 0; dx < 1 + (o_pr[14]&1); dx++) {
						eb = o_pr[4];
						// d = 128 + heading - target picks the shorter way round. With the heading
						// below the target, d lies in 65 to 127. Below 96 the gap exceeds half of
						// the 64-step circle, so the heading steps down through the wrap; above 96
						// it steps up. Heading 5 and target 50 give d 83 and a step down. At
						// exactly 96 or 160 (half a turn) o_pr[2] breaks the tie, with 255 meaning
						// step up.
						if (o_pr[4] < r) {
							if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
								o_pr[4] -= 1;
							else if (((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96))
							{
								if (o_pr[2] == 255)
									o_pr[4] += 1;
								else
									o_pr[4] -= 1;
							} else {
								o_pr[4] += 1;
							}
						} else if (o_pr[4] > r){
							if ((128 + o_pr[4] - r)>160 || (128 + o_pr[4] - r)<96)
								o_pr[4] += 1;
							else if (((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96))
							{
								if (o_pr[2] == 255)
									o_pr[4] += 1;
								else
									o_pr[4] -= 1;
							}
							else o_pr[4] -= 1;
						}
						// The heading wraps into 0 to 63. o_pr[2] becomes 0 when the new value is
						// lower than the old one and 255 otherwise, ready for the next tie.
						o_pr[4] = o_pr[4] & 63;
						if (o_pr[4] < eb)
							o_pr[2] = 0;
						else
							o_pr[2] = 255;
						if (o_pr[4] == 0 && eb == 63)
							o_pr[2] = 0;
						if (o_pr[4] == 63 && eb == 0)
							o_pr[2] = 255;
					}
					o_pr[4] = o_pr[4]*2;
				}
				o_pr[14]++;
				// Speed o_pr[3] rises by one per frame up to 15. Each frame a trail child is
				// spawned at heading + 64 (half a turn, pointing backward) with speed o_pr[3]/3 +
				// 1.
				if (o_pr[3] < 15) o_pr[3] += 1;
				if (Get_OBJ3(0,4) != 0xffff)
				{
					get_x = o_x;
					get_y = o_y;
					get_pr[1] = 2;
					get_pr[3] = o_pr[4]+64 & 127;
					get_pr[4] = o_pr[3]/3+1;
					get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
					get_pr[8] = 2;
					Set_G_OBJ_Param(get_nm);
				}
				o_pr[1]++;
				o_x += sin[o_pr[4]]*o_pr[3]/2;
				o_y -= sin[(o_pr[4]+32)&127]*o_pr[3]/2;
				// Stores the heading, multiplied by 32, in o_pr_ex[2].
				o_pr_ex[2] = o_pr[4] << 5;
				Hchk_OBJ(7000, 7000, 5);
				Ene_c2(5, 6000, 7000);
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				// Outside the outer box the missile is removed. In the band between the outer and
				// inner boxes it flies on but is not drawn. Inside, it draws frame 96 plus
				// heading/8, giving 16 directions.
				if (o_x < -210000 || o_x > 190000 || o_y < -150000 || o_y > 150000)
				{
					o_f = 0;
					break;
				} else if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000) {
				} else SPR_GET_CV(i, 19, (96+((o_pr[4]>>3)&15)), 6);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar2(o_x,o_y,-40,-28,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 27:	//Enemy ④ Mine Mine module
				// Joint table 4, score 100, size 9000 (0x2328), giving rt 5400 and a hit box of
				// 9400.
				JOP_NM = 4; BASE_SCORE = 100;
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((o_pr_ex[7]&1)==0) {
					if (!Get_Joint_OBJ(nw_nm, JOP_NM, stage_tbl.Joint_set_p[JOP_NM][0])) break;
					Set_Joint_Vector(nw_nm, JOP_NM, 0, o_pr_ex[4]&0x0000ffff);
					o_pr_ex[4]&=0x0000ffff; o_pr_ex[4] |= (BASE_SCORE<<16);
					o_pr_ex[5] = 0x23282328;
				}
				Chk_ATK_LEVEL();
				switch (o_pr[0])
				{
				case 0:
					// State 0 moves left at o_pr[2], which rises 550 per frame, with y velocity
					// o_pr[1]. Once the speed passes 2000 (after four frames when starting from 0)
					// it enters state 1.
					o_f |= 512 | 256;
					o_x -= o_pr[2];
					o_y += o_pr[1];
					o_pr[2] = o_pr[2] + 550;
					if (o_pr[2] > 2000) {
						o_pr[0]+=1;
					}
					
					break;
				case 1:
					o_x -= o_pr[2];
					o_y += o_pr[1];
					// State 1 bends the y velocity by 550 per frame, down or up by o_pr[4], while
					// the x speed falls by 550 per frame. When the speed goes negative the mine
					// stops and enters state 4 if o_pr[5] is 0, otherwise state 2.
					if (o_pr[4] == 0) o_pr[1] -= 550;
					else o_pr[1] += 550;
					o_pr[2] = o_pr[2] - 550;
					if (o_pr[2] < 0)
					{
						if (o_pr[5] == 0) o_pr[0] = 4;
						else {
							o_pr[0]+=1;
						}
						o_pr[1] = 0;
						o_pr[2] = 0;
					}
					break;
				case 4:
					// State 4 counts o_pr[6]. It attacks at 25, then drifts right by an amount
					// that grows 10 per frame, attacks again at 60, and departs (state 3) after
					// 90.
					o_pr[6]++;
					if (o_pr[6] == 25){
						AppMain.snd_set(8);
						if (!Kick_ATTACK_Joint_OBJ(15, 2, 5, ATK_LEVEL, 0)){DUMMY_ATK_Prc(i);}
					}
					if (o_pr[6] > 25) o_x += (o_pr[6]-25)*10;
					if (o_pr[6] == 60){
						AppMain.snd_set(8);
						if (!Kick_ATTACK_Joint_OBJ(15, 4, 16, ATK_LEVEL, 0)){DUMMY_ATK_Prc(i);}
					}
					if (o_pr[6] > 90) o_pr[0] = 3;
					break;
				case 2:
					o_pr[6]++;
					// State 2 fires every frame from 37 to 58. Because & binds after +, the angle
					// is (32 + (o_pr[6]-4)*6) & 127: 102 at frame 37, advancing 6 steps per frame,
					// slightly more than a full turn over the 22 frames.
					if (o_pr[6] >= 37 && o_pr[6] < 59) {
						AppMain.snd_set(11);
						if (!Kick_ATTACK_Joint_OBJ(2, 2, 2, ATK_LEVEL, 32 + (o_pr[6]-4)*6 & 127)){DUMMY_ATK_Prc(i);}
					}
					if (o_pr[6] > 90)
					{
						o_pr[0] += 1;
					}
					break;
				case 3:
					// State 3 accelerates away: the x speed and the y velocity each change by 400
					// per frame, with o_pr[4] choosing the y direction.
					o_x -= o_pr[2];
					o_y += o_pr[1];
					
					//Acceleration
					if (o_pr[4] == 1) o_pr[1] += 400;
					else o_pr[1] -= 400;
					o_pr[2] += 400;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					// GameSystem.stoper is reset to 0 when the mine leaves through the left edge.
					GameSystem.stoper = 0;
					Kill_Joint_OBJ(i, JOP_NM, o_pr_ex[4]&0x0000ffff);
					o_f = 0;
					break;
				}
				rt = ((o_pr_ex[5]>>16) & 65535)*6000/10000;
				Hchk_OBJ(rt + 4000, rt + 4000, BASE_SCORE);
				Ene_c2(BASE_SCORE, rt, rt);
				SELF_EXP_PRC(i);for (dx=0; dx<(o_pr_ex[4]&0x0000ffff); dx++)
				{
					O_mem[64+stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3]*2] = stage_tbl.Joint_vector[JOP_NM][o_pr_ex[2]][dx*3+1] + V_MOVE[(o_pr[14]/2+dx)%16];
				}
				o_pr[14]++;
				M_B_Re_OBJ(i, ( ((o_pr_ex[5]>>16) & 65535)*10000/6000) );o_hn = 0;
				// On the frame HP is exactly 0, the mine plays a sound and bursts into 10 to 15
				// particles. It also fires back when o_f bit 0x200 is clear, sys_data[1] is 3,
				// stage type bit 1 is clear, o_y is below 35000 and the ship is at least 40 screen
				// units away. It then emits a shock wave and fires one aimed shot if o_f bit 4 is
				// clear, otherwise an 8-way ring aimed at the ship.
				if (o_h == 0)
				{
					AppMain.snd_set(7);
					if ((o_f & 0x200) == 0 &&sys_data[1] == 3 &&  0 == ( stage_tbl.stage_type[stage, 0] & 1 ) ) {
						r = (o_x - m_ship_x)/500;
						my = (o_y - m_ship_y)/500;
						if (o_y < 35000 && Math.Sqrt(r * r + my * my) >= 40)
						{
							Shock_wave(nw_nm, 20, 16764928);
							if ((o_f & 0x04) == 0) Set_Eblt(1);
							else {
								eb = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
								for (dx=0; dx<8; dx++)
								{
									if (Get_OBJ3(0,5) != 0xffff)
									{
										get_pr[4] = 4;
										get_x = o_x;
										get_y = o_y;
										get_pr[0] = eb + (dx*16) & 127; 
										Set_G_OBJ_Param(get_nm);
									}
								}
							}
						}
					}
					for (dx=0; dx<(10+rand(6)); dx++) if (Get_OBJ3(0,4) != 0xffff)
					{
						get_x = o_x;
						get_y = o_y;
						get_pr[1] = 4;
						get_pr[2] = 3;
						get_pr[6] = 5+rand(2);
						get_pr[3] = ( rand(128) ) & 127;
						get_pr[4] = 6+rand(3);
						get_pr[5] = 1+rand(2);
						Set_G_OBJ_Param(get_nm);
					}
				}
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 32:	//Enemy ④ Missile part
				// Cases 32 and 33 are mirrored paths with no parts, built around the base heading
				// o_pr[11]. State 0 turns 2 steps per frame to 64 past the base. State 1 turns
				// back 3 per frame to the base with the y speed cut to 3. State 2 turns 3 per
				// frame to 40 past the base while the y speed climbs to 7. State 3 coasts as the y
				// speed eases to 4. Case 33 turns the opposite way.
				JOP_NM = 0;BASE_SCORE = 10;
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2] & 127]*5;
					o_y -= sin[(o_pr[2]+32) & 127]*5;
					o_pr[2] += 2;
					if (o_pr[2] > o_pr[11]+64)
					{
						o_pr[2] = o_pr[11]+64;
						o_pr[0] += 1;o_pr[1] = 0;
					}
					// In the first two states the missile fires with chance 1 in (35 - dif) per
					// frame.
					if ((rand_nextInt() % (35-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 1:
					o_x += sin[o_pr[2] & 127]*5;
					o_y -= sin[(o_pr[2]+32) & 127]*3;
					o_pr[2] = o_pr[2] - 3;
					if (o_pr[2] < o_pr[11])
					{
						o_pr[2] = o_pr[11];
						o_pr[0] += 1;o_pr[1] = 0;o_pr[3] = 3;
					}
					if ((rand_nextInt() % (35-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*o_pr[3];
					if (o_pr[3] < 7) o_pr[3]+=1;
					o_pr[2] = o_pr[2] + 3;
					if (o_pr[2] > o_pr[11]+40)
					{
						o_pr[2] = o_pr[11]+40;
						o_pr[0] += 1;o_pr[1]=0;
					}
					break;
				case 3:
					o_x += sin[o_pr[2] & 127]*7;
					o_y -= sin[(o_pr[2]+32) & 127]*o_pr[3];
					if (o_pr[3] > 4) o_pr[3] -= 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					o_f = 0;
					break;
				}
				// The frame is heading/8 in sprite set 50. The flash flags apply only when the
				// missile is dead or was hit this frame, and death drops an item with chance 1 in
				// 12.
				Hchk_OBJ(11000, 12000, BASE_SCORE);
				Ene_c2(BASE_SCORE, 7000, 8000);
				SPR_GET_CV(i, 50, ((o_pr[2]>>3)&15), 6);
				if (o_h <= 0 || o_hn != 0) {
					if (SPR_GET_RET) {
						SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
						SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
					}
				}
				o_hn = 0;
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 33:	//Enemy ⑤ Missile part
				JOP_NM = 0;BASE_SCORE = 10;
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2] & 127]*5;
					o_y -= sin[(o_pr[2]+32) & 127]*5;
					o_pr[2] -= 2;
					if (o_pr[2] < o_pr[11]-64)
					{
						o_pr[2] = o_pr[11]-64;
						o_pr[0] += 1;o_pr[1] = 0;
					}
					if ((rand_nextInt() % (35-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 1:
					o_x += sin[o_pr[2] & 127]*5;
					o_y -= sin[(o_pr[2]+32) & 127]*3;
					o_pr[2] = o_pr[2] + 3;
					if (o_pr[2] > o_pr[11])
					{
						o_pr[2] = o_pr[11];
						o_pr[0] += 1;o_pr[1] = 0;o_pr[3] = 3;
					}
					if ((rand_nextInt() % (35-GameSystem.dif))==0) Set_Eblt(0);
					break;
				case 2:
					o_x += sin[o_pr[2] & 127]*6;
					o_y -= sin[(o_pr[2]+32) & 127]*o_pr[3];
					if (o_pr[3] < 7) o_pr[3]+=1;
					o_pr[2] = o_pr[2] - 3;
					if (o_pr[2] < o_pr[11]-40)
					{
						o_pr[2] = o_pr[11]-40;
						o_pr[0] += 1;o_pr[1]=0;
					}
					break;
				case 3:
					o_x += sin[o_pr[2] & 127]*7;
					o_y -= sin[(o_pr[2]+32) & 127]*o_pr[3];
					if (o_pr[3] > 4) o_pr[3] -= 1;
					break;
				}
				//Boundary process
				if (o_x < -190000)
				{
					o_f = 0;
					break;
				}
				Hchk_OBJ(11000, 12000, BASE_SCORE);
				Ene_c2(BASE_SCORE, 7000, 8000);
				SPR_GET_CV(i, 50, ((o_pr[2]>>3)&15), 6);
				if (o_h <= 0 || o_hn != 0) {
					if (SPR_GET_RET) {
						SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
						SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
					}
				}
				o_hn = 0;
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 34:
				o_f |= 0x8000;
				o_f |= 0x0010;
				// o_pr[8] is a first-frame latch: 4 to 6 sparks appear at the tip. If bit 0 of
				// get_pr[7] is set in the newly obtained slot, the spark kind is 17 instead of 0.
				if (o_pr[8] == 0)
				{
					for (dx=0; dx<(4+rand(3)); dx++) if (Get_OBJ3(0,4) != 0xffff)
					{
						get_x = o_x + ( (sin[o_pr[0]] * o_pr[4])>>1 );
						get_y = o_y - ( (sin[(o_pr[0]+32)&127] * o_pr[4])>>1 );
						get_pr[1] = 4;
						get_pr[2] = 0;
						if ((get_pr[7] & 1) != 0) get_pr[2] = 17;
						get_pr[6] = 2+rand(3);
						get_pr[3] = ( o_pr[0]+rand(21)-10 ) & 127;
						get_pr[4] = 8+rand(2);
						get_pr[5] = 1+rand(3);
						Set_G_OBJ_Param(get_nm);
					}
					SPR_GET_CV(i, 23, 23, 6);
					o_pr[8] += 1;
				}
				// Speed is o_pr[4]/3 per table unit. The box narrows by 1250 in x for headings
				// below 8, above 120 or from 57 to 71, and narrows by 1250 in y for 25 to 47 or 89
				// to 103. That leaves 3250 by 5500 or 4500 by 4250; other headings keep the full
				// 4500 by 5500.
				o_x += sin[o_pr[0]] * o_pr[4] / 3;
				o_y -= sin[(o_pr[0]+32)&127] * o_pr[4] / 3;
				x1 = 0;
				y1 = 0;
				if (o_pr[0] < 8 || o_pr[0] > 120 || (o_pr[0] > 56 && o_pr[0] < 72)) x1 = 1250;
				else if ((o_pr[0] > 24 && o_pr[0] < 48) || (o_pr[0] > 88 && o_pr[0] < 104)) y1 = 1250;
				if (GameSystem.Read_OBJ_pr(my_nm, 7) == 0 && m_ship_x < o_x + 4500 - x1 && m_ship_x >= o_x - 4500 + x1 && m_ship_y < o_y + 5500 - y1 && m_ship_y >= o_y - 5500 + y1)
				{
					GameSystem.Write_OBJ_hn(my_nm, 1 + i);
					SPR_GET_CV(i, 23, 23, 6);
					if (sys_data[3] >= 2)
					{
						for (dx=0; dx<(6+rand(4)); dx++) if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 4;
							get_pr[2] = 0;
							get_pr[6] = 3+rand(3);
							// The sparks scatter around heading + 64 with rand(17) - 8 steps of
							// spread.
							get_pr[3] = (o_pr[0]+rand(17)-8+64) & 127;
							get_pr[4] = 8+rand(2);
							get_pr[5] = 1+rand(3);
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f = 0;
				}
				o_pr_ex[2] = o_pr[0] << 5;
				if (o_x < -190000 || o_x > 190000 || o_y < -130000 || o_y > 130000)
				{
					o_f = 0;
					break;
				}
				o_pr[9]++;
				// Draws three line segments at radius 9 table units. For rt from -1 to 1, each
				// runs from the point at heading + 64 + rt to the point at heading - rt, and each
				// drawn segment gets parameter 4 set to 208.
				dx = 9;
				for (rt=-1; rt<2; rt++)
				{
					r = o_x + sin[(o_pr[0]+64+rt)&127]*dx;
					my = o_y - sin[(o_pr[0]+64+32+rt)&127]*dx;
					x2 = o_x + sin[(o_pr[0]-rt)&127]*dx;
					y2 = o_y - sin[(o_pr[0]+32-rt)&127]*dx;
					SPR_GET_RET = true;
					if (SpriteSystem.spr_get(0, 5, 0, 360 + r/500, 240 + my/500, 7, 360 + x2/500, 240 + y2/500, 0, 0xff6000) == -1) SPR_GET_RET = false;
					if (SPR_GET_RET) {
						SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
						SpriteSystem.spr_pr[SpriteSystem.spe,4] = 208;
					}
				}
				break;
			case 35:
				JOP_NM = 0;BASE_SCORE = 10;
				// Case 35 turns from its start heading up to 64 at speed 6, holds for 16 frames at
				// speed 5, then turns up to 88 at speed 4. Case 36 turns down until its heading
				// clamps at 0 and offsets its shots in x instead of y.
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2]]*6;
					o_y -= sin[(o_pr[2]+32)&127]*6;
					o_pr[2]++;
					if (o_pr[2] > 64)
					{
						o_pr[2] = 64;
						o_pr[0] += 1;
					}
					break;
				case 1:
					o_x += sin[o_pr[2]]*5;
					o_y -= sin[(o_pr[2]+32)&127]*5;
					o_pr[1] += 1;
					if (o_pr[1] == 16) o_pr[0] += 1;
					break;
				case 2:
					o_x += sin[o_pr[2]]*4;
					o_y -= sin[(o_pr[2]+32)&127]*4;
					if (o_pr[2] < 88) o_pr[2]++;
					break;
				}
				// When the cooldown o_pr[6] is 0, y is within ±100000 and a 1 in (25 - dif) roll
				// passes, it fires three shots at heading 96 with speeds 5, 6 and 7. It then sets
				// a 10-frame cooldown.
				if (o_pr[6] == 0 && o_y >= -100000 && o_y < 100000 && rand_nextInt() % (25-GameSystem.dif) == 0)
				{
					o_pr[6] = 10;
					AppMain.snd_set(10);
					for (dx=0; dx<3; dx++) if (Get_OBJ3(0,34) != 0xffff)
					{
						get_pr[4] = 5+dx;
						get_x = o_x;
						get_y = o_y + 2000;
						get_pr[0] = 96;
						Set_G_OBJ_Param(get_nm);
					}
				}
				if (o_pr[6] != 0) o_pr[6] -= 1;
				// Removed past the bottom or the far left; case 36 checks the top instead of the
				// bottom.
				if (o_y > 150000 || o_x < -150000)
				{
					o_f = 0;
					break;
				}
				Hchk_OBJ(11000, 12000, BASE_SCORE);
				Ene_c2(BASE_SCORE, 7000, 8000);
				SPR_GET_CV(i, 53, 6);
				if (o_h <= 0 || o_hn != 0) {
					if (SPR_GET_RET) {
						SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
						SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
					}
				}
				o_hn = 0;
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 36:
				JOP_NM = 0;BASE_SCORE = 10;
				switch (o_pr[0])
				{
				case 0:
					o_x += sin[o_pr[2]]*6;
					o_y -= sin[(o_pr[2]+32)&127]*6;
					o_pr[2]--;
					if (o_pr[2] < 0)
					{
						o_pr[2] = 0;
						o_pr[0] += 1;
					}
					break;
				case 1:
					o_x += sin[o_pr[2]]*5;
					o_y -= sin[(o_pr[2]+32)&127]*5;
					o_pr[1] += 1;
					if (o_pr[1] == 16) o_pr[0] += 1;
					break;
				case 2:
					o_x += sin[o_pr[2]]*4;
					o_y -= sin[(o_pr[2]+32)&127]*4;
					if (o_pr[2] > 72) o_pr[2]--;
					break;
				}
				if (o_pr[6] == 0 && o_y >= -100000 && o_y < 100000 && rand_nextInt() % (25-GameSystem.dif) == 0)
				{
					o_pr[6] = 10;
					AppMain.snd_set(10);
					for (dx=0; dx<3; dx++) if (Get_OBJ3(0,34) != 0xffff)
					{
						get_pr[4] = 5+dx;
						get_x = o_x + 2000;
						get_y = o_y;
						get_pr[0] = 96;
						Set_G_OBJ_Param(get_nm);
					}
				}
				if (o_pr[6] != 0) o_pr[6] -= 1;
				if (o_y < -150000 || o_x < -150000)
				{
					o_f = 0;
					break;
				}
				Hchk_OBJ(11000, 12000, BASE_SCORE);
				Ene_c2(BASE_SCORE, 7000, 8000);
				SPR_GET_CV(i, 53, 6);
				if (o_h <= 0 || o_hn != 0) {
					if (SPR_GET_RET) {
						SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
						SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
					}
				}
				o_hn = 0;
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar(o_x,o_y,-50,-32,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 40:
				// o_pr[8] is the sub-state. Sub-states 0 and 1 are mirrored entry glides: o_pr[9]
				// counts down while y moves by o_pr[9]*900 and x by -(2000 - o_pr[9]*700). With
				// o_pr[9] at 5 the x step is +1500, and it turns leftward as o_pr[9] falls. The
				// aim is refreshed every frame, and homing (sub-state 2) starts when o_pr[9]
				// reaches zero.
				o_f |= 16;
				switch (o_pr[8])
				{
				case 0:
					o_pr[9]--;
					o_y += o_pr[9]*900;
					o_x -= 2000 - o_pr[9]*700;
					if (o_pr[9] == 0) o_pr[8] = 2;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					o_f |= 512;
					break;
				case 1:
					o_pr[9]--;
					o_y -= o_pr[9]*900;
					o_x -= 2000 - o_pr[9]*700;
					if (o_pr[9] == 0) o_pr[8] = 2;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					o_f |= 512;
					break;
				case 3:
					o_pr[9]--;
					o_y += o_pr[9]*500;
					o_x -= 5000 - o_pr[9]*800;
					if (o_pr[9] == 0) o_pr[8] = 2;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					// Sub-states 3 and 4 glide with larger steps (500 per count in y and 5000 -
					// 800 per count in x). Bit 512 of o_f doubles as a first-frame marker: the
					// flash spawns only while it is clear, and it is set right after.
					if ((o_f & 512) == 0)
					{
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 3;
							get_pr[3] = 20;
							get_pr[2] = 256;
							get_pr[8] = 20;
							get_pr_ex[2] = 0xd0d0d0;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f |= 512;
					break;
				case 4:
					o_pr[9]--;
					o_y -= o_pr[9]*500;
					o_x -= 5000 - o_pr[9]*800;
					if (o_pr[9] == 0) o_pr[8] = 2;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if ((o_f & 512) == 0)
					{
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 3;
							get_pr[3] = 20;
							get_pr[2] = 256;
							get_pr[8] = 20;
							get_pr_ex[2] = 0xd0d0d0;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f |= 512;
					break;
				case 2:
					// Uses case 26's homing, run every third frame while o_pr[1] is below 50, for
					// one or two steps depending on the parity of SYS_timer. Speed rises to 24.
					// The move halves the table value before multiplying by the speed.
					if (o_pr[1] < 50 && o_pr[1]%3 == 0)
					{
						r = Eb_s(o_x, o_y, m_ship_x, m_ship_y) /2;
						r &= 63;
						o_pr[4] = o_pr[4] /2;
						for (dx = 0; dx < 1 + (SYS_timer&1); dx++) {
							eb = o_pr[4];
							if (o_pr[4] < r) {
								if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
									o_pr[4] -= 1;
								else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
								{
									if (o_pr[2] == 255) o_pr[4] += 1;
									else o_pr[4] -= 1;
								}
								else o_pr[4] += 1;
							} else if (o_pr[4] > r) {
								if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
									o_pr[4] += 1;
								else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
								{
									if (o_pr[2] == 255) o_pr[4] += 1;
									else o_pr[4] -= 1;
								}
								else o_pr[4] -= 1;
							}
							o_pr[4] = o_pr[4] & 63;
							if (o_pr[4] < eb) o_pr[2] = 0;
							else o_pr[2] = 255;
							if (o_pr[4] == 0 && eb == 63) o_pr[2] = 0;
							if (o_pr[4] == 63 && eb == 0) o_pr[2] = 255;
						}
						o_pr[4] = o_pr[4]*2;
					}
					if (o_pr[3] < 24) o_pr[3] += 1;
					if (Get_OBJ3(0,4) != 0xffff)
					{
						get_x = o_x;
						get_y = o_y;
						get_pr[1] = 2;
						get_pr[3] = o_pr[4]+64 & 127;
						get_pr[4] = o_pr[3]/3+1;
						get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
						get_pr[8] = 1;
						Set_G_OBJ_Param(get_nm);
					}
					o_pr[1] += 1;
					o_x += sin[o_pr[4]]/2*o_pr[3];
					o_y -= sin[(o_pr[4]+32)&127]/2*o_pr[3];
					break;
				// Sub-state 5 flies straight along the heading it was given, with speed rising to
				// 24 and the same trail.
				case 5:
					if (o_pr[3] < 24) o_pr[3] += 1;
					if (Get_OBJ3(0,4) != 0xffff)
					{
						get_x = o_x;
						get_y = o_y;
						get_pr[1] = 2;
						get_pr[3] = o_pr[4]+64 & 127;
						get_pr[4] = o_pr[3]/3+1;
						get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
						get_pr[8] = 1;
						Set_G_OBJ_Param(get_nm);
					}
					o_pr[1] += 1;
					o_x += sin[o_pr[4]]/2*o_pr[3];
					o_y -= sin[(o_pr[4]+32)&127]/2*o_pr[3];
					break;
				case 6:
					// Sub-states 6 and 7 glide like 0 and 1 but lead to sub-state 10 instead of
					// homing.
					o_pr[9]--;
					o_y -= o_pr[9]*900;
					o_x -= 2000 - o_pr[9]*700;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if (o_pr[9] == 0) o_pr[8] = 10;
					o_f |= 512;
					break;
				case 7:
					o_pr[9]--;
					o_y += o_pr[9]*900;
					o_x -= 2000 - o_pr[9]*700;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if (o_pr[9] == 0) o_pr[8] = 10;
					o_f |= 512;
					break;
				case 10:
					// Sub-state 10 bursts at once. It spawns the flash and 5 or 7 debris pieces,
					// removes itself, plays a sound, fires an aimed Set_Eblt(1) shot, and adds two
					// speed-6 shots 5 steps either side of that shot's direction.
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if (sys_data[3] >= 2)
					{
						pr1 = 2;
						if (Get_OBJ3(0, 4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 3;
							get_pr[3] = 20;
							get_pr[2] = 256;
							get_pr[8] = 20;
							get_pr_ex[2] = 0xd0d0d0;
							Set_G_OBJ_Param(get_nm);
						}
					}
					else pr1 = 0;
					for (eb=0; eb<5+pr1; eb++)
					{
						if (Get_OBJ(0, 4) != 0xffff)
						{
							get_x = o_x + rand_nextInt() % 2500;
							get_y = o_y + rand_nextInt() % 2500;
							get_pr[0] = (eb%2);
							get_pr[3] = 64 + rand(13) - 6;
							get_pr[4] = 13;
							get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f = 0;
					AppMain.snd_set(6);
					rt = Set_Eblt(1);
					if (Get_OBJ3(0,5) != 0xffff)
					{
						get_pr[4] = 6;
						get_x = o_x;
						get_y = o_y;
						get_pr[0] = (rt+5) & 127;
						Set_G_OBJ_Param(get_nm);
					}
					if (Get_OBJ3(0,5) != 0xffff)
					{
						get_pr[4] = 6;
						get_x = o_x;
						get_y = o_y;
						get_pr[0] = (rt-5) & 127;
						Set_G_OBJ_Param(get_nm);
					}
					break;
				case 12:
					// Sub-states 12 and 13 glide like 3 and 4 but lead to sub-state 14.
					o_pr[9]--;
					o_y += o_pr[9]*500;
					o_x -= 5000 - o_pr[9]*800;
					if (o_pr[9] == 0) o_pr[8] = 14;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if ((o_f & 512) == 0)
					{
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 3;
							get_pr[3] = 20;
							get_pr[2] = 256;
							get_pr[8] = 20;
							get_pr_ex[2] = 0xd0d0d0;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f |= 512;
					break;
				case 13:
					o_pr[9]--;
					o_y -= o_pr[9]*500;
					o_x -= 5000 - o_pr[9]*800;
					if (o_pr[9] == 0) o_pr[8] = 14;
					o_pr[4] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					if ((o_f & 512) == 0)
					{
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 3;
							get_pr[3] = 20;
							get_pr[2] = 256;
							get_pr[8] = 20;
							get_pr_ex[2] = 0xd0d0d0;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_f |= 512;
					break;
				case 14:
					// Sub-state 14 homes more slowly: one step every fifth frame while o_pr[1] is
					// below 50, with speed capped at 18 and movement at two thirds of the table
					// value per unit of speed. Each frame it also spawns a child 32 table units
					// ahead with heading o_pr[4], speed min(o_pr[3], 4) and the heading times 32.
					if (o_pr[1] < 50 && o_pr[1]%5 == 0)
					{
						r = Eb_s(o_x, o_y, m_ship_x, m_ship_y) /2;
						r &= 63;
						o_pr[4] = o_pr[4] /2;
						eb = o_pr[4];
						if (o_pr[4] < r) {
							if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
								o_pr[4] -= 1;
							else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
							{
								if (o_pr[2] == 255) o_pr[4] += 1;
								else o_pr[4] -= 1;
							}
							else o_pr[4] += 1;
						} else if (o_pr[4] > r) {
							if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
								o_pr[4] += 1;
							else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
							{
								if (o_pr[2] == 255) o_pr[4] += 1;
								else o_pr[4] -= 1;
							}
							else o_pr[4] -= 1;
						}
						o_pr[4] = o_pr[4] & 63;
						if (o_pr[4] < eb) o_pr[2] = 0;
						else o_pr[2] = 255;
						if (o_pr[4] == 0 && eb == 63) o_pr[2] = 0;
						if (o_pr[4] == 63 && eb == 0) o_pr[2] = 255;
						o_pr[4] = o_pr[4]*2;
					}
					if (o_pr[3] < 18) o_pr[3] += 1;
					if (Get_OBJ3(0,4) != 0xffff)
					{
						get_x = o_x;
						get_y = o_y;
						get_pr[1] = 2;
						get_pr[3] = o_pr[4]+64 & 127;
						get_pr[4] = o_pr[3]/3+1;
						get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
						get_pr[8] = 1;
						Set_G_OBJ_Param(get_nm);
					}
					o_pr[1]++;
					o_x += sin[o_pr[4]]*2/3*o_pr[3];
					o_y -= sin[(o_pr[4]+32)&127]*2/3*o_pr[3];
					if (Get_OBJ(0, 90) != 0xffff)
					{
						get_pr[4] = o_pr[4] & 127;
						get_pr[2] = o_pr[3];
						if (get_pr[2] >= 4) get_pr[2] = 4;
						get_x = o_x + sin[o_pr[4]]*32;
						get_y = o_y - sin[(o_pr[4]+32)&127]*32;
						get_pr_ex[2] = get_pr[4] << 5;
						Set_G_OBJ_Param(get_nm);
					}
					break;
				}
				// The shared tail stores the heading times 32 for drawing, uses a hit box of 7000,
				// drops an item with chance 1 in 12 on death and removes the object outside the
				// outer box. The sprite block depends on the sub-state: 112 for 12 to 14, 96 for 6
				// to 10 and 128 for the rest.
				o_pr_ex[2] = o_pr[4] << 5;
				Hchk_OBJ(7000, 7000, 5);
				Ene_c2(5, 6000, 7000);
				if (o_h <= 0 && rand(12) == 0) GameSystem.Put_ITEM(0, 0);
				if (o_x < -210000 || o_x > 190000 || o_y < -150000 || o_y > 150000)
				{
					o_f = 0;
					break;
				}
				if (o_pr[8] >= 12 && o_pr[8] <= 14) SPR_GET_CV(i, 19, 112+((o_pr[4]>>3)&15), 6);
				else if (o_pr[8] >= 6 && o_pr[8] <= 10) SPR_GET_CV(i, 19, 96+((o_pr[4]>>3)&15), 6);
				else SPR_GET_CV(i, 19, 128+((o_pr[4]>>3)&15), 6);
				if (Status_HP_Fit() || o_pr[15] > 0) {
					o_pr[15] -= 1;
					Status_Bar2(o_x,o_y,-40,-28,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
				}
				break;
			case 41:
				// A chain that moves by hand-off. On a segment's first frame (o_pr[9] is 0) inside
				// ±80000, it raises o_pr[7] and spawns a copy carrying o_pr[0] to o_pr[7], placed
				// one step of o_pr[4]/3 further along o_pr[0]. Its next frame, or any frame
				// outside the box, removes it, so the chain advances one step per frame while
				// older segments expire.
				o_f |= 16;
				if (o_x >= -80000 && o_x <= 80000 && o_y >= -80000 && o_y <= 80000 && o_pr[9] == 0)
				{
					o_pr[7]++;
					if (Get_OBJ3(0,41) != 0xffff)
					{
						get_ad = o_ad;
						get_x = o_x;
						get_y = o_y;
						for (dx=0; dx<8; dx++) get_pr[dx] = o_pr[dx];
						get_x += sin[o_pr[0]]*o_pr[4]/3;
						get_y -= sin[(o_pr[0]+32)&127]*o_pr[4]/3;
						get_pr_ex[2] = o_pr[0] << 5;
						Set_G_OBJ_Param(get_nm);
					}
				}
				else
				{
					o_f = 0;
					break;
				}
				// o_pr[1] sets the ship-hit margin: 0 means no hit test, 1 adds 1000 and 2 adds
				// 3000 to the 2250 by 3250 box. It also chooses the sprite frame, and it is
				// lowered by one when o_pr[7] is 1.
				rt = 0;
				if (o_pr[1] == 1) rt = 1000;
				else if (o_pr[1] == 2) rt = 3000;
				if (rt != 0 && GameSystem.Read_OBJ_pr(my_nm, 7) == 0 && m_ship_x < o_x + 2250 + rt && m_ship_x >= o_x - (2250 + rt) && m_ship_y < o_y + 3250 + rt && m_ship_y >= o_y - (3250 + rt))
				{
					GameSystem.Write_OBJ_hn(my_nm, 1 + i);
					// A hit marks the ship with i + 1, spawns a second object through Get_OBJ2,
					// and scatters sparks around heading + 64 with up to 20 steps of spread.
					if (Get_OBJ2(0, 127) != 0xffff) {
						get_x = o_x;
						get_y = o_y;
						get_pr[0] = 0;
						Set_G_OBJ_Param(get_nm);
					}
					if (sys_data[3] >= 2) {
						for (dx = 0; dx < 6+rand(4); dx++) if (Get_OBJ3(0,4) != 0xffff) {
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 4;
							get_pr[2] = 8;
							get_pr[6] = 3+rand(3);
							get_pr[3] = (o_pr[0]+rand(41)-20+64) & 127;
							get_pr[4] = 8+rand(2);
							get_pr[5] = 1+rand(3);
							Set_G_OBJ_Param(get_nm);
						}
					}
				}
				if (o_pr[7] == 1 && o_pr[1] != 0) o_pr[1]--;
				o_pr[9]++;
				if (o_pr[1] == 0) SPR_GET_CV(i, 35, 2, 6);
				else if (o_pr[1] == 1) SPR_GET_CV(i, 35, 1, 6);
				else if (o_pr[1] == 2) SPR_GET_CV(i, 35, 0, 6);
				if (SPR_GET_RET) {
					SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
					SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
				}
				break;
			case 52:
				switch (o_pr[8])
				{
				// Sub-state 0 moves along heading o_pr[4] with speed o_pr[3] growing by one per
				// frame, leaving a trail. Once y is below -70000 it switches to sub-state 1 with
				// the counter reset.
				case 0:
					o_x += sin[o_pr[4]]*o_pr[3]/2;
					o_y -= sin[(o_pr[4]+32)&127]*o_pr[3]/2;
					o_pr[3]++;
					if (o_y < -70000)
					{
						o_pr[1] = 0;
						o_pr[8] = 1;
					}
					else
					{
						if (Get_OBJ3(0,4) != 0xffff)
						{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 2;
							get_pr[3] = o_pr[4]+64 & 127;
							get_pr[4] = o_pr[3]/3+1;
							get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
							get_pr[8] = 1;
							Set_G_OBJ_Param(get_nm);
						}
						SPR_GET_CV(i, 42, 9, 5);
					}
					break;
				case 1:
					// Sub-state 1 spawns an object on frames 0, 3, ... 18, seven in all. Each
					// starts at x rand(100000) - 50000 and y -70000, with heading 64, 300 HP and
					// sub-state 5. The counter passes 18 on the seventh spawn's frame, which also
					// removes this object.
					if (o_pr[1]%3 == 0)
					{
						AppMain.snd_set(8);
						if (Get_OBJ3(8, 40) != 0xffff)
						{
							get_x = rand(100000) - 50000;
							get_y = -70000;
							get_h = 300;
							get_ad = 250;
							get_pr[8] = 5;
							get_pr[4] = 64;
							get_pr[7] = 2;
							Set_G_OBJ_Param(get_nm);
						}
					}
					o_pr[1]++;
					if (o_pr[1] > 18) o_f = 0;
					break;
				}
				break;
			case 68:
				// While o_pr[8] is 0 it homes every frame like case 26, using o_pr[9] as the
				// tie-break flag.
				if (o_pr[8] == 0)
				{
					r = Eb_s(o_x, o_y, m_ship_x, m_ship_y) /2;
					r &= 63;
					o_pr[4] = o_pr[4] /2;
					for (dx = 0; dx < 1 + (SYS_timer&1); dx++) {
						eb = o_pr[4];
						if (o_pr[4] < r) {
							if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
								o_pr[4] -= 1;
							else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
							{
								if (o_pr[9] == 255) o_pr[4] += 1;
								else o_pr[4] -= 1;
							}
							else o_pr[4] += 1;
						} else if (o_pr[4] > r) {
							if ((128 + o_pr[4] - r) > 160 || (128 + o_pr[4] - r) < 96)
								o_pr[4] += 1;
							else if ((128 + o_pr[4] - r) == 160 || (128 + o_pr[4] - r) == 96)
							{
								if (o_pr[9] == 255) o_pr[4] += 1;
								else o_pr[4] -= 1;
							}
							else o_pr[4] -= 1;
						}
						o_pr[4] = o_pr[4] & 63;
						if (o_pr[4] < eb) o_pr[9] = 0;
						else o_pr[9] = 255;
						if (o_pr[4] == 0 && eb == 63) o_pr[9] = 0;
						if (o_pr[4] == 63 && eb == 0) o_pr[9] = 255;
					}
					o_pr[4] = o_pr[4]*2;
					// State 0 is a 12-frame delay. State 1 fires an 8-way ring from the heading at
					// frame 6 and bursts at frame 9, removing itself.
					switch (o_pr[0])
					{
					case 0:
						o_pr[1]++;
						if (o_pr[1] == 12)
						{
							o_pr[0] += 1;
							o_pr[1] = 0;
						}
						break;
					case 1:
						if (o_pr[1] == 6)
						{
							for (eb=0; eb<8; eb++)
							{
								if (Get_OBJ3(0,5) != 0xffff)
								{
									get_pr[4] = 4;
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = o_pr[4] + (eb*16) & 127;
									Set_G_OBJ_Param(get_nm);
								}
							}
						}
						o_pr[1]++;
						if (o_pr[1] == 9)
						{
							AppMain.snd_set(7);
							if (sys_data[3] >= 2)
							{
								pr1 = 2;
								if (Get_OBJ3(0, 4) != 0xffff)
								{
									get_x = o_x;
									get_y = o_y;
									get_pr[1] = 3;
									get_pr[3] = 16;
									get_pr[2] = 256;
									Set_G_OBJ_Param(get_nm);
								}
							}
							else pr1 = 0;
							for (eb=0; eb<5+pr1; eb++)
							{
								if (Get_OBJ(0, 4) != 0xffff)
								{
									get_x = o_x + rand_nextInt() % 2500;
									get_y = o_y + rand_nextInt() % 2500;
									get_pr[0] = (eb%2);
									get_pr[3] = 64 + rand(13) - 6;
									get_pr[4] = 13;
									Set_G_OBJ_Param(get_nm);
								}
							}
							o_f = 0;
						}
						break;
					}
				}
				// During state 0 it is drawn only on odd SYS_timer frames, so it blinks, and it
				// takes no hits until state 1.
				if (o_pr[0] != 0 || (o_pr[0] == 0 && (SYS_timer & 1) != 0)) SPR_GET_CV(i, 52, ((o_pr[4]+64)&127)>>3&15, 6);
				if (o_pr[0] != 0)
				{
					Hchk_OBJ(12000, 12000, 10);
					Ene_c2(10, 8000, 9000);
				}
				break;
			case 69:
				GS_E_Boss.OBJ_ALG_ZACO0_TASK(i);
				s = -1;
				break;
			case 80:
				GS_E_Boss.OBJ_ALG_BOSS_BIT_TASK(i);
				s = -1;
				break;
			case 89:
				// pat is an extra sprite-frame offset, set to 4 on frames that fire. On the first
				// frame o_pr[7] picks a random spin direction, and y scrolls by back_obj_sp every
				// frame.
				pat = 0;
				if (o_pr[9] == 0) o_pr[7] = rand(2);
				o_y += GameSystem.back_obj_sp;
				switch (o_pr[0])
				{
				case 0:
					// Mode 0 spins one step per frame and emits 4 spokes 32 steps apart each
					// frame. Mode 1 emits 3 spokes 43 steps apart.
					if (o_pr[7] == 0) o_pr[8] += 1;
					else o_pr[8] -= 1;
					o_pr[8] &= 127;
					for (rt=0; rt<4; rt++) if (Get_OBJ(0, 90) != 0xffff)
					{
						get_pr[4] = (o_pr[8] + rt*32) & 127;
						get_pr[2] = 5;
						get_x = o_x;
						get_y = o_y;
						get_pr_ex[2] = get_pr[4] << 5;
						Set_G_OBJ_Param(get_nm);
					}
					break;
				case 1:
					if (o_pr[7] == 0) o_pr[8] += 1;
					else o_pr[8] -= 1;
					o_pr[8] &= 127;
					for (rt=0; rt<3; rt++) if (Get_OBJ(0, 90) != 0xffff)
					{
						get_pr[4] = (o_pr[8] + rt*43) & 127;
						get_pr[2] = 5;
						get_x = o_x;
						get_y = o_y;
						get_pr_ex[2] = get_pr[4] << 5;
						Set_G_OBJ_Param(get_nm);
					}
					break;
				case 2:
					if (o_pr[7] == 0) o_pr[8] += 2;
					else o_pr[8] -= 2;
					o_pr[8] &= 127;
					pr1 = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
					r = (o_x - m_ship_x)/500;
					my = (o_y - m_ship_y)/500;
					if (Math.Sqrt(r*r + my*my) < 95 && 128 + pr1 > o_pr[8] + 128 - 8 && 128 + pr1 < o_pr[8] + 128 + 8 && o_pr[9]%2 == 0)
					{
						Set_Eblt(0);
						pat = 4;
					}
					for (rt=1; rt<3; rt++)
					{
						r = o_x;
						my = o_y;
						r += sin[(o_pr[8]-8)&127]*rt*25;
						my -= sin[(o_pr[8]-8+32)&127]*rt*25;
						SPR_GET_RET = true;
						if (SpriteSystem.spr_get(0, 5, 0, 360 + o_x/500, 240 + o_y/500, 7, 360 + r/500, 240 + my/500, 0, 0xd00000) == -1) SPR_GET_RET = false;
						if (SPR_GET_RET) {
							SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
							SpriteSystem.spr_pr[SpriteSystem.spe,4] = 255;
						}
						r = o_x;
						my = o_y;
						r += sin[(o_pr[8]+8)&127]*rt*25;
						my -= sin[(o_pr[8]+8+32)&127]*rt*25;
						SPR_GET_RET = true;
						if (SpriteSystem.spr_get(0, 5, 0, 360 + o_x/500, 240 + o_y/500, 7, 360 + r/500, 240 + my/500, 0, 0xd00000) == -1) SPR_GET_RET = false;
						if (SPR_GET_RET) {
							SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
							SpriteSystem.spr_pr[SpriteSystem.spe,4] = 255;
						}
					}
					break;
				}
				// Removed once it scrolls past y 90000.
				if (o_y > 90000)
				{
					o_f = 0;
					break;
				}
				// Drawn 1500 higher than its position; the position is restored before the hit
				// checks.
				o_y -= 1500;
				SPR_GET_CV(i, 77, pat + ((o_pr[8]>>4)&3), 6);
				o_y += 1500;
				Hchk_OBJ(11000, 11000, 4);
				Ene_c2(4, 7000, 8000);
				o_pr[9]++;
				break;
			case 90:	//Enemy ⑥ Freighter
				o_f |= 16;
				// Another hand-off chain. On its first frame a segment raises o_pr[3]. While o_y -
				// 12000 > -80000 (o_y above -68000) and o_pr[3] differs from the total o_pr[2], it
				// spawns the next segment 18 table units along o_pr[4] carrying that count. On
				// later frames o_f is cleared, but the rest of the frame still runs.
				if (o_pr[1] == 0)
				{
					o_pr[3]++;
					if (o_y-12000 > -80000)
					{
						if (o_pr[3] !=o_pr[2])
						if (Get_OBJ3(0,90) != 0xffff)
						{
							get_ad = o_ad;
							get_x = o_x;
							get_y = o_y;
							get_x += sin[o_pr[4]]*9*2;
							get_y -= sin[(o_pr[4]+32)&127]*9*2;
							get_pr[0] = 13;
							get_pr[3] = o_pr[3];
							get_pr[2] = o_pr[2];
							get_pr[4] = o_pr[4];
							Set_G_OBJ_Param(get_nm);
						}
					}
				}
				else
					o_f = 0;
				o_pr[1]++;
				// o_pr_ex[3] spreads the segments evenly over 240. With o_pr[2] = 8 each segment
				// adds 30, so segment 3 gets 60. o_pr[2] must be nonzero for the division.
				o_pr_ex[3] = (o_pr[3]-1)*(240/o_pr[2]);
				o_pr_ex[2] = o_pr[4] << 5;
				// Scans all 1024 slots. Any active slot (flag bit 0) within 20 screen units is
				// removed, with sparks at this segment, if its algorithm is 5 or 34, or 2 with
				// o_pr[0] other than 32.
				for (dx = 0; dx < 1024; dx++) {
					if (((GameSystem.Read_OBJ_a(dx, 0) != 2 || GameSystem.Read_OBJ_pr(dx,0) == 32) &&
						GameSystem.Read_OBJ_a (dx, 0) != 5 && GameSystem.Read_OBJ_a (dx,0) != 34))
						continue;
					if ((GameSystem.Read_OBJ_f(dx) & 0x01) == 0)
						continue;
					r = (o_x - GameSystem.Read_OBJ_x(dx))/500;
					eb = (o_y - GameSystem.Read_OBJ_y(dx))/500;
					if (Math.Sqrt(r * r + eb * eb) < 20)
					{
						GameSystem.Write_OBJ_f(dx, 0);
						if (sys_data[3] >= 2) {
							for (cnt = 0; cnt < 6+rand(4); cnt++) if (Get_OBJ3(0,4) != 0xffff)	{
								get_x = o_x;
								get_y = o_y;
								get_pr[1] = 4;
								get_pr[2] = 8;
								get_pr[6] = 3+rand(3);
								get_pr[3] = rand(128);
								get_pr[4] = 8+rand(2);
								get_pr[5] = 1+rand(3);
								Set_G_OBJ_Param(get_nm);
							}
						}
					}
				}
				// The ship contact box is 4500 by 6500. Unlike cases 5, 34 and 41, this test does
				// not check field 7 of the ship.
				if (m_ship_x < o_x + 4500  && m_ship_x >= o_x - 4500 && m_ship_y < o_y + 6500 && m_ship_y >= o_y - 6500)
				{
					GameSystem.Write_OBJ_hn(my_nm, 1 + i);
					if (Get_OBJ2(0, 127) != 0xffff) {
						get_x = o_x;
						get_y = o_y;
						get_pr[0] = 0;
						Set_G_OBJ_Param(get_nm);
					}
					if (sys_data[3] >= 2)	{
						for (dx = 0; dx < 6+rand(4); dx++) if (Get_OBJ3(0,4) != 0xffff)	{
							get_x = o_x;
							get_y = o_y;
							get_pr[1] = 4;
							get_pr[2] = 8;
							get_pr[6] = 3+rand(3);
							get_pr[3] = (o_pr[4]+rand(41)-20+64) & 127;
							get_pr[4] = 8+rand(2);
							get_pr[5] = 1+rand(3);
							Set_G_OBJ_Param(get_nm);
						}
					}

				}
				// The frame is (heading + 4)/8 over 8 directions, which rounds to the nearest
				// direction.
				SPR_GET_CV(i, 32, ((o_pr[4]+4)>>3)&7, 5);
				if (SPR_GET_RET) {
					SpriteSystem.spr_f[SpriteSystem.spe] |= (0x10|0x08);
					SpriteSystem.spr_pr[SpriteSystem.spe,4] = 128;
				}
				break;
			case 126:	//Enemy ⑦
				// A hit part tied to parent slot o_mn, valid only while the parent's flag bit 0 is
				// set and its id matches o_mid. With HP 0 and o_pr[0] at 1, it keeps following the
				// parent at offset (o_pr[2], o_pr[3]) and emits upward smoke each frame, skipping
				// the rest. Once the parent is gone it is removed.
				if (o_h == 0)
				{
					done = 0;
					if (o_pr[0] == 1)
					{
						if ((GameSystem.Read_OBJ_f(o_mn) & 0x01) != 0 && o_mid ==GameSystem.Read_OBJ_id(o_mn)) {
							o_x = GameSystem.Read_OBJ_x(o_mn) + o_pr[2];
							o_y = GameSystem.Read_OBJ_y(o_mn) + o_pr[3];
							if (Get_OBJ3(0, 4) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y-8000;
								get_pr[1] = 2;
								get_pr[3] = 64;
								get_pr[4] = 8;
								get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
								get_pr[8] = 3;
								Set_G_OBJ_Param(get_nm);
							}
						} else o_f = 0;
						done = 1;
					}
					if (done != 0) break;
				}
				if ((GameSystem.Read_OBJ_f(o_mn) & 0x01) != 0 && o_mid ==GameSystem.Read_OBJ_id(o_mn) && GameSystem.Read_OBJ_h(o_mn) != 0) {
					o_x = GameSystem.Read_OBJ_x(o_mn) + o_pr[2];
					o_y = GameSystem.Read_OBJ_y(o_mn) + o_pr[3];
					// Damage is passed to the parent: a loss of 1 passes as 1, and larger losses
					// pass as half. If the parent's HP then falls to 0 or below it is set back to
					// 1, so hits on this part alone never finish the parent.
					old_h = o_h;
					Hchk_OBJ(o_pr[4], o_pr[5], o_pr[6]);
					Ene_c2(o_pr[6], o_pr[4] - 4000, o_pr[5] - 3000);
					if (old_h - o_h != 0) {
						if ((old_h - o_h) == 1) GameSystem.Write_OBJ_h(o_mn, GameSystem.Read_OBJ_h(o_mn) - 1);
						else GameSystem.Write_OBJ_h(o_mn, GameSystem.Read_OBJ_h(o_mn) - ((old_h - o_h)/2));
					}
					if (GameSystem.Read_OBJ_h(o_mn) <= 0) GameSystem.Write_OBJ_h(o_mn, 1);
					// When o_f bit 65536 is set, o_pr[1] is ORed into the parent's o_pr_ex[0]. If
					// o_pr[0] is also 1, o_f is reset to bit 0 alone.
					if ((o_f & 65536) != 0) {
						GameSystem.Write_OBJ_pr_ex(o_mn, 0, GameSystem.Read_OBJ_pr_ex(o_mn, 0) | o_pr[1]);
						if (o_pr[0] == 1) {
							o_f = 1;
						}
					}
				} else {
					// When the parent is gone or at 0 HP, the part is removed with a shock wave.
					o_f = 0;
					Shock_wave(i, 50, 16777215);   
				}
				break;
			case 127:	//Enemy ⑦
				// Lives for two frames: it is removed when o_pr[0] is 1, on its second frame.
				if (o_pr[0] == 1) o_f = 0;
				o_pr[0]++;
				break;
			case 500:
				// A jointed part positioned relative to its parent o_mn each frame. If the parent
				// is gone, its id changed or its HP is 0, the part's HP is set to 0.
				if (!M_B_Re_OBJ_KILL(i)) break;
				if ((GameSystem.Read_OBJ_f(o_mn) & 0x01) != 0 && o_mid == GameSystem.Read_OBJ_id(o_mn) && GameSystem.Read_OBJ_h(o_mn) != 0)
				{
					// An o_pr[11] of -1 hangs the part on the parent itself. The first leg's angle
					// is the parent's facing plus o_pr_ex[5], and its length is the parent's
					// radius (the low half of its o_pr_ex[5]) per 1000. The joint entry o_pr[10]
					// then adds an angle from O_mem[64 + 2n] and a length of radius × O_mem[65 +
					// 2n] / 10000. With radius 4000 and length 10000, both legs are the table
					// value times 4.
					if (o_pr[11] == -1)
					{
						o_pr_ex[0] = (GameSystem.Read_OBJ_pr_ex(o_mn, 0) + o_pr_ex[5]) & 127;
						dx = GameSystem.Read_OBJ_pr_ex(o_mn, 5) & 0xffff;
						o_x = GameSystem.Read_OBJ_x(o_mn) + sin[o_pr_ex[0] & 127] * dx / 1000;
						o_y = GameSystem.Read_OBJ_y(o_mn) - sin[(o_pr_ex[0]+32) & 127] * dx / 1000;
						o_pr_ex[0] = (o_pr_ex[0] + GameSystem.Read_O_Mem(o_mn, 64 + o_pr[10]*2)) & 127;
						dx = (GameSystem.Read_OBJ_pr_ex(o_mn, 5) & 0xffff) * GameSystem.Read_O_Mem(o_mn, 64 + o_pr[10]*2 + 1) / 10000;
						o_x += sin[o_pr_ex[0] & 127] * dx / 1000;
						o_y -= sin[(o_pr_ex[0]+32) & 127] * dx / 1000;
						// Adding 64, half a turn, leaves o_pr_ex[0] as the part's own facing.
						o_pr_ex[0] += 64;
						o_pr_ex[0] &= 127;
					}
					else
					{
						// Otherwise the part hangs on another part, whose slot and id come from
						// the parent's O_mem pair o_pr[11]. If that part is valid, the first leg
						// starts from it with a length taken from O_mem[65 + 2·o_pr[11]]. If not,
						// o_pr[9] counts, and the second miss sets HP to 0.
						obj_nm = GameSystem.Read_O_Mem(o_mn, o_pr[11]*2);
						dx = GameSystem.Read_O_Mem(o_mn, o_pr[11]*2 + 1);
						if ((GameSystem.Read_OBJ_f(obj_nm) & 0x01) != 0 && GameSystem.Read_OBJ_id(obj_nm) == dx && GameSystem.Read_OBJ_h(obj_nm) != 0)
						{
							o_pr_ex[0] = (GameSystem.Read_OBJ_pr_ex(obj_nm, 0) + o_pr_ex[5]) & 127;
							dx = (GameSystem.Read_OBJ_pr_ex(o_mn, 5) & 0xffff) * GameSystem.Read_O_Mem(o_mn, 64 + o_pr[11]*2 + 1) / 10000;
							o_x = GameSystem.Read_OBJ_x(obj_nm) + sin[o_pr_ex[0] & 127] * dx / 1000;
							o_y = GameSystem.Read_OBJ_y(obj_nm) - sin[(o_pr_ex[0]+32) & 127] * dx / 1000;
							o_pr_ex[0] = (o_pr_ex[0] + GameSystem.Read_O_Mem(o_mn, 64 + o_pr[10]*2)) & 127;
							dx = (GameSystem.Read_OBJ_pr_ex(o_mn, 5) & 0xffff) * GameSystem.Read_O_Mem(o_mn, 64 + o_pr[10]*2 + 1) / 10000;
							o_x += sin[o_pr_ex[0] & 127] * dx / 1000;
							o_y -= sin[(o_pr_ex[0]+32) & 127] * dx / 1000;
							o_pr_ex[0] += 64;
							o_pr_ex[0] &= 127;
						}
						else
						{
							o_pr[9]++;
							if (o_pr[9] > 1) o_h = 0;
						}
					}
				}
				else
				{
					o_h = 0;
				}
				//Attack of the part
				if (GameSystem.Read_OBJ_pr_ex(o_mn, 6) != 0 && ((o_pr_ex[1]>>2) & 31) != 0)
				{
					// The parent's o_pr_ex[6] packs an attack order: kind in bits 0-7, count in
					// 8-10, group in 16-19, part in 20-23 and angle in 24-31. It applies only when
					// this part's id, ((o_pr_ex[1] >> 2) & 31), is nonzero, the group is o_pr[12]
					// or 15, and the id is 1 or equals the part field.
					grp = (GameSystem.Read_OBJ_pr_ex(o_mn, 6) >> 16) & 15;
					part = (GameSystem.Read_OBJ_pr_ex(o_mn, 6) >> 20) & 15;
					kind = GameSystem.Read_OBJ_pr_ex(o_mn, 6) & 255;
					cnt = (GameSystem.Read_OBJ_pr_ex(o_mn, 6) >> 8) & 7;
					ang = (GameSystem.Read_OBJ_pr_ex(o_mn, 6) >> 24) & 255;
					if ((grp == o_pr[12] || grp == 15) && (((o_pr_ex[1]>>2) & 31) == 1 || part == ((o_pr_ex[1]>>2) & 31)))
					{
						switch (kind)
						{
						case 0:
							// Kind 0 fires one aimed shot, using Set_Eblt mode 2 or 3 for counts 2
							// and 3 and mode 1 otherwise.
							if (cnt == 2) Set_Eblt(2);
							else if (cnt == 3) Set_Eblt(3);
							else Set_Eblt(1);
							break;
						case 1:
							AppMain.snd_set(6);
							rt = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							// Kind 1 fires 2·pr1 + 1 bullets 4 steps apart, centred on the aim at
							// the ship. A count of 2 gives 5 bullets from aim - 8 to aim + 8.
							if (cnt == 2) pr1 = 2;
							else if (cnt == 3) pr1 = 3;
							else pr1 = 1;
							for (eb=0; eb<pr1*2+1; eb++)
							{
								if (Get_OBJ3(0,5) != 0xffff)
								{
									get_pr[4] = 5;
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = (rt + (eb-pr1)*4) & 127;
									Set_G_OBJ_Param(get_nm);
								}
							}
							break;
						case 2:
							// Unless bit 512 of o_pr_ex[1] is set, the angle is reflected about
							// the parent's facing p: p - (ang - p). With p 10 and ang 30 that is
							// -10, which masks to 118.
							if ((o_pr_ex[1] & 512) == 0) rt = (GameSystem.Read_OBJ_pr_ex(o_mn, 0) - (ang - GameSystem.Read_OBJ_pr_ex(o_mn, 0))) & 127;
							else rt = ang & 127;
							if (Get_OBJ3(0,5) != 0xffff)
							{
								get_pr[4] = 6;
								get_pr[12] = cnt;
								get_x = o_x;
								get_y = o_y;
								get_pr[0] = rt & 127;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 3:
							rt = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							AppMain.snd_set(6);
							for (eb=0; eb<5; eb++)
							{
								if (Get_OBJ3(0,5) != 0xffff)
								{
									// Five bullets fan from aim + 2 down to aim - 2 with speeds 4,
									// 5, 6, 5 and 4, fastest in the middle.
									get_pr[4] = 6 - Math.Abs(2-eb);
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = (rt + 2 - eb) & 127;
									Set_G_OBJ_Param(get_nm);
								}
							}
							break;
						case 4:
						case 12:
							AppMain.snd_set(10);
							// Bit 512 chooses between the raw angle and its mirror, 127 - ang.
							// Counts 2 and 3 use the second hornet routine.
							if ((o_pr_ex[1] & 512) == 0) rt = (127 - ang) & 127;
							else rt = ang & 127;
							if (cnt == 2 || cnt == 3) ALG_SUB_Hornet_BLT2(i, rt);
							else ALG_SUB_Hornet_BLT(i, rt);
							break;
						case 5:
							// Kind 5 fires an aimed shot, then bullets at speed 5 + eb for eb from
							// 0 to 2 + cnt, skipping eb 1.
							rt = Set_Eblt(1);
							for (eb=0; eb<3+cnt; eb++)
							{
								if (eb == 1) continue;
								if (Get_OBJ3(0,5) != 0xffff)
								{
									get_pr[4] = 5+eb;
									get_x = o_x;
									get_y = o_y;
									get_pr[0] = rt;
									Set_G_OBJ_Param(get_nm);
								}
							}
							break;
						case 6:
							// Kind 6 fires along the part's facing plus its own o_pr_ex[4].
							rt = (o_pr_ex[0] + o_pr_ex[4]) & 127;
							if (Get_OBJ3(0,5) != 0xffff)
							{
								get_pr[4] = 4;
								get_pr[12] = cnt;
								get_x = o_x;
								get_y = o_y;
								get_pr[0] = rt;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 8:
							AppMain.snd_set(10);
							if (Get_OBJ3(0,34) != 0xffff)
							{
								get_pr[4] = 7;
								get_x = o_x + 2000;
								get_y = o_y;
								get_pr[0] = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 9:
							AppMain.snd_set(10);
							rt = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							// Kind 9 fires at the aim: 4 bullets from speed 5 for count 2, 5 from
							// speed 5 for count 3, otherwise 3 from speed 6. An aimed Set_Eblt(1)
							// shot follows.
							if (cnt == 2) { pr1 = 4; x1 = 5; }
							else if (cnt == 3) { pr1 = 5; x1 = 5; }
							else { pr1 = 3; x1 = 6; }
							for (dx=0; dx<pr1; dx++) if (Get_OBJ3(0,34) != 0xffff)
							{
								get_pr[4] = x1+dx;
								get_x = o_x + 2000;
								get_y = o_y;
								get_pr[0] = rt;
								Set_G_OBJ_Param(get_nm);
							}
							Set_Eblt(1);
							break;
						case 10:
							AppMain.snd_set(10);
							if (Get_OBJ3(0,34) != 0xffff)
							{
								get_pr[4] = 7;
								get_x = o_x + 2000;
								get_y = o_y;
								if ((o_pr_ex[1] & 512) == 0) get_pr[0] = (127 - ang) & 127;
								else get_pr[0] = ang & 127;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 11:
							AppMain.snd_set(10);
							rt = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							if (cnt == 2 || cnt == 3) ALG_SUB_Hornet_BLT2(i, rt);
							else ALG_SUB_Hornet_BLT(i, rt);
							break;
						case 16:
							AppMain.snd_set(8);
							// Kinds 16 to 19 launch 300 HP objects from the part at its facing
							// plus o_pr_ex[4]. Kinds 17 to 19 take get_pr[8] from the pairs 0/1,
							// 6/7 and 12/13, with bit 512 picking the second value.
							rt = (o_pr_ex[0] + o_pr_ex[4]) & 127;
							if (Get_OBJ(8, 26) != 0xffff)
							{
								get_pr[4] = rt;
								get_pr[3] = 5;
								get_pr[7] = 0;
								get_x = o_x;
								get_y = o_y;
								get_h = 300;
								get_ad = 250;
								get_pr_ex[2] = get_pr[4] << 5;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 17:
							AppMain.snd_set(8);
							rt = (o_pr_ex[0] + o_pr_ex[4]) & 127;
							if (Get_OBJ3(8, 40) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y;
								get_h = 300;
								get_ad = 250;
								get_pr[4] = rt;
								if ((o_pr_ex[1] & 512) == 0) get_pr[8] = 0;
								else get_pr[8] = 1;
								get_pr[9] = 7;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 18:
							AppMain.snd_set(8);
							rt = (o_pr_ex[0] + o_pr_ex[4]) & 127;
							if (Get_OBJ3(8, 40) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y;
								get_h = 300;
								get_ad = 250;
								get_pr[4] = rt;
								if ((o_pr_ex[1] & 512) == 0) get_pr[8] = 6;
								else get_pr[8] = 7;
								get_pr[9] = 9;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 19:
							AppMain.snd_set(8);
							rt = (o_pr_ex[0] + o_pr_ex[4]) & 127;
							if (Get_OBJ3(8, 40) != 0xffff)
							{
								get_x = o_x;
								get_y = o_y;
								get_h = 300;
								get_ad = 250;
								get_pr[4] = rt;
								if ((o_pr_ex[1] & 512) == 0) get_pr[8] = 12;
								else get_pr[8] = 13;
								get_pr[9] = 9;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 24:
							// Kind 24 launches a 500 HP object aimed at the ship; counts 2 and 3
							// also set its get_pr[4] to 1.
							rt = Eb_s(o_x, o_y, m_ship_x, m_ship_y);
							if (Get_OBJ3(8, 21) != 0xffff)
							{
								get_h = 500;
								get_pr[0] = rt & 127;
								get_pr[1] = 2;
								get_pr[8] = 1;
								if (cnt == 2 || cnt == 3) get_pr[4] = 1;
								get_x = o_x;
								get_y = o_y;
								get_pr_ex[2] = ((get_pr[0] + 64) & 127) << 5;
								Set_G_OBJ_Param(get_nm);
							}
							break;
						case 255:
							Set_Eblt(1);
							break;
						}
					}
				}
				//Damage of the part
				if (o_h > 0 && (o_pr_ex[1] >> 16) != 3)
				{
					// Parts of type 3 (o_pr_ex[1] >> 16) take no damage. The radius is the high
					// half of the parent's size × 0.6 × o_pr_ex[2] / 10000, cut to 60% for type 2:
					// size 4000 with o_pr_ex[2] at 10000 gives 2400, or 1440 for type 2. The score
					// is the high half of o_pr_ex[4] divided by 8, at least 1. Bit 2 doubles the
					// score and widens the box margin from 3000 to 4000.
					old_h = o_h;
					r = ((GameSystem.Read_OBJ_pr_ex(o_mn, 5) >> 16) & 0xffff) * 6000 / 10000 * o_pr_ex[2] / 10000;
					if ((o_pr_ex[1] >> 16) == 2) r = r * 6 / 10;
					my = ((o_pr_ex[4] >> 16) & 0xffff) >> 3;
					if (my == 0) my++;
					if ((o_pr_ex[1] & 2) != 0)
					{
						my <<= 1;
						Hchk_OBJ(r + 4000, r + 4000, my);
					}
					else Hchk_OBJ(r + 3000, r + 3000, my);
					Ene_c2(my, r, r);
					// A quarter of the HP lost, at least 1, is passed to the parent, whose HP
					// stops at 1 unless it is already 0. A dead part always drops an item when bit
					// 2 is set, otherwise with chance 1 in 12, and it clears o_f bits 0x18.
					if (old_h - o_h != 0)
					{
						if ((old_h - o_h) / 4 < 1) my = 1;
						else my = (old_h - o_h) / 4;
						if (GameSystem.Read_OBJ_h(o_mn) - my > 0) GameSystem.Write_OBJ_h(o_mn, GameSystem.Read_OBJ_h(o_mn) - my);
						else if (GameSystem.Read_OBJ_h(o_mn) != 0) GameSystem.Write_OBJ_h(o_mn, 1);
					}
					if (o_h <= 0)
					{
						if ((o_pr_ex[1] & 2) != 0) GameSystem.Put_ITEM(0, 1);
						else if (rand(12) == 0) GameSystem.Put_ITEM(0, 0);
						o_h = 0;
						o_f &= ~0x18;
					}
				}
				// Draw scale: type 1 uses the parent radius × the joint length / 5000; other types
				// use the high half of the parent's size × o_pr_ex[2] / 6000.
				if ((o_pr_ex[1] >> 16) == 1) my = (GameSystem.Read_OBJ_pr_ex(o_mn, 5) & 0xffff) * GameSystem.Read_O_Mem(o_mn, 64 + o_pr[10]*2 + 1) / 5000;
				else my = ((GameSystem.Read_OBJ_pr_ex(o_mn, 5) >> 16) & 0xffff) * o_pr_ex[2] / 6000;
				M_B_Re_OBJ(i, my);
				o_hn = 0;
				// The health bar shows only when o_pr_ex[1] bit 256 and the parent's o_f bit 4 are
				// both set.
				if ((o_pr_ex[1] & 256) != 0 && (GameSystem.Read_OBJ_f(o_mn) & 4) != 0)
				{
					if (Status_HP_Fit() || o_pr[15] > 0) {
						o_pr[15] -= 1;
						Status_Bar2(o_x,o_y,-40,-28,o_h>>2,o_dh[1]>>2,o_dh[0]&0x0000ffff,o_dh[0]>>16&0x0000ffff);
					}
				}
				break;
			case 550:
				// A beam segment. Both ends, (o_x, o_y) and (o_pr_ex[0], o_pr_ex[1]), move by the
				// same velocity along o_pr[0] at speed o_pr[4]. A colour of 0 is replaced once by
				// one chosen from the stage's second type field.
				o_x += sin[o_pr[0]] * o_pr[4];
				o_y -= sin[(o_pr[0]+32)&127] * o_pr[4];
				o_pr_ex[0] += sin[o_pr[0]] * o_pr[4];
				o_pr_ex[1] -= sin[(o_pr[0]+32)&127] * o_pr[4];
				if (o_pr_ex[2] == 0)
				{
					switch (stage_tbl.stage_type[stage, 1])
					{
					case 1:
						o_pr_ex[2] = 0xff60a0;
						break;
					case 2:
						o_pr_ex[2] = 0x0050ff;
						break;
					default:
						o_pr_ex[2] = 0xffb060;
						break;
					}
				}
				// o_pr[11] counts frames whose midpoint is on screen. A segment is removed only
				// after it has been on screen, so one spawned off screen can travel in.
				r = (o_x + o_pr_ex[0]) / 2;
				my = (o_y + o_pr_ex[1]) / 2;
				if (r >= -210000 && r < 210000 && my >= -130000 && my < 130000) o_pr[11] += 1;
				else
				{
					if (o_pr[11] != 0) o_f = 0;
					break;
				}
				// For the hit test o_y is moved halfway to o_pr_ex[6], with box sizes from
				// o_pr_ex[4] and o_pr_ex[5] and score 100. o_y is restored before drawing.
				x1 = o_y;
				o_y = (o_y + o_pr_ex[6]) / 2;
				Hchk_OBJ(o_pr_ex[4] + 3000, o_pr_ex[5] + 3000, 100);
				Ene_c2(100, o_pr_ex[4], o_pr_ex[5]);
				o_y = x1;
				o_hn = 0;
				SPR_GET_RET = true;
				// With rt 5 a channel of 96 gives 96·5/15 + 255·10/15 = 32 + 170 = 202. At rt 0
				// every channel is 255, and because o_pr[12] advances each frame the cycle repeats
				// every 15 frames.
				rt = o_pr[12] % 15;
				// Each channel fades from white toward the stage colour over a 15-step cycle.
				y1 = ((o_pr_ex[2] & 255) * rt / 15 + 255 * (15 - rt) / 15)
					| (((o_pr_ex[2] >> 8) & 255) * rt / 15 + 255 * (15 - rt) / 15) << 8
					| (((o_pr_ex[2] >> 16) & 255) * rt / 15 + 255 * (15 - rt) / 15) << 16;
				if (SpriteSystem.spr_get(0, 5, 0, 360 + o_x/500, 240 + o_y/500, 7, 360 + o_pr_ex[0]/500, 240 + o_pr_ex[1]/500, 0, y1) == -1) SPR_GET_RET = false;
				if (SpriteSystem.spr_get(0, 5, 0, 360 + o_x/500, 240 + o_y/500 + 2, 7, 360 + o_pr_ex[0]/500, 240 + o_pr_ex[1]/500 + 2, 0, y1) == -1) SPR_GET_RET = false;
				o_pr[12]++;
				break;
			case 551:
				// Case 551 moves the same way but draws a single line in its fixed stage colour
				// and has no hit test.
				o_x += sin[o_pr[0]] * o_pr[4];
				o_y -= sin[(o_pr[0]+32)&127] * o_pr[4];
				o_pr_ex[0] += sin[o_pr[0]] * o_pr[4];
				o_pr_ex[1] -= sin[(o_pr[0]+32)&127] * o_pr[4];
				if (o_pr_ex[2] == 0)
				{
					switch (stage_tbl.stage_type[stage, 1])
					{
					case 1:
						o_pr_ex[2] = 0xd03080;
						break;
					case 2:
						o_pr_ex[2] = 0x0050d0;
						break;
					default:
						o_pr_ex[2] = 0xd0a050;
						break;
					}
				}
				r = (o_x + o_pr_ex[0]) / 2;
				my = (o_y + o_pr_ex[1]) / 2;
				if (r >= -210000 && r < 210000 && my >= -130000 && my < 130000) o_pr[11] += 1;
				else
				{
					if (o_pr[11] != 0) o_f = 0;
					break;
				}
				SPR_GET_RET = true;
				if (SpriteSystem.spr_get(0, 5, 0, 360 + o_x/500, 240 + o_y/500, 3, 360 + o_pr_ex[0]/500, 240 + o_pr_ex[1]/500, 0, o_pr_ex[2]) == -1) SPR_GET_RET = false;
				break;
			case 600:
				// Boss algorithms 600 to 604 pass 0 to 4 to the boss task and skip the write-back.
				GS_E_Boss.OBJ_ALG_BOSS_TASK(i, 0);
				s = -1;
				break;
			case 601:
				GS_E_Boss.OBJ_ALG_BOSS_TASK(i, 1);
				s = -1;
				break;
			case 602:
				GS_E_Boss.OBJ_ALG_BOSS_TASK(i, 2);
				s = -1;
				break;
			case 603:
				GS_E_Boss.OBJ_ALG_BOSS_TASK(i, 3);
				s = -1;
				break;
			case 604:
				GS_E_Boss.OBJ_ALG_BOSS_TASK(i, 4);
				s = -1;
				break;
			}
			if (s == 0) Set_OBJ_Param(i);	//Write back the parameters
		}
	}
}
