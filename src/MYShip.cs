/*
 * Runs the per-frame update of a key-controlled ship and of the shots, missiles, beams and blasts
 * it spawns, all held in slots of the object table that GameSystem owns. Each update method first
 * copies one slot into the static o_* fields with Get_OBJ_Param, works on those copies, and must
 * end with Set_OBJ_Param so the changes reach the table. New objects come from Get_OBJ, Get_OBJ2
 * or Get_OBJ3, which load a free slot into the get_* fields; the caller fills those in and calls
 * Set_G_OBJ_Param. Angles run 0..127 per turn, with 0 pointing toward smaller y (up on screen) and
 * 32 toward larger x, and world positions are drawn at 1/500 scale around the screen point (360,
 * 240).
 */
using System;
using Sce.PlayStation.Core;

namespace M_B_Re
{
    /// <summary>
    /// All state is static, so there is one shared working copy: any call that loads a slot
    /// (Get_OBJ_Param, or a wrapper that reloads after a GameSystem call) replaces whatever the
    /// previous load left in the o_* fields.
    /// </summary>
    public class MYShip
    {
        /* obj system param status */
        private static int o_f;
        /// <summary>
        /// Working copy of the slot being updated. o_hn is the 1-based slot number of whatever hit
        /// this object (0 for no hit), since the code reads the hitter as slot o_hn - 1; o_pr and
        /// o_pr_ex are per-kind parameter arrays whose meaning depends on o_pr[0] for shots.
        /// </summary>
        private static short[] o_a = new short[1];
        private static int o_h,o_hm;
        private static int[] o_dh = new int[4];
        private static int[] o_st = new int[8];
        private static int o_ad;
        private static int o_mn, o_mid, o_id;
        private static int o_x, o_y, o_z, o_hn, o_gn;
        private static int[] o_pr_ex = new int[8];
        private static int[] o_pr = new int[16];
        /// <summary>
        /// Second working copy, for a freshly obtained slot; Get_OBJ* fill it from the table and
        /// Set_G_OBJ_Param writes it back, so any field a caller leaves untouched keeps whatever
        /// that slot already held.
        /// </summary>
        private static int get_f;
        private static short[] get_a = new short[1];
        private static int get_h,get_hm;
        private static int[] get_dh = new int[4];
        private static int[] get_st = new int[8];
        private static int get_ad;
        private static int get_mn, get_mid, get_id;
        private static int get_x, get_y, get_z, get_hn, get_gn;
        private static int[] get_pr_ex = new int[8];
        private static int[] get_pr = new int[16];
        /// <summary>
        /// Slot index from the most recent Get_OBJ, Get_OBJ2 or Get_OBJ3 call, or 65535 when no
        /// slot was free; spawning code passes it straight to Set_G_OBJ_Param.
        /// </summary>
        private static int get_nm;
        /// <summary>
        /// Both are copied from GameSystem on every Get_OBJ_Param. my_nm is the slot whose position
        /// becomes m_ship_x/m_ship_y; nw_nm is the slot the GameSystem wrappers write the working
        /// copy into.
        /// </summary>
        private static int my_nm,nw_nm;
		
		/// <summary>
		/// Local copy of GameSystem.sys_data, refreshed only by Init_This_Class. Index 3 (at 2 or
		/// more) turns on extra particles, index 6 selects the ship variant and its sprite set.
		/// </summary>
		public static int[] sys_data=new int[32];
		
		/// <summary>
		/// Local copy refreshed only by Init_This_Class; its low bit decides whether homing turns
		/// take one or two steps in that update.
		/// </summary>
		public static int SYS_timer;
		
		/// <summary>
		/// Sine in thousandths over a 128-step turn: index 0 is 0, 32 is 1000, 64 is 0, 96 is
		/// -1000, and entry 128 repeats 0. Cosine of angle a is read as sin[(a + 32) &amp; 127]; a
		/// move of speed v along a adds sin[a] * v to x and subtracts sin[(a + 32) &amp; 127] * v
		/// from y.
		/// </summary>
		public static int[] sin = new int[] {	0	,	49	,	97	,	146	,	195	,	242	,	290	,
			336	,	382	,	427	,	471	,	514	,	555	,	595	,	634	,	671	,	707	,	740	,
			772	,	803	,	831	,	857	,	881	,	904	,	923	,	941	,	957	,	969	,	980	,
			989	,	995	,	998	,	1000	,	998	,	995	,	989	,	980	,	969	,	957	,	941	,
			923	,	904	,	881	,	857	,	831	,	803	,	772	,	740	,	707	,	671	,	634	,
			595	,	555	,	514	,	471	,	427	,	382	,	336	,	290	,	242	,	195	,	146	,
			97	,	49	,	0	,	-50	,	-98	,	-147	,	-196	,	-243	,	-291	,	-337	,
			-383	,	-428	,	-472	,	-515	,	-556	,	-596	,	-635	,	-672	,	-708	,	-741	,
			-773	,	-804	,	-832	,	-858	,	-882	,	-905	,	-924	,	-942	,	-958	,	-970	,
			-981	,	-990	,	-996	,	-999	,	-1000	,	-999	,	-996	,	-990	,	-981	,	-970	,
			-958	,	-942	,	-924	,	-905	,	-882	,	-858	,	-832	,	-804	,	-773	,	-741	,
			-708	,	-672	,	-635	,	-596	,	-556	,	-515	,	-472	,	-428	,	-383	,	-337	,
			-291	,	-243	,	-196	,	-147	,	-98	,	-50	,	0	};
		
		/// <summary>
		/// Position of slot my_nm, refreshed on each Get_OBJ_Param; the orbiting type-32 objects
		/// center on it.
		/// </summary>
		private static int m_ship_x, m_ship_y;

		/// <summary>
		/// False when the last sprite request returned -1. Callers test it before adjusting the
		/// SpriteSystem entry at index spe, so a refused request never has its settings applied to
		/// some other entry.
		/// </summary>
		public static bool SPR_GET_RET;
		
		/// <summary>
		/// Takes a message and discards it; callers still build the string before calling.
		/// </summary>
		public static void Log_E(string a) {
		}
        /// <summary>
        /// Updates the ship in slot i for one frame. With o_h at 0 it plays the destroyed sequence;
        /// otherwise it handles the Frag reward, incoming damage, regrowth of the damage buffer
        /// o_dh[1], the movement state in o_pr[0] (0 entry, 1 key control, 2 exit), weapons and
        /// drawing. o_pr[11] counts frames since the object appeared and o_pr[10] counts down a
        /// running special, a negative value meaning none is running.
        /// </summary>
        public static void OBJ_ALG_MY_SHIP(int i) {
            int a, c, f, h, j, l, p, q, s, t, v, w;
            int[] x, y, z;

            int ua;

            // Every path below ends in Set_OBJ_Param(i); returning without it would lose all
            // changes made to the o_* copies this frame.
            Get_OBJ_Param(i);

            // Zero health is the destroyed state and repeats every frame, with o_pr[3] counting
            // those frames from 0.
            if (o_h == 0) {
            	// Music stops only on the first destroyed frame, when the counter is still 0.
            	if(o_pr[3]==0) 
            	AppMain.bgm_stop();
                // startTimer returns its argument and touches no state, so these calls change
                // nothing.
                if ( (o_pr[3] % 3) == 0 )   startTimer(200);
                // Sound 7 plays on destroyed frames 0, 4, 8 and so on.
                if ( (o_pr[3] % 4) == 0 )   AppMain.snd_set(7);
                // (6 + rand(5)) % 10 picks pose 6, 7, 8, 9 or 0, since 10 wraps to 0.
                o_pr[8] = ( 6 + rand(5) ) % 10;
                // The sprite set is 8 + sys_data[6] % 6, so each ship variant 0..5 has its own
                // set; the same set is used in the alive branch.
                if ( (o_pr[3] % 3) != 0 ) 
                    SPR_GET_CV( i,8+(sys_data[6] % 6),o_pr[8],8 );
                else 
                    SPR_GET_CV( i,8+(sys_data[6] % 6),o_pr[8],8 );
                // The number of debris pieces grows with time: 3 on frames 0..2, 4 on frames 3..5,
                // 5 on frames 6..8. When Get_OBJ reports 65535 the table is full and that piece is
                // skipped.
                for (f = 0; f < (3 + (o_pr[3] / 3) ); f++) { 
                    if ( Get_OBJ(0,4) == 65535 ) { }
					else {
                    // rand_nextInt spans about ±2^30, so % 2500 yields an offset from -2499 to
                    // 2499 on each axis.
                    get_x = o_x + rand_nextInt()   % 2500;
                    get_y = o_y + rand_nextInt()  % 2500;

                    // Pieces alternate kind 0 and 1, which also selects stage_tbl.Exp[0] or
                    // Exp[1]; the heading 64 ± 8 (56..72) points toward larger y.
                    get_pr[0] = f & 1;
                    get_pr[3] = (64) + rand(17) - 8;
                    get_pr[4] = 13;
                    get_pr_ex[0] = get_pr_ex[1] = stage_tbl.Exp[get_pr[0]];
                    Set_G_OBJ_Param( (short)get_nm );
					}
				}
                // Advancing the counter after spawning means frame 0 spawns with o_pr[3] = 0,
                // matching the counts above.
                o_pr[3]++;
                Set_OBJ_Param(i);
			}
            else {
                // && binds tighter than ||, so this fires either when stage_type bit 32 is set,
                // a_timer is a multiple of 1350 and lock_f is 0, or whenever Frag has reached
                // (o_pr[4] + 1) * 200. o_pr[4] counts the firings, so with o_pr[4] = 2 the next
                // Frag threshold is 600.
                if (((stage_tbl.stage_type[GameSystem.stage, 0] & (32)) != (0)) &&
                     ((GameSystem.a_timer % (150 * 9)) == (0)) &&
                     (GameSystem.lock_f == (0)) ||
                     (GameSystem.Frag >= ((o_pr[4] + 1) * 200) )) {
                    AppMain.snd_set(0);

                    o_pr[4]++;
                    // Adds 100 health while the sum stays below max_hp. Otherwise, on stages
                    // without bit 32 only, health fills to max_hp and 50 is added to score; on a
                    // bit-32 stage a ship within 100 of max_hp gains nothing.
                    if ((o_h + 100) < GameSystem.max_hp) o_h += 100;
                    else if ((stage_tbl.stage_type[GameSystem.stage, 0] & (32)) == (0)) { GameSystem.score += 50; o_h = GameSystem.max_hp; }

                    // Difficulty rises by one per firing and stops at 20.
                    if (GameSystem.dif < 20) GameSystem.dif++;

                    startTimer(100);
                    // With extra particles on, six go out in a ring at headings f + 22a for a =
                    // 0..5; f = 10 gives 10, 32, 54, 76, 98 and 120.
                    if (sys_data[3] >= 2) {
                        f = rand(128);
                        for (a = 0; a < 6; a++) {
                            if ( Get_OBJ3(0,4) == 65535 ) { }
							else {
                            get_x = o_x;
                            get_y = o_y;
                            get_pr[1] = 4;
                            get_pr[2] = 12;
                            get_pr[6] = 5;
                            get_pr[3] = ((f + (22 * a)) & 127);
                            get_pr[4] = 12;
                            get_pr[5] = 2;
                            Set_G_OBJ_Param(get_nm);
							}
                        }
                        }
                    }

                // Damage is p - q, where p is the hitter's ad and q the upper 16 bits of this
                // ship's ad. With p = 300 and o_ad = 100 << 16, the damage is 200.
                if (o_hn != (0)) {
                    AppMain.snd_set(15);

                    // Each hit lowers difficulty by 2; once it is at -50 or below it is no longer
                    // lowered.
                    if (GameSystem.dif > -50) GameSystem.dif -= 2;

                    // With bit 1 of AppMain.Debug set, hits make sound and effects but take no
                    // health or buffer.
                    if ((AppMain.Debug & 1) == (0)) {
                        p = GameSystem.Read_OBJ_ad(o_hn - 1);
                        q = (int)((o_ad >> 16) & 65535);
                        // While o_dh[1] is nonzero it absorbs damage before health. A difference
                        // of zero or less only throws sparks, aimed by GameSystem.Eb_s from the
                        // ship's position to the hitter's.
                        if (o_dh[1] != (0)) {
                            s = (p - q);
                            Log_E("atk:" + p + " :" + s + ":" + o_dh[1]);
                            if (s > 0) {
                                o_dh[1] -= s;
                                Shock_wave(i, 15, 16776960);
                                }
                            else {
                                Spark_fire(nw_nm, 10, GameSystem.Eb_s(o_x, o_y, GameSystem.Read_OBJ_x(o_hn - 1), GameSystem.Read_OBJ_y(o_hn - 1)), 25);
                                }
                            // When the buffer runs out, its negative remainder is taken from
                            // health: o_dh[1] = 30 and damage 50 leave o_dh[1] = -20, so o_h loses
                            // 20. o_st[1] = 150 then delays regrowth for 150 frames, and o_st[0]
                            // counts these breaks.
                            if (!(o_dh[1] > (0))) {
                                Shock_wave(i, 25, 16744448);
                                o_st[0]++;
                                o_st[1] = 150;
                                o_h += o_dh[1];
                                o_dh[1] = 0;
                                }
                            }
                        else {
                            if (p - q > 0) o_h -= (p - q);
                            }

                        // Health is clamped at 0, which makes the next frame take the destroyed
                        // branch.
                        if (o_h < 0) o_h = (0);

                        // damage_no adds the raw difference, even when it is negative or the
                        // buffer took it.
                        GameSystem.damage_no += (p - q);
                        }
                    // Clearing o_hn makes each hit count once; o_pr[7] = 10 starts the blink drawn
                    // near the end of the frame.
                    o_hn = (0);
                    o_pr[7] = (10);
                    startTimer(200);
                    }

                // After the delay, o_dh[1] grows by 1 on each even o_pr[11], about one point every
                // two frames, up to max_fw.
                if (o_st[1] > 0) o_st[1]--;
                else {
                    if ((o_pr[11] % 2) == 0) {
                        if ((o_dh[1] + 1) < GameSystem.max_fw) o_dh[1]++;
                        else o_dh[1] = GameSystem.max_fw;
                        }
                    }

                // When over_f is 2 the ship switches once to the exit state with exit speed
                // o_pr[9] at 0; the o_pr[7] < 85 test holds the switch back while o_pr[7] is 85 or
                // more.
                if ( (GameSystem.over_f == 2) && (o_pr[7] < 85) && (o_pr[0] != 2) ) {
                    o_pr[0] = 2;
                    o_pr[9] = 0;
                    }

                // The pose resets to 0 each frame; states and weapons override it (2 moving left,
                // 4 moving right or sliding, 1, 3 and 5 during specials).
                o_pr[8] = 0;
                switch (o_pr[0]) {
                    case (0):
                        // On the first frame, a first visit to the first stage (bit 1 of
                        // o_pr_ex[3] clear and the stage not yet cleared) starts the ship 38000
                        // units lower, the same test that later shows the opening banner.
                        if ( o_pr[11] == 0 ) {
                            if ( ( (o_pr_ex[3] & 1) == 0 ) && (AppMain.stage_clr_f == 0) && (AppMain.stage_first != 0) && (GameSystem.stage == AppMain.first_stg) )
                                o_y += 38000;
                            switch (sys_data[6]) {
                                // Variant 3 adds three type-32 objects with phase offsets 0, 42
                                // and 84, about a third of a turn apart; they circle the ship (see
                                // type 32 in OBJ_ALG_MY_SHOT).
                                case (3):
                                    for ( a = 0 ; a < 3 ; a++ ) {
                                        if ( Get_OBJ(0,2) != 65535 ) {
                                            get_pr[0] = 32;
                                            get_pr[4] = a * 42;
                                            Set_G_OBJ_Param( (short)get_nm );
                                        }
                                    }
                                    break;

                                case (5):
                                    o_pr_ex[0] = (0);
                                    break;
                             }
                        }
                         // From frame 5 the ship slides right with a speed that falls by 900 a
                         // frame. Starting from o_pr[9] = 9000 it moves 9000, 8100, ..., 900, 0
                         // over 11 frames; the next value, -900, hands over to key control and
                         // clears lock_f.
                         if (o_pr[11] >= 5) {
                             o_x += o_pr[9];
                             o_pr[9] -= 900;
                             if (o_pr[9] < 0) { o_pr[0]++; o_pr[9] = (0); GameSystem.lock_f = 0; }
                         }

                         o_pr[8] = 4;
                         break;

                    // Speed grows after each move, by 250 per frame on stage 3 and 450 elsewhere,
                    // so after n frames elsewhere the ship has moved 450 * n * (n - 1) / 2 units
                    // toward larger x.
                    case (2):
                        o_x += o_pr[9];

                        if (GameSystem.stage == 3)
                             o_pr[9] += 250;
                         else
                             o_pr[9] += 450;

                         o_pr[8] = 4;
                         break;


                    // Base speed per frame is 10000 units on both axes, 13000 for variant 2 and
                    // 11500 for variant 4.
                    case (1):
                        c = 10000;
                       if (sys_data[6] == 2) c = 13000;
                       if (sys_data[6] == 4) c = 11500;
                       f = c;

                       j = o_x;
                       l = o_y;

                       // Bits 4, 8, 1 and 2 of g_key move left, right, up and down. With bit 65536
                       // set the speed is scaled by the analog amount over 1000 (g_key_ax = 500
                       // halves it); otherwise a stick value on the pressed side gives c * |value|
                       // / 2, and anything else gives half speed.
                       if ( (AppMain.g_key & 4) == 4 ) {
                           if ( (AppMain.g_key & 65536) != 0 ) c = (c * AppMain.g_key_ax) / 1000;
                           else if (AppMain.g_key_st_x < 0) c = (c * (-AppMain.g_key_st_x)) / 2;
                           else c /= 2;

                           o_x -= c;
                           o_pr[8] = 2 ;
                       }
                       // With both sides pressed, both moves apply, and the second uses c as
                       // already scaled by the first.
                       if ( (AppMain.g_key & 8) == 8 ) {
                           if ( (AppMain.g_key & 65536) != 0 ) c = (c * AppMain.g_key_ax) / 1000;
                           else if (AppMain.g_key_st_x > 0) c = (c * AppMain.g_key_st_x) / 2;
                           else c /= 2;

                           o_x += c;
                           o_pr[8] = 4;
                       }
                       if ( (AppMain.g_key & 1) == 1 ) {
                           if ( (AppMain.g_key & 65536) != 0 ) f = (f * AppMain.g_key_ay) / 1000;
                           else if (AppMain.g_key_st_y < 0) f = (f * (-AppMain.g_key_st_y)) / 2;
                           else f /= 2;

                           o_y -= f;
                       }
                       if ( (AppMain.g_key & 2) == 2 ) {
                           if ( (AppMain.g_key & 65536) != 0 ) f = (f * AppMain.g_key_ay) / 1000;
                           else if (AppMain.g_key_st_y > 0) f = (f * AppMain.g_key_st_y) / 2;
                           else f /= 2;

                           o_y += f;
                       }

                       // X stays within ±150000 (±300 pixels from screen center); y stays within
                       // ±(100000 - stage_sz), so a larger stage_sz narrows the vertical band.
                       if (o_x < -150000) o_x = -150000;
                       if (o_x >  150000) o_x =  150000;
                       if (o_y < -100000 + GameSystem.stage_sz) o_y = -100000 + GameSystem.stage_sz;
                       if (o_y >  100000 - GameSystem.stage_sz) o_y =  100000 - GameSystem.stage_sz;

                       // Weapons run only on stages without bit 32, and only variant 0 has any.
                       if ( ( stage_tbl.stage_type[GameSystem.stage,0] & (32) ) == (0) ) {
                           switch (sys_data[6]) {
                               case 0:
                                   // With bit 1 of o_pr_ex[3] set, buttons 32, 2048 and 1024 are
                                   // translated into modifier bits 2097152, 1048576 or both; the
                                   // weapon code below reads only those two bits.
                                   if ( (o_pr_ex[3] & 0x01 ) != 0 ) {
                                       if  ( ( AppMain.g_key & 32 ) != 0 ) 	   AppMain.g_key |= 2097152;
                                       if  ( ( AppMain.g_key & 2048 ) != 0 ) 	   AppMain.g_key |= 1048576;
                                       if  ( ( AppMain.g_key & 1024 ) != 0)   { AppMain.g_key |= 1048576; AppMain.g_key |= 2097152; }
                                   }

                                   // Bit 16 of g_trig latches the special button: it is cleared
                                   // when the button is up and set on the first frame it is down,
                                   // so one press starts at most one special.
                                   if ( ( (AppMain.g_key & 16 ) == 0 ) && ( ( AppMain.g_trig & 16 ) != 0 ) )    AppMain.g_trig &= ~16;
                                   if ( ( (AppMain.g_key & 16 ) != 0 ) && ( ( AppMain.g_trig & 16 ) == 0 ) ) {
                                       AppMain.g_trig |= 16;

                                       // Both modifier bits pick special 3 for 700 my_sp, 1048576
                                       // alone special 2 for 300, 2097152 alone special 1 for 500,
                                       // and neither special 0 for 200.
                                       w = 0;
                                       s = 200;
                                       if ( ( (AppMain.g_key & 1048576) != 0 ) && ( (AppMain.g_key & 2097152) != 0 ) )        { w = 3; s = 700;}
                                       else if ( (AppMain.g_key & 1048576 ) != 0 )                { w = 2; s = 300; }
                                       else if ( (AppMain.g_key & 2097152 ) != 0 )                { w = 1; s = 500; }

                                       // my_sp must stay above zero after paying (600 with cost
                                       // 200 works, exactly 200 does not), and o_pr[10] must be
                                       // negative, meaning no special is running. o_pr_ex[7]
                                       // remembers which one started, for the per-frame switch
                                       // further down.
                                       if ( ( (GameSystem.my_sp - s ) > 0 ) && (o_pr[10] < 0) ) {
                                           GameSystem.my_sp -= s;
                                           o_pr_ex[7] = w;
                                           switch (w) {
                                               case 0:
                                                   AppMain.snd_set(11);
                                                   Shock_wave(i, 180, 0x80FFFF);
                                                   Shock_wave(i, 120, 0x80FFFF);
                                                   Shock_wave(i, 60, 0x80FFFF);

                                                   // Walks all 1024 slots from the top down and empties
                                                   // each one whose flags have both bit 1 and bit 16
                                                   // set, with a small wave at each.
                                                   for (a = 1023 ; a >= 0 ; a--) {
                                                       if ( ( (GameSystem.Read_OBJ_f(a) & 1) != 0 ) && ( (GameSystem.Read_OBJ_f(a) & 16) != 0 ) ) {
                                                           GameSystem.Write_OBJ_f(a,0);
                                                           Shock_wave(a, 10, 16777215);
                                                       }
                                                   }

                                                   break;

                                               case 1:
                                                   AppMain.snd_set(14);
                                                   // Special 1 runs for 80 frames of o_pr[10]; its
                                                   // effects come from the per-frame switch.
                                                   o_pr[10] = (int)80;
                                                   Shock_wave2(i, 22, 16711935);
                                                   break;

                                               case 2:
                                                   AppMain.snd_set(9);
                                                   c = (0);
                                                   // Collects up to 8 slots whose flags have bit 8, in
                                                   // slot order, stored as index + 1 so that 0 marks an
                                                   // empty entry.
                                                   for ( a = 0 ; a < 8 ; a++ ) GameSystem.lock_on[a] = (0);
                                                   a = (0);
                                                   while (a < 1024) {
                                                       if ( ( (GameSystem.Read_OBJ_f(a) & 8)) == (0) ) { }
                                                       else {
                                                           h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(a), GameSystem.Read_OBJ_y(a) );
                                                           GameSystem.lock_on[c] = a + 1;
                                                           c++;
                                                           if (!(c < 8)) { break; }
                                                       }

                                                       a++;
                                                   }

                                                   // a keeps the lock count. Eight type-24 missiles go
                                                   // out as four pairs; pair t leaves at headings 32 +
                                                   // 5t and (32 - 5t) & 127, with goal headings (32 -
                                                   // 6t) & 127 and 32 + 6t, side flags 0 and 1, and
                                                   // curve length 4 + t.
                                                   a = (c);
                                                   for (t = 0; t < 4; t++) {
                                                       if ( Get_OBJ(2,2) != 65535 ) {
                                                           get_pr[0] = 24;
                                                           get_x = o_x;
                                                           get_y = o_y;
                                                           get_pr[4] = (32) + (t * 5) ;
                                                           get_pr[10] = ( (32) - (t * 6) )  & 127;
                                                           get_pr[8] = 0;
                                                           get_pr[9] = 4 + t;
                                                           get_ad = (200);
                                                           get_st[7] = 65537000;
                                                           // Targets are dealt from the end of lock_on and wrap
                                                           // around: with a = 3 the missiles take lock_on[2],
                                                           // [1], [0], [2], [1], [0], [2], [1]. With nothing
                                                           // locked the target is 65535; pr[7] saves the
                                                           // target's id so the missile can tell when that slot
                                                           // has been reused.
                                                           if (a == 0) get_pr[6] = (65535);
                                                           else {
                                                               get_pr[6] = GameSystem.lock_on[c-1] - 1;
                                                               get_pr[7] = GameSystem.Read_OBJ_id(GameSystem.lock_on[c-1] - 1);
                                                               c--;
                                                               if (c == 0) c = a;
                                                               }
                                                           // The heading times 32 goes into pr_ex[2], the form
                                                           // these objects keep there on every update.
                                                           get_pr_ex[2] = get_pr[4] << 5;
                                                           Set_G_OBJ_Param( (short)get_nm );
                                                           }

                                                       if ( Get_OBJ(2,2) != 65535 ) {
                                                           get_pr[0] = 24;
                                                           get_x = o_x;
                                                           get_y = o_y;
                                                           get_pr[4] = ( (32) - (t * 5) )  & 127;
                                                           get_pr[10] = (32) + (t * 6) ;
                                                           get_pr[8] = 1;
                                                           get_pr[9] = 4 + t;
                                                           get_ad = (200);
                                                           get_st[7] = 65537000;
                                                           if (a == 0) get_pr[6] = (65535);
                                                           else {
                                                               get_pr[6] = GameSystem.lock_on[c-1] - 1;
                                                               get_pr[7] = GameSystem.Read_OBJ_id(GameSystem.lock_on[c-1] - 1);
                                                               c--;
                                                               if (c == 0) c = a;
                                                               }
                                                           get_pr_ex[2] = get_pr[4] << 5;
                                                           Set_G_OBJ_Param( (short)get_nm );
                                                           }
                                                   }
                                                   break;

                                               case 3:
                                                   AppMain.snd_set(14);
                                                   // Special 3 runs for 40 frames of o_pr[10].
                                                   o_pr[10] = (int)40;
                                                   Shock_wave2(i, 22, 16711935);
                                                   break;
                                            }
                                       }
                                   }
                                   // Runs every frame for the special last started; o_pr[10] is
                                   // lowered before its tests, so the first pass sees 79 (special
                                   // 1) or 39 (special 3).
                                   switch (o_pr_ex[7]) {
                                      case 1:
                                          // For special 1: 79..74 and 2..-1 show pose 1; 73..70
                                          // and 5..3 pose 3 with 2 to 4 sparks; 69..6 pose 5 with
                                          // sparks and beam segments. After reaching -1 this block
                                          // stops, and a new special or normal fire may start.
                                          if (o_pr[10] >= 0) {
                                              o_pr[10]--;
                                              if (((o_pr[10] < 3)) || ((o_pr[10] >= 74))) o_pr[8] = 1;
                                              else if (((o_pr[10] < 6)) || ((o_pr[10] >= 70))) {
                                                  o_pr[8] = 3;
                                                  for (a = 0; a < (2 + rand(3)); a++) {
                                                      if ( Get_OBJ3(0,4) == 65535 ) { }
											          else {
                                                      get_x = o_x;
                                                      get_y = o_y + 2000;
                                                      get_pr[1] = 4;
                                                      get_pr[2] = 6;
                                                      get_pr[6] = 3 + rand(3);
                                                      get_pr[3] = (32) + rand(41) - 20 & 127;
                                                      get_pr[4] = 8 + rand(2);
                                                      get_pr[5] = 1 + rand(3);
                                                      Set_G_OBJ_Param( (short)get_nm );
											          }
                                                      }
                                                  }
                                              else {
                                                  o_pr[8] = 5;
                                                  for (a = 0; a < 2; a++) {
                                                      if ( Get_OBJ3(0,4) == 65535 ) { }
											          else {
                                                      get_x = o_x;
                                                      get_y = o_y + 2000;
                                                      get_pr[1] = 4;
                                                      get_pr[2] = 6;
                                                      get_pr[6] = 3 + rand(3);
                                                      get_pr[3] = (32) + rand(41) - 20 & 127;
                                                      get_pr[4] = 8 + rand(2);
                                                      get_pr[5] = 1 + rand(3);
                                                      Set_G_OBJ_Param( (short)get_nm );
											          }
                                                      }

                                                  // The beam kind in pr[8] steps 98, 99, 100 toward
                                                  // the middle of the run and back down: 98 for 69..65
                                                  // and 11..6, 99 for 64..59 and 17..12, 100 for
                                                  // 58..18, each with its own ad and st[7]. Each piece
                                                  // starts 6000 right of the ship and extends itself
                                                  // (type 16 in OBJ_ALG_MY_SHOT).
                                                  if ((o_pr[10] < 12 || o_pr[10] > 64) ) {
                                                      if ( Get_OBJ(2,2) != 65535 ) {
                                                          get_pr[8] = 98;
                                                          get_x = o_x + 6000;
                                                          get_y = o_y + 2000;
                                                          get_ad = (100);
                                                          get_st[7] = 22283240;
                                                          get_pr[0] = 16;
                                                          Set_G_OBJ_Param( (short)get_nm );
                                                      }
                                                  } else if ((o_pr[10] < 18 || o_pr[10] > 58) ) {
                                                      if ( Get_OBJ(2,2) != 65535 ) {
                                                          get_pr[8] = 99;
                                                          get_ad = 150;
                                                          get_st[7] = 32769000;
                                                          get_x = o_x + 6000;
                                                          get_y = o_y + 2000;
                                                          get_pr[0] = 16;
                                                          Set_G_OBJ_Param( (short)get_nm );
                                                      }
                                                  } else {
                                                      for (a = 0; a < (1 + rand(3)); a++) { 
                                                          if ( Get_OBJ3(0,4) == 65535 ) { }
												          else {
                                                          get_x = o_x;
                                                          get_y = o_y + 2000;
                                                          get_pr[1] = 4;
                                                          get_pr[2] = 6;
                                                          get_pr[6] = 3 + rand(3);
                                                          get_pr[3] = (32) + rand(41) - 20 & 127;
                                                          get_pr[4] = 8 + rand(2);
                                                          get_pr[5] = 1 + rand(3);
                                                          Set_G_OBJ_Param( (short)get_nm );
												          }
                                                           }

                                                      if ( Get_OBJ(2,2) != 65535 ) {
                                                          get_pr[8] = 100;
                                                          get_ad = (300);
                                                          get_st[7] = 52429800;
                                                          get_x = o_x + 6000;
                                                          get_y = o_y + 2000;
                                                          get_pr[0] = 16;
                                                          Set_G_OBJ_Param( (short)get_nm );
                                                      }
                                                  }
                                              }
                                          }
                                          break;

                                      case 3:
                                          // For special 3: 39 and 1..-1 show pose 1; 38..36 and
                                          // 3..2 pose 3; 35..4 pose 5, and every even value from
                                          // 34 to 4 fires a volley, sixteen in all.
                                          if (o_pr[10] >= 0) {
                                              o_pr[10]--;
                                              if (((o_pr[10] < 2)) || ((o_pr[10] > 38))) o_pr[8] = 1;
                                              else if (((o_pr[10] < 4)) || ((o_pr[10] > 35))) o_pr[8] = 3;
                                              else {
                                                  o_pr[8] = 5;
                                                  // Each volley re-runs the lock-on scan and sends
                                                  // four type-26 beams at random headings 0..62, with
                                                  // pr[5] = 19 for the length of the segment chain and
                                                  // pr[2] = 2 for each segment's lifetime (type 26 in
                                                  // OBJ_ALG_MY_SHOT).
                                                  if ( (o_pr[10] % 2) == 0) {
                                                      AppMain.snd_set(8);

                                                      c = (0);
                                                      for ( a = 0 ; a < 8 ; a++ ) GameSystem.lock_on[a] = (0);
                                                      a = (0);
                                                      while (a < 1024) {
                                                          if ( ( (GameSystem.Read_OBJ_f(a) & 8)) == (0) ) { }
                                                          else {
                                                              h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(a), GameSystem.Read_OBJ_y(a) );
                                                              GameSystem.lock_on[c] = a + 1;
                                                              c++;
                                                              if (!(c < 8)) { break; }
                                                          }
                                                          a++;
                                                      }

                                                      a = (c);
                                                      for (t = 0; t < 4; t++) {
                                                          if ( Get_OBJ3(2,2) != 65535 ) {
                                                              get_pr[0] = 26;
                                                              get_ad = (250);
                                                              get_st[7] = 65536500;
   												              get_x = o_x;
                                                              get_y = o_y;
                                                              get_pr[2] = 2;
                                                              get_pr[3] = 8;
                                                              get_pr[4] = rand(63) & 127;
                                                              get_pr[5] = 19;
                                                              if (a == 0) get_pr[6] = (65535);
                                                              else {
                                                                  get_pr[6] = GameSystem.lock_on[c-1] - 1;
                                                                  get_pr[7] = GameSystem.Read_OBJ_id(GameSystem.lock_on[c-1] - 1);
                                                                  c--;
                                                                  if (c == 0) c = a;
                                                                  }
                                                              get_pr_ex[2] = get_pr[4] << 5;
                                                              Set_G_OBJ_Param( (short)get_nm );
                                                              }
                                                          }
                                                      }
                                                  }
                                              }

                                          break;
                                   }

                                   // Normal fire needs no special running and either button 32,
                                   // button 2048 or the bit-1 setting of o_pr_ex[3]. v becomes 1
                                   // when both modifier bits are held and my_sp can pay 4 while
                                   // staying above zero.
                                   if ( ( (o_pr[10] < 0) ) && (((AppMain.g_key & 32) != 0) || ((AppMain.g_key & 2048) != 0) || ((o_pr_ex[3] & 0x01) != 0)) ) {
                                       v = 0;
                                       if ( ( (AppMain.g_key & 1048576) != 0 ) && ( (AppMain.g_key & 2097152) != 0 ) ) {
                                           if ( ( GameSystem.my_sp - 4 ) > 0 ) {
                                               GameSystem.my_sp -= 4;
                                               v = 1;
                                               }
                                           }
                                       // f sets the muzzle particle kind: 1 with both modifier
                                       // bits or none, 3 with 1048576 alone, 0 with 2097152 alone.
                                       f = 1 ;
                                       if ( ( (AppMain.g_key & 1048576) != 0 ) && ( (AppMain.g_key & 2097152) != 0 ) ) {
                                               f = 1;
                                           }
                                       else if ( (AppMain.g_key & 1048576 ) != 0 )                f = 3;
                                       else if ( (AppMain.g_key & 2097152 ) != 0 )                f = 0;

                                       // One to three muzzle particles appear 2000 right of the
                                       // ship, heading 32 ± 10.
                                       for ( a = 0 ; a < (1 + rand(3)) ; a++) {
                                             if ( Get_OBJ3(0,4) == 65535 ) { }
									         else {
                                             get_x = o_x + 2000;
                                             get_y = o_y;
                                             get_pr[1] = 4;
                                             get_pr[2] = f;
                                             get_pr[6] = 2 + rand(3);
                                             get_pr[3] = (32) + rand(21) - 10 & 127;
                                             get_pr[4] = 12 + rand(4);
                                             get_pr[5] = 1 + rand(5);
                                             Set_G_OBJ_Param( (short)get_nm );
                                         }
                                      }
								
                                       // Missiles launch on o_pr[13] = 11, 33, 55 and so on while
                                       // fire is held, because o_pr[13] resets to 0 whenever fire
                                       // is released.
                                       if (o_pr[13] % 22 == 11) {
                                           c = (0);
                                           for ( a = 0 ; a < 8 ; a++ ) GameSystem.lock_on[a] = (0);
                                           a = (0);
                                           while (a < 1024) {
                                               if ( ( (GameSystem.Read_OBJ_f(a) & 8)) == (0) ) { }
                                               else {
                                                   h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(a), GameSystem.Read_OBJ_y(a) );
                                                   // Targets whose direction from the ship is 81..111,
                                                   // a cone around straight left (96), are not locked.
                                                   if (!(h > 80 && h < 112)) {
                                                       GameSystem.lock_on[c] = a + 1;
                                                       c++;
                                                       if (!(c < 8)) { break; }
                                                       }
                                                   }

                                               a++;
                                               }

                                           // Two missiles, or four when v is 1, with side flag f &
                                           // 1 and curve length 5 for the first pair and 7 for the
                                           // second; targets are dealt as for special 2.
                                           a = (c);
                                           t = 2;
                                           if (v == 1) t = 4;
                                           for (f = 0; f < t; f++) {
                                              if ( Get_OBJ(2,2) != 65535 ) {
                                                  get_pr[0] = 21;
                                                  get_x = o_x;
                                                  get_y = o_y;
                                                  get_pr[4] = 32;
                                                  get_pr[8] = f & 1;
                                                  if ( f < 2 ) get_pr[9] = 5; else get_pr[9] = 7;
                                                  get_ad = (200);
                                                  get_st[7] = 32769000;
                                                  if (a == 0) get_pr[6] = (65535);
                                                  else {
                                                      get_pr[6] = GameSystem.lock_on[c-1] - 1;
                                                      get_pr[7] = GameSystem.Read_OBJ_id(GameSystem.lock_on[c-1] - 1);
                                                      c--;
                                                      if (c == 0) c = a;
                                                      }
                                                  Set_G_OBJ_Param( (short)get_nm );
                                                  }
                                              }
                                          }

                                       // w stays 1 only when no modifier weapon fired this frame,
                                       // and then the plain shot runs. On a frame that skips
                                       // firing, o_pr[9] -= 1 cancels the o_pr[9]++ at the end, so
                                       // o_pr[9] advances once per shot and walks the spread
                                       // tables one step per shot.
                                       w = 1;
                                       if (v == 1) {
                                           w = (0);
                                           if (o_pr[13] % 2 == 0) {
                                               // Table x swings 0, 1, 2, 1, 0, -1, -2, -1. The pair
                                               // fires at 32 + 2x and (160 - 2x) & 127, which is 32
                                               // - 2x modulo 128, so with x = 2 the shots leave at
                                               // 36 and 28.
                                               x = new int[8] {0, 1, 2, 1, 0, -1, -2, -1};
                                               if ( Get_OBJ(2,2) != 65535 ) {
                                                     get_pr[0] = 23;
                                                     get_ad = 120;
                                                     get_st[7] = 65536340;
                                                     get_pr[4] = 32 + x[o_pr[9] % 8] * 2 & 127;
                                                     get_pr[3] = 12;
                                                     get_x = o_x + 2000;
                                                     get_y = o_y;
                                                     Set_G_OBJ_Param( (short)get_nm );
                                                  }
                                              if ( Get_OBJ(2,2) != 65535 ) {
                                                     get_pr[0] = 23;
                                                     get_ad = 120;
                                                     get_st[7] = 65536340;
                                                     get_pr[4] = 160 - x[o_pr[9] % 8] * 2 & 127;
                                                     get_pr[3] = 12;
                                                     get_x = o_x + 2000;
                                                     get_y = o_y;
                                                     Set_G_OBJ_Param( (short)get_nm );
                                                  }
                                               } else o_pr[9] -= 1;
                                           }
                                       else {
                                           // Modifier 1048576 alone costs 3 my_sp per frame and,
                                           // every third frame, fires three type-12 shots that
                                           // live 16 updates: one at 96 + 5z and two at 36 + 5y
                                           // and (156 - 5y) & 127. With o_pr[9] % 8 = 4, y is 4
                                           // and z is 0, giving headings 96, 56 and 8.
                                           if ( (AppMain.g_key & 1048576) != 0 ) {
                                                   if ((GameSystem.my_sp - 3) > 0) {
                                                       GameSystem.my_sp -= 3;
                                                       w = (0);
                                                       if (o_pr[13] % 3 == 0) {
                                                           y = new int[8] {0,1,2,3,4,3,2,1};
                                                           z = new int[8] {0, 1, 2, 1, 0, -1, -2, -1};
                                                           if ( Get_OBJ(2,2) != 65535 ) {
                                                               get_pr[0] = 12;
                                                               get_ad = 120;
                                                               get_st[7] = 65536000;
                                                               get_pr[4] = 96 + z[o_pr[9] % 8] * 5 & 127;
                                                               get_pr[3] = 13;
                                                               get_pr[2] = 16;
                                                               get_x = o_x + 2000;
                                                               get_y = o_y;
                                                               get_pr_ex[2] = get_pr[4] << 5;
                                                               Set_G_OBJ_Param( (short)get_nm );
                                                           }
                                                           if ( Get_OBJ(2,2) != 65535 ) {
                                                               get_pr[0] = 12;
                                                               get_ad = 120;
                                                               get_st[7] = 65536000;
                                                               get_pr[4] = 36 + y[o_pr[9] % 8] * 5 & 127;
                                                               get_pr[3] = 13;
                                                               get_pr[2] = 16;
                                                               get_x = o_x + 2000;
                                                               get_y = o_y;
                                                               get_pr_ex[2] = get_pr[4] << 5;
                                                               Set_G_OBJ_Param( (short)get_nm );
                                                           }
                                                           if ( Get_OBJ(2,2) != 65535 ) {
                                                               get_pr[0] = 12;
                                                               get_ad = 120;
                                                               get_st[7] = 65536000;
                                                               get_pr[4] = 156 - y[o_pr[9] % 8] * 5 & 127;
                                                               get_pr[3] = 13;
                                                               get_pr[2] = 16;
                                                               get_x = o_x + 2000;
                                                               get_y = o_y;
                                                               get_pr_ex[2] = get_pr[4] << 5;
                                                               Set_G_OBJ_Param( (short)get_nm );
                                                           }
                                                           }
                                                       else o_pr[9] -= 1;
                                                   }
                                           }
                                           else {
                                               // Modifier 2097152 alone costs 2 my_sp per frame and
                                               // fires one type-22 shot every other frame at 31, 32
                                               // or 33 as o_pr[9] % 3 cycles. get_ad is set twice
                                               // and ends as (o_pr[1] + 2) * 100, so 300 when
                                               // o_pr[1] is 1.
                                               if ( (AppMain.g_key & 2097152) != 0 ) {
                                                       if ((GameSystem.my_sp - 2) > 0) {
                                                           GameSystem.my_sp -= 2;
                                                           w = (0);
                                                           if (o_pr[13] % 2 == 0) {
                                                               if ( Get_OBJ(2,2) != 65535 ) {
                                                                       get_pr[0] = 22;
                                                                       get_pr[4] = ((32 + (o_pr[9] % 3) - 1)) ;
                                                                       get_pr[3] = 9;
                                                                       get_ad = (150);
                                                                       get_st[7] = 22283240;
                                                                       get_x = o_x + 2000;
                                                                       get_y = o_y;
                                                                       get_pr_ex[2] = get_pr[4] << 5;
                                                                       get_ad = (int)((o_pr[1] + 2) * 100);
                                                                       Set_G_OBJ_Param( (short)get_nm );
                                                                   }

                                                                }
                                                           else o_pr[9] -= 1;
                                                           }
                                                   }
                                               }
                                           // The plain shot fires every other frame at 32 + 2x
                                           // from the same swing table, and also runs when a
                                           // modifier is held but my_sp can't pay for it.
                                           if ( ( w != 0 ) ) {
                                               x = new int[8] {0, 1, 2, 1, 0, -1, -2, -1};
                                               if (o_pr[13] % 2 == 0) {
                                                   if ( Get_OBJ(2,2) != 65535 ) {
                                                      get_pr[0] = 20;
                                                      get_ad = 100;
                                                      get_st[7] = 65536340;
                                                      get_pr[4] = 32 + x[o_pr[9] % 8] * 2 & 127;
                                                      get_pr[3] = 11;
                                                      get_x = o_x + 2000;
                                                      get_y = o_y;
                                                      Set_G_OBJ_Param( (short)get_nm );
                                                   }
                                               } else o_pr[9] -= 1;
                                           }
								       }
                                       // Both counters advance only while fire is held, so spreads
                                       // and missile timing restart from the same point on every
                                       // new press.
                                       o_pr[9]++;
                                       o_pr[13]++;
                                       }
                                   else {
                                       // Releasing fire resets the shot counter and the spread
                                       // phase.
                                       o_pr[13] = 0;
                                       o_pr[9] = 0;
                                       }
                                   break;
                               }
                           }
                        break;
                    }

                // o_pr[11] counts every alive frame; the entry slide, buffer regrowth, ring
                // rotation and banner timing all read it.
                o_pr[11]++;

                // While o_pr[7] counts down from 10, odd values add an extra draw of the ship
                // whose sprite entry gets flag bits 24 and parameter 4 set to 255, before the
                // normal draw.
                if (o_pr[7] > 0) {
                    o_pr[7]--;
                    if ((o_pr[7] & 1) != 0) {
                        SPR_GET_CV(i,8+(sys_data[6] % 6),o_pr[8],8);
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (255); }
						
                        }
                    SPR_GET_CV(i,8+(sys_data[6] % 6),o_pr[8],8);
					}
                    else SPR_GET_CV(i,8+(sys_data[6] % 6),o_pr[8],8);

                // A ring is drawn while o_dh[1] is nonzero, turning 3 steps per frame. With the
                // buffer empty and o_st[1] under 50 the ring grows back: o_st[1] = 10 gives size
                // (50 - 10) / 2 = 20.
                if ( o_dh[1] != 0 )  SpriteSystem.spr_get( 0,9,3, 360 + o_x / 500, 240 + o_y / 500, 9, 25,25,16776960, ((o_pr[11]*3) & 127) );
                else if ( o_st[1] < 50 )  SpriteSystem.spr_get( 0,9,3, 360 + o_x / 500, 240 + o_y / 500, 9, (50 - o_st[1]) / (int)2,((50 - o_st[1]) / 2),49152 + o_st[1] * 5 * 65536, ((o_pr[11]*3) & 127) );

                // The opening banner uses the same first-visit test as the entry offset and is
                // drawn for o_pr[11] from 15 to 149.
                if ( ( (o_pr_ex[3] & 1) == 0 ) && (AppMain.stage_clr_f == 0) && (AppMain.stage_first != 0) && (GameSystem.stage == AppMain.first_stg) && ( (o_pr[11] >= 15) && (o_pr[11] < 150) ) ) {
                // Opening banner alpha: it rises 12 per frame over frames 20..39 (up to 228),
                // holds at 255, then falls 12 per frame over 100..119, and is 0 before frame 20
                // and from frame 120.
                if ((o_pr[11] >= 20) && (o_pr[11] < 40)) s = (o_pr[11] - 20) * 12;
                    else {
                        s = (255);
                        if ((o_pr[11] >= 100) && (o_pr[11] < 120)) s = (255 - ((o_pr[11] - 100) * 12) );
                        if ((o_pr[11] < 20) || (o_pr[11] >= 120)) s = 0;
                        }

                    // The banner sits 240 pixels right of and 120 pixels above the ship's screen
                    // position; the alpha s is applied only if the request succeeded.
                    SpriteSystem.spr_get( 0,0,3, 360 + o_x / 500 + 240, 240 + o_y / 500 - 120,  9 );
                    if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (int)s;}

                    }
                // Writes the frame's changes back to slot i.
                Set_OBJ_Param(i);
                }
            }

        /// <summary>
        /// Updates one shot-family object for a frame, with o_pr[0] selecting its kind and o_pr[1]
        /// serving as its age in updates for most kinds. The hit branch runs first and can end the
        /// update early.
        /// </summary>
        public static void OBJ_ALG_MY_SHOT(int i) {
            int[] x;
            int a, c, f, h, j, l, p;
            int s, t, v;
            int[] q;

            Get_OBJ_Param(i);

            // Health drops by the low 16 bits of the hitter's ad. Types 24 and 28 then burst into
            // four blasts within ±6000, type 25 (ad 400, health 5) from 24 and type 27 (ad 200,
            // health 3) from 28.
            if (o_hn != 0) {
                o_h -= (GameSystem.Read_OBJ_ad(o_hn-1) & 65535);
                if ((o_pr[0] == 24) || (o_pr[0] == 28)) {
                    Shock_wave(i, 60, 0x80FFFF);
                    for (c = 0; c < 4; c++) {
                        if ( Get_OBJ3(2,2) != 65535 ) {
                        if (o_pr[0] == 24) {
                            get_ad = 400;
                            get_h = 5;
                            get_pr[0] = 25;
                        } else {
                            get_ad = 200;
                            get_h = 3;
                            get_pr[0] = 27;
                        }
                        get_st[7] = 65537000;
                        get_x = o_x + rand(12000) - 6000;
                        get_y = o_y + rand(12000) - 6000;
                        get_pr[1] = rand(3);
                        Set_G_OBJ_Param( (short)get_nm );
                    }
                }
            }
                // Type 2 bursts into ten type-25 blasts within ±9000.
                if (o_pr[0] == 2) {
                    Shock_wave(i, 60, 8454143);
                    for (c = 0; c < 10; c++) {
                        if ( Get_OBJ3(2,2) != 65535 ) {
                            get_ad = 200;
                            get_h = 3;
                            get_pr[0] = 25;
                            get_st[7] = 65537000;
                            get_x = o_x + rand(18000) - 9000;
                            get_y = o_y + rand(18000) - 9000;
                            get_pr[1] = rand(3);
                            Set_G_OBJ_Param( (short)get_nm );
                        }
                    }
                }
                // With extra particles on, each kind throws particles of its own pr[2] kind. For
                // kinds other than 0 and 1 the headings cluster around o_pr[4] + 64, half a turn
                // from the shot's own heading.
                if (sys_data[3] >= 2) {
                    switch (o_pr[0]) {
                        case 0:
                        case 1:
                            // The loop bound 6 + rand(4) is drawn again on every pass but always
                            // lies in 6..9, so between 6 and 9 particles appear; types 0 and 1 aim
                            // them at 64 ± 20.
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 0;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = rand(41) - 20 + 64 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;

                        case 23:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 3;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = (o_pr[4]) + rand(41) - 20 + 64 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;

                        case 2:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 15;
                               // The base heading for type 2 comes from 64 + back_pr2 / 4000, and
                               // the particles spread ±12 around it.
                               get_pr[8] = 64 + (((GameSystem.back_pr2) / (4000)));
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = (get_pr[8]) + rand(25) - 12 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param( (short)get_nm );
							   }
                            }
                            break;

                        case 8:
                        case 21:
                        case 24:
                        case 28:
                            // Types 8, 21, 24 and 28 are first pushed forward 4 times the table
                            // value along their heading, up to 4000 units, then throw 6 to 9
                            // particles in any direction and 3 or 4 within ±8 of heading + 64.
                            o_x += sin[o_pr[4]] * 4;
                            o_y -= sin[(o_pr[4] + 32) & 127] * 4;
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 0;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = rand(128);
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }

                            for (c = 0; c < (3 + rand(2)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 0;
                               get_pr[6] = 2 + rand(2);
                               get_pr[3] = (o_pr[4]) + rand(17) - 8 + 64 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;

                        case 16:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 6;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = rand(41) - 20 + 32 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;


                        case 20:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 1;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = (o_pr[4]) + rand(17) - 8 + 64 & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param( (short)get_nm );
							   }
                            }
                            break;

                        case 12:
                        case 13:
                        case 22:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               if (o_pr[0] == 22) get_pr[2]=8; else get_pr[2]=6;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = ((o_pr[4]) + rand(17) - 8 + (64)) & 127;
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;

                        case 25:
                            for (c = 0; c < (6 + rand(4)); c++) {
                               if ( Get_OBJ3(0,4) == 65535 ) { }
							   else {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 4;
                               get_pr[2] = 9;
                               get_pr[6] = 3 + rand(3);
                               get_pr[3] = rand(128);
                               get_pr[4] = 8 + rand(5);
                               get_pr[5] = 2 + rand(4);
                               Set_G_OBJ_Param(get_nm);
							   }
                            }
                            break;

                        // These kinds throw no particles when hit.
                        case 9:
                            break;
                        case 10:
                            break;
                        case 11:
                            break;
                        case 14:
                            break;
                        case 15:
                            break;
                        case 17:
                            break;
                        case 18:
                            break;
                        case 19:
                            break;
                        case 26:
                            break;
                        case 27:
                            break;

                    }
                }
                // The hit flash pose depends on kind: 4..7 for kinds below 12 and for 21 and 26,
                // 0..3 for 16, 22 and 23, and 8..11 for the rest.
                if ((o_pr[0] < 12) || (o_pr[0] == 21) || (o_pr[0] == 26)) SPR_GET_CV(i,27,4 + rand(4),7);
                else if ( (o_pr[0] == 16) || (o_pr[0] == 22) || (o_pr[0] == 23) ) SPR_GET_CV(i,27,rand(4),7);
                else SPR_GET_CV(i,27,8 + rand(4),7);
                if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}

                // At zero health or less, bit 0x10000 is set in o_f and the update stops after
                // writing back, leaving o_hn as it was. Otherwise o_hn is cleared so the hit
                // counts once.
                if (o_h <= 0) o_f |= 0x010000;
                else o_hn = 0;

                if (o_h <= 0) { Set_OBJ_Param(i); return; }
                }

            // Movement, expiry and drawing per kind; a kind with no case here is only written
            // back.
            switch (o_pr[0]) {
                case 0:
                case 1:
                    // Moves speed o_pr[3] along heading o_pr[4]; only the right, top and bottom
                    // edges remove it. The pose (o_pr[4] + 4) >> 3 & 7 rounds the heading to one
                    // of 8; heading 32 gives 36 >> 3 = 4, and kind 0 uses poses 8..15.
                    o_x += sin[o_pr[4]] * o_pr[3];
                    o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];
                    if ((o_x > 190000|| o_y < -130000 || o_y > 130000)) o_f = (0);
                    else {
                        if ( o_pr[0] == 0 ) SPR_GET_CV(i, 20, 8+( (o_pr[4] + 4) >> 3 & 7 ) ,7);
                        else SPR_GET_CV(i, 20, (o_pr[4] + 4) >> 3 & 7 ,7);
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}
                        }

                    break;

                case 2:

                    o_pr[8] = 22;
                    l = 1;
                    // Each update leaves 1 to 4 trail particles, or 3 to 6 with extra particles
                    // on, within ±3000 of the shot and heading 64 ± 12.
                    if (sys_data[3] >= 2) l = 3;
                    for (p = 0; p < (l + rand(4)); p++) {
                       if ( Get_OBJ3(0,4) == 65535 ) { }
					   else {
                       get_x = o_x + (rand(6001) - 3000);
                       get_y = o_y + (rand(6001) - 3000);
                       get_pr[1] = 4;
                       get_pr[2] = 9;
                       get_pr[6] = 3 + rand(3);
                       get_pr[3] = (64 + rand(25) - 12) & 127;
                       get_pr[4] = 8 + rand(2);
                       get_pr[5] = 1 + rand(3);
                       Set_G_OBJ_Param( (short)get_nm );
						   }
                    }

                    o_x += sin[o_pr[4]] * o_pr[3];
                    o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];

                    // Speed drops by 1 on every other update until it reaches 6.
                    if (o_pr[5] % 2 == 0) {
                        if(o_pr[3] > 6) o_pr[3]--;
                    }

                    o_pr[5]++;

                    if ((o_x > 190000|| o_y < -130000 || o_y > 130000)) o_f = (0);
                    else {
                        SPR_GET_CV(i,27,8+rand(4),8);
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}
                        SPR_GET_CV(i,27,8+rand(4),8);
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}
                        }

                    break;

                case 16:
                    // On its first update (o_pr[1] == 0) a segment copies its pr[8], ad and st[7]
                    // into a new segment 18000 further right, unless it is within 12000 of x =
                    // 210000; on any later update, or past that edge, it clears its own o_f. It is
                    // still drawn on that last update.
                    if ( ( ( o_x + 12000 ) < 210000 ) && ( o_pr[1] == 0 ) ) {
                        if ( Get_OBJ3(2,2) != 65535 ) {
                            get_pr[8] = o_pr[8];
                            get_ad = o_ad;
                            get_st[7] = o_st[7];
                            get_x = o_x;
                            get_y = o_y;
                            get_x += 18000;
                            get_pr[0] = 16;
                            Set_G_OBJ_Param( (short)get_nm );
                        }
                    } else o_f = 0;
                    o_pr[1]++;
                    // The pose follows the beam kind: 98, 99 and 100 draw poses 36, 37 and 38.
                    if ( o_pr[8] == 98 ) SPR_GET_CV(i, 23, 36 ,7);
                    else if ( o_pr[8] == 99 ) SPR_GET_CV(i, 23, 37 ,7);
                    else if ( o_pr[8] == 100 ) SPR_GET_CV(i, 23, 38 ,7);
                    if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}

                    break;

                case 8:
                    // pr[8] = 0 or 1 first throws the missile up or down while pr[9] counts to 0:
                    // with pr[9] = 5 the vertical steps are 9600, 7200, 4800, 2400 and 0, and x
                    // falls by 4000 + 668 * pr[9] each update. At 0 it enters the homing phase 2.
                    switch (o_pr[8]) {
                        case 0:
                            o_pr[9]--;
                            o_y -= o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            break;

                        case 1:
                            o_pr[9]--;
                            o_y += o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            break;

                        case 2:
                            j = o_pr[6];
                            // The target is dropped (65535) once its slot's flags are 0 or its id
                            // no longer matches the id saved at launch.
                            if ( (j != (65535)) && ( ( GameSystem.Read_OBJ_f(j) == (0) ) || ( GameSystem.Read_OBJ_id(j) != o_pr[7] ) ) ) { o_pr[6] = (65535); j= (65535); }

                            // For the first 50 homing updates the heading turns toward the target,
                            // at half resolution (0..63). Without a target h is 0, so it turns
                            // toward straight up.
                            if (o_pr[1] < 50) {
                                if( j != (65535) ) h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(j), GameSystem.Read_OBJ_y(j) ) / (2);
                                else h = 0 ;
                                h &= (63);
                                o_pr[4] = o_pr[4] / (int)2;
                                // One turn step on updates where SYS_timer is even, two where it
                                // is odd.
                                for (a = 0; a < (1 + (SYS_timer & 1)); a++) {
                                    f = o_pr[4];
                                    // d = 128 + heading - h lies in 97..159 when the two are less
                                    // than a half turn (32) apart, and the heading steps straight
                                    // toward h; outside that the short way crosses the wrap, so it
                                    // steps the other way and & 63 wraps it. At exactly half a
                                    // turn (d = 96 or 160) the last sense in o_pr[2] decides.
                                    // Heading 60 with h = 5 gives d = 183 and runs 60, 61, 62, 63,
                                    // 0.
                                    if (o_pr[4] < h) {
                                        if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] -= 1;
                                        else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                             if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                        else o_pr[4] += 1;
                                        }
                                    else if (o_pr[4] > h) {
                                        if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] += 1;
                                        else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                             if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                        else o_pr[4] -= 1;
                                        }
                                    o_pr[4] = o_pr[4] & (63);
                                    // o_pr[2] becomes 0 when this step lowered the stored value
                                    // and 255 otherwise; it is only read again at exactly half a
                                    // turn.
                                    if (o_pr[4] < f) o_pr[2] = (0);
                                    else o_pr[2] = (255);
                                    if (o_pr[4] == (0) && f == (63)) o_pr[2] = (0);
                                    if (o_pr[4] == (63) && f == (0)) o_pr[2] = (255);
                                    }
                                // Doubling back to the 128-step circle drops the low bit, so a
                                // heading leaving this phase is always even.
                                o_pr[4] = o_pr[4] * (int)(2);
                                }
                            // Speed climbs by 1 per update up to 12.
                            if (o_pr[3] < 12) o_pr[3] += 1;

                           // Each update leaves one trail particle pointing opposite the heading,
                           // larger as speed grows (o_pr[3] / 3 + 1).
                           if ( Get_OBJ3(0,4) != 65535 ) {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 2;
                               get_pr[3] = (o_pr[4] + 64) & 127;
                               get_pr[4] = o_pr[3] / 3 + 1;
                               Set_G_OBJ_Param( (short)get_nm );
                               }

                            o_pr[1]++;

                            // Moves at half speed: at speed 12 a step is at most 6000 units.
                            o_x += sin[o_pr[4]] * o_pr[3] / 2;
                            o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3] / 2;
                            break;
                        }

                    o_pr_ex[2] = o_pr[4] << 5;

                    // Removed beyond ±280000 in x or ±160000 in y; between that box and the
                    // visible ±190000 / ±130000 it is kept but not drawn, so a missile that curves
                    // back in reappears.
                    if ((o_x < -280000 || o_x > 280000)|| (o_y < -160000 || o_y > 160000)) {
                        o_f = (0);
                        }
                    else if ((o_x < -190000 || o_x > 190000)|| (o_y < -130000 || o_y > 130000)) {}
                    else SPR_GET_CV(i, 19, (64 + (o_pr[4] >> 3 & 0xf)) ,7);

                    break;

                case 13:
                    // On its first update a segment raises o_pr[3] and spawns the next segment
                    // 9000 units ahead with that value, unless o_pr[3] now equals o_pr[2] or o_y
                    // is at or above -68000. With o_pr[2] = 4 and a head starting at 0, the chain
                    // ends at four segments; each one clears itself on its second update.
                    if (o_pr[1] == 0) {
                        o_pr[3]++;
                        if (o_y - 12000 > -80000) {
                            if (o_pr[3] != o_pr[2]) {
                               if ( Get_OBJ3(2,2) != 65535 ) {
                                   get_ad = o_ad;
                                   get_x = o_x;
                                   get_y = o_y;
                                   get_x += sin[o_pr[4]] * 9;
                                   get_y -= sin[ (o_pr[4] + 32) & 127] * 9;
                                   get_pr[0] = 13;
                                   get_pr[3] = o_pr[3];
                                   get_pr[2] = o_pr[2];
                                   get_pr[4] = o_pr[4];
                                   Set_G_OBJ_Param( (short)get_nm );
                                   }
                                }
                            }
                        }
                    else o_f = 0;
                    o_pr[1]++;

                    // pr_ex[3] ramps along the chain in steps of 240 / o_pr[2] (integer division):
                    // with o_pr[2] = 4 the segments get 0, 60, 120 and 180.
                    o_pr_ex[3] = (o_pr[3] - 1) * (240 / o_pr[2]);
                    o_pr_ex[2] = o_pr[4] << 5;

                    SPR_GET_CV(i, 32, (((o_pr[4] + 4) >> 3) & 7) ,7);
                    if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}
                    break;

                case 32:
                    // Orbits the ship at radius 20000 units (40 pixels); the angle is the ship's
                    // pr[10] plus this object's phase o_pr[4].
                    o_x = m_ship_x + sin[ (GameSystem.Read_OBJ_pr(my_nm, 10) + o_pr[4]) & 127] * 20;
                    o_y = m_ship_y - sin[(GameSystem.Read_OBJ_pr(my_nm,10) + o_pr[4] + 32) & 127] * 20;

                    // Checks every slot whose a[0] is 5 or 34 and whose flags have bit 1. Distance
                    // is in 500-unit steps: dx = 3000 and dy = 4000 give 6 and 8, distance 10,
                    // which is under 12, so that object is emptied.
                    for (c = 0; c < 1024; c++) {
                        if ( !( ( GameSystem.Read_OBJ_a(c, 0) == 5 ) || ( GameSystem.Read_OBJ_a(c, 0) == 34 ) ) ) { }
                        else {
                            if ((GameSystem.Read_OBJ_f(c) & 1) == (0) ) continue;
                            h = ((o_x - GameSystem.Read_OBJ_x(c)) / 500);
                            f = ((o_y - GameSystem.Read_OBJ_y(c)) / 500);
                            if (Math.Sqrt(h * h + f * f) < 12) {
                                // Score rises by 1 only on stages without bit 32, the same gate as
                                // the Frag reward.
                                if ((stage_tbl.stage_type[GameSystem.stage, 0] & 32) == (0)) GameSystem.score += 1;
                                GameSystem.Write_OBJ_f(c, 0);
                                if (sys_data[3] >= 2) {
                                    for (l = 0; l < (6 + rand(4)); l++) {
                                        if ( Get_OBJ3(0,4) == 65535 ) { } 
										else{
                                        get_x = o_x;
                                        get_y = o_y;
                                        get_pr[1] = 4;
                                        get_pr[2] = 7;
                                        get_pr[6] = 3 + rand(3);
                                        get_pr[3] = rand(128);
                                        get_pr[4] = 8 + rand(2);
                                        get_pr[5] = 1 + rand(3);
                                        Set_G_OBJ_Param(get_nm);
										}
                                    }
                                }
                                // Pose 23 is drawn once per object cleared, on top of the pose 24
                                // drawn after the sweep.
                                SPR_GET_CV(i, 23, 23, 7);
                            }
                        }
                    }

                    SPR_GET_CV(i, 23, 24, 6);
                    break;

                case 20:

                    // Straight flight, removed at any edge of the visible box, with poses 0..15 by
                    // heading.
                    o_x += sin[o_pr[4]] * o_pr[3];
                    o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];
                    if ((o_x < -190000 || o_x > 190000) || (o_y < -130000 || o_y > 130000)) o_f = (0);
                    else {
                        SPR_GET_CV(i, 19, (o_pr[4] >> 3 & 0xf), 7);
                        }

                    break;

                case 12:
                    // Removed when its age equals o_pr[2] (16 for shots from the ship) or at the
                    // right, top or bottom edge; poses 48..63 by heading.
                    o_x += sin[o_pr[4]] * o_pr[3];
                    o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];
                    o_pr[1]++;
                    if ((o_pr[1]) == o_pr[2]) o_f = (0);
                    if ((o_x > 190000|| o_y < -130000 || o_y > 130000)) o_f = (0);
                    else {
                        SPR_GET_CV(i, 19, (48 + (o_pr[4] >> 3 & 0xf)), 7);
                        }

                    break;

                // Straight flight removed at any visible edge; type 23 uses poses 32..47 and type
                // 22 poses 16..31.
                case 22:
                case 23:
                    o_x += sin[o_pr[4]] * o_pr[3];
                    o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];
                    if ((o_x < -190000 || o_x > 190000) || (o_y < -130000 || o_y > 130000)) o_f = (0);
                    else {
                        if (o_pr[0] == 23) SPR_GET_CV(i, 19, (32 + (o_pr[4] >> 3 & 0xf)), 7);
                        else SPR_GET_CV(i, 19, (16 + (o_pr[4] >> 3 & 0xf)), 7);
                        }

                    break;

                case 24:
                case 28:

                    // Same throw-out as type 8 with the vertical directions swapped: side 0 goes
                    // down, side 1 goes up.
                    switch (o_pr[8]) {
                        case 0:
                            o_pr[9]--;
                            o_y += o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            break;

                        case 1:
                            o_pr[9]--;
                            o_y -= o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            break;

                        case 2:
                            j = o_pr[6];

                            // Turns with the same half-resolution rule as type 8, but the goal is
                            // the fixed heading o_pr[10] set at launch.
                            if (o_pr[1] < 50) {
                                h = o_pr[10] / (2);
                                h &= (63);
                                o_pr[4] = o_pr[4] / (2);
                                for (a = 0; a < (1 + (SYS_timer & 1)); a++) {
                                    f = o_pr[4];
                                    if (o_pr[4] < h) {
                                        if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] -= 1;
                                        else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                             if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                        else o_pr[4] += 1;
                                        }
                                    else if (o_pr[4] > h) {
                                        if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] += 1;
                                        else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                             if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                        else o_pr[4] -= 1;
                                        }
                                    o_pr[4] = o_pr[4] & (63);
                                    if (o_pr[4] < f) o_pr[2] = (0);
                                    else o_pr[2] = (255);
                                    if (o_pr[4] == (0) && f == (63)) o_pr[2] = (0);
                                    if (o_pr[4] == (63) && f == (0)) o_pr[2] = (255);
                                    }
                                o_pr[4] = o_pr[4] * (2);
                                }
                            // Speed climbs up to 9, and the full speed is applied each step.
                            if (o_pr[3] < 9) o_pr[3] += 1;
                            if ( Get_OBJ3(0,4) != 65535 ) {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 2;
                               get_pr[3] = (o_pr[4] + 64) & 127;
                               get_pr[4] = o_pr[3] / 3 + 1;
                               Set_G_OBJ_Param( (short)get_nm );
                            }
                            o_pr[1]++;

                            o_x += sin[o_pr[4]] * o_pr[3];
                            o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];


                            // After 20 updates the missile sets o_hn to its own slot + 1, so the
                            // next update runs the hit branch with itself as hitter: it loses its
                            // own ad & 65535 in health and bursts into blasts, and it is removed
                            // once health reaches 0. Type 24 also plays sound 9.
                            if (o_pr[1] >= 20) { o_hn = i + 1; if (o_pr[0] == 24) AppMain.snd_set(9); }
                            break;
                        }

                    o_pr_ex[2] = o_pr[4] << 5;

                    if ((o_x < -280000 || o_x > 280000) || (o_y < -160000 || o_y > 160000)) {
                        o_f = (0);
                        }
                    else if ((o_x < -190000 || o_x > 190000) || (o_y < -130000 || o_y > 130000)) { }
                    else SPR_GET_CV(i, 19, (64 + (o_pr[4] >> 3 & 0xf)), 7);

                    break;

                case 25:
                case 27:

                    // q is the pose sequence of the blast animation.
                    q = new int[12] {2, 1, 0, 1, 2, 1, 2, 3, 4, 3, 4, 4};

                    // Type 25 lasts until its age passes 30, type 27 until it passes 20.
                    if (((o_pr[0] == 25) && (o_pr[1] > 30)) || ((o_pr[0] == 27) && (o_pr[1] > 20))) {
                        o_f = (0);
                        }
                    else {
                        // Same sweep as type 32: every slot with a[0] of 5 or 34 and flag bit 1
                        // within 12 steps is emptied, with score and particles.
                        for (c = 0; c < 1024; c++) {

                            if ( !( ( GameSystem.Read_OBJ_a(c, 0) == 5 ) || ( GameSystem.Read_OBJ_a(c, 0) == 34 ) ) ) { }
                            else {
                                if ((GameSystem.Read_OBJ_f(c) & 1) == (0) ) continue;
                                h = ((o_x - GameSystem.Read_OBJ_x(c)) / 500);
                                f = ((o_y - GameSystem.Read_OBJ_y(c)) / 500);
                                if (Math.Sqrt(h * h + f * f) < 12) {
                                    if ((stage_tbl.stage_type[GameSystem.stage, 0] & 32) == (0)) GameSystem.score += 1;
                                    GameSystem.Write_OBJ_f(c, 0);
                                    if (sys_data[3] >= 2) {
                                        for (l = 0; l < (6 + rand(4)); l++) {
                                            if ( Get_OBJ3(0,4) == 65535 ) { } 
                                            else
                                            {
                                                get_x = o_x;
                                                get_y = o_y;
                                                get_pr[1] = 4;
                                                get_pr[2] = 7;
                                                get_pr[6] = 3 + rand(3);
                                                get_pr[3] = rand(128);
                                                get_pr[4] = 8 + rand(2);
                                                get_pr[5] = 1 + rand(3);
                                                Set_G_OBJ_Param(get_nm);
                                            }
                                        }
                                    }
                                    SPR_GET_CV(i, 23, 23, 7);
                                }
                            }

                       }
						
                        o_pr[1]++;
                        // Type 27 advances a pose every 2 updates and type 25 every 3; the highest
                        // index reached is 21 / 2 = 10 or 31 / 3 = 10, inside the 12-entry table.
                        if (o_pr[0] == 27) SPR_GET_CV(i, 23, 43 + q[o_pr[1] / 2], 7);
                        else SPR_GET_CV(i, 23, 8 + q[o_pr[1] / 3], 7);
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (128);}
						}

                    break;

                case 26:
                    // Only the newest segment moves and spawns; older ones just age and draw.
                    if (o_pr[1] == 0) {
                        o_x += sin[o_pr[4]] * o_pr[3];
                        o_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];

                        // Leaving ±210000 / ±150000 removes it; break skips the aging and drawing
                        // but Set_OBJ_Param still runs after the switch.
                        if ((o_x < -210000 || o_x > 210000) || (o_y > 150000 || o_y < -150000)) {
                            o_f = 0;
                            break;
                            }

                        // Each new segment carries pr[5] one lower, so a chain started at 19 has
                        // segments 19 down to 1, and the one that reaches 0 clears itself at once.
                        o_pr[5]--;
                        if (o_pr[5] > 0) {
                            if ( (Get_OBJ3(2,2) != 65535) ) {
                                get_ad = o_ad;
                                get_x = o_x;
                                get_y = o_y;
                                get_pr[0] = 26;
                                get_pr[2] = o_pr[2];
                                get_pr[3] = o_pr[3];
                                get_pr[5] = o_pr[5];
                                get_pr[6] = o_pr[6];
                                get_pr[7] = o_pr[7];
                                // Two of every three new segments steer toward the target
                                // (straight right, 32, when there is none) with up to 8
                                // half-resolution steps, using o_pr[8] as the turning sense; the
                                // third turns randomly by -7..7.
                                if (o_pr[5] % 3 != 0) {
                                    j = o_pr[6];
                                    if ( (j != (65535)) && ( ( GameSystem.Read_OBJ_f(j) == (0) ) || ( GameSystem.Read_OBJ_id(j) != o_pr[7] ) ) ) { o_pr[6] = (65535); j = (65535);}

                                    if( j != (65535) ) h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(j), GameSystem.Read_OBJ_y(j) ) / (2);
                                    else h = (16);

                                    h &= (63);
                                    o_pr[4] = o_pr[4] / (int)(2);
                                    for (a = 0; a < 8; a++) {
                                        f = o_pr[4];
                                        if (o_pr[4] < h) {
                                            if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] -= 1;
                                            else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                                if (o_pr[8] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                                }
                                            else o_pr[4] += 1;
                                            }
                                        else if (o_pr[4] > h) {
                                           if (((128 + o_pr[4]) - h > 160) || ((128 + o_pr[4]) - h < 96)) o_pr[4] += 1;
                                           else if ((128 + o_pr[4]) - h == (160) || (128 + o_pr[4]) - h == (96)) {
                                                if (o_pr[8] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                                }
                                           else o_pr[4] -= 1;
                                           }
                                        o_pr[4] = o_pr[4] & (63);
                                        if (o_pr[4] < f) o_pr[8] = (0);
                                        else o_pr[8] = (255);
                                        if (o_pr[4] == (0) && f == (63)) o_pr[8] = (0);
                                        if (o_pr[4] == (63) && f == (0)) o_pr[8] = (255);
                                        }
                                    o_pr[4] = o_pr[4] * (int)(2);
                                }
                                else o_pr[4] += rand(15) - (7);
                                // Masking wraps a heading pushed below 0 or past 127 by the random
                                // turn.
                                o_pr[4] &= (127);
                                get_pr[4] = o_pr[4];
                                get_pr[8] = o_pr[8];
                                // The new segment is placed one step of speed o_pr[3] ahead along
                                // the new heading.
                                get_x += sin[o_pr[4]] * o_pr[3];
                                get_y -= sin[ (o_pr[4] + 32) & 127] * o_pr[3];

                                Set_G_OBJ_Param( (short)get_nm );
                            }
                        }
                        else o_f = (0);
                    }

                    // With o_pr[2] = 2 from the ship, a segment is cleared on its third update.
                    o_pr[1]++;
                    if (!(o_pr[1] < (o_pr[2] + 1))) o_f = (0);

                    // c is 9, so each of three strokes runs between points 9000 units (18 pixels)
                    // away at heading + 64 + p and at heading - p, for p = -1, 0 and 1: a short
                    // bar along the heading, fanned by one step.
                    c = (-1) + 10;
                    for (p = -1; p < 2; p++) {
                        h = o_x + (sin[((o_pr[4] + (64)) + p) & 127] * c);
                        s = o_y - (sin[(((o_pr[4] + (64)) + (32)) + p) & 127]) * c;

                        t = o_x + (sin[(o_pr[4] - p) & 127] * c);
                        v = o_y - (sin[((o_pr[4] + (32)) - p) & 127]) * c;
                        SPR_GET_RET = true;
                        // This spr_get form takes both stroke ends; -1 means the request was
                        // refused.
                        if ( SpriteSystem.spr_get( 0,5,0,360 + h/500, 240 + s/500, 7,360 + t / 500, 240 + v / 500, 0, 3191039 ) == -1 ) SPR_GET_RET = false;
                        if (SPR_GET_RET) { SpriteSystem.spr_f[SpriteSystem.spe] |= (24); SpriteSystem.spr_pr[SpriteSystem.spe, 4] = (208);}
						}

                    break;

                case 21:
                    // During the throw-out the heading is set straight to the target's angle each
                    // update while the target is valid.
                    switch (o_pr[8]) {
                        case 0:
                            o_pr[9]--;
                            o_y += o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            j = o_pr[6];
                            if ( (j != (65535)) && ( ( GameSystem.Read_OBJ_f(j) == (0) ) || ( GameSystem.Read_OBJ_id(j) != o_pr[7] ) ) ) { o_pr[6] = (65535); j = (65535); }

                            if( j != (65535) ) o_pr[4] = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(j), GameSystem.Read_OBJ_y(j) );
                            break;

                        case 1:
                            o_pr[9]--;
                            o_y -= o_pr[9] * 2400;
                            o_x -= (4000) + (o_pr[9] * 668);
                            if (o_pr[9] == 0) o_pr[8] = 2;
                            j = o_pr[6];
                            if ( (j != (65535)) && ( ( GameSystem.Read_OBJ_f(j) == (0) ) || ( GameSystem.Read_OBJ_id(j) != o_pr[7] ) ) ) { o_pr[6] = (65535); j = (65535); }
                            if( j != (65535) ) o_pr[4] = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(j), GameSystem.Read_OBJ_y(j) );

                            break;

                        case 2:
                            j = o_pr[6];
                            if ( (j != (65535)) && ( ( GameSystem.Read_OBJ_f(j) == (0) ) || ( GameSystem.Read_OBJ_id(j) != o_pr[7] ) ) ) { o_pr[6] = (65535); j = (65535); }

                            // In homing, it re-aims only every third update, only in the first 50,
                            // and only while a target is valid.
                            if ( ( o_pr[1] < 50) && (j != (65535)) && (o_pr[1] % 3) == (0) ) {
                                h = Eb_s( o_x, o_y, GameSystem.Read_OBJ_x(j), GameSystem.Read_OBJ_y(j) ) / (2);
                                h &= (63);
                                o_pr[4] = o_pr[4] / (2);
                                for (a = 0; a < (1 + (SYS_timer & 1)); a++) {
                                     f = o_pr[4];
                                     if (o_pr[4] < h) {
                                         if ( ( ( (128 + o_pr[4]) - h) > 160) || (((128 + o_pr[4]) - h) < 96) ) o_pr[4] -= 1;
                                         else if ( ( ( (128 + o_pr[4]) - h) == (160) ) || ( ( (128 + o_pr[4]) - h) == (96) ) ) {
                                              if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                         else o_pr[4] += 1;
                                         }
                                     else if (o_pr[4] > h) {
                                         if (((128 + o_pr[4]) - h > 160) || (((128 + o_pr[4]) - h) < 96)) o_pr[4] += 1;
                                         else if ( ( ( (128 + o_pr[4]) - h) == (160) ) || ( ( (128 + o_pr[4]) - h) == (96) ) ) {
                                              if (o_pr[2] == (255)) o_pr[4] += 1; else o_pr[4] -= 1;
                                            }
                                         else o_pr[4] -= 1;
                                         }
                                     o_pr[4] = o_pr[4] & (63);
                                     if (o_pr[4] < f) o_pr[2] = (0);
                                     else o_pr[2] = (255);
                                     if (o_pr[4] == (0) && f == (63)) o_pr[2] = (0);
                                     if (o_pr[4] == (63) && f == (0)) o_pr[2] = (255);
                                    }
                                 o_pr[4] = o_pr[4] * (2);
                                }
                            // Speed climbs up to 13, and the trail particle grows as o_pr[3] / 2 +
                            // 1.
                            if (o_pr[3] < 13) o_pr[3] += 1;
                            if ( Get_OBJ3(0,4) != 65535 ) {
                               get_x = o_x;
                               get_y = o_y;
                               get_pr[1] = 2;
                               get_pr[3] = (o_pr[4] + 64) & 127;
                               get_pr[4] = o_pr[3] / 2 + 1;
                               Set_G_OBJ_Param( (short)get_nm );
                            }
                            o_pr[1]++;
                            // sin * 2 / 3 is taken before multiplying by speed, so at heading 32
                            // and speed 13 a step is 666 * 13 = 8658 units.
                            o_x += (sin[o_pr[4]] * 2 / (3)) * o_pr[3];
                            o_y -= (sin[ (o_pr[4] + 32) & 127] * 2 / (3)) * o_pr[3];
                            break;
                    }

                    o_pr_ex[2] = o_pr[4] << 5;

                    if ((o_x < -280000 || o_x > 280000)|| (o_y < -160000 || o_y > 160000)) {
                        o_f = (0);
                        }
                    else if ((o_x < -190000 || o_x > 190000)|| (o_y < -130000 || o_y > 130000)) {}
                    else SPR_GET_CV(i, 19, (80 + (o_pr[4] >> 3 & 0xf)), 7);

                    break;
                }

            // Writes the shot back; the hit branch returns earlier only after its own write.
            Set_OBJ_Param(i);
        }
////
        public static bool Hchk_OBJ( int x, int y, int l ) {
            // Writes the working copy to slot nw_nm so GameSystem sees current values, runs the
            // check, then reloads nw_nm; that reload also refreshes my_nm, nw_nm and the ship
            // position.
            Set_OBJ_Param(nw_nm);
            bool a = GameSystem.Hchk_OBJ(x,y,l);
            Get_OBJ_Param(nw_nm);
            return (a);
        }
        
		public static void Ene_cr( int j,int h ) {
            // Same write, call and reload pattern as Hchk_OBJ.
            Set_OBJ_Param(nw_nm);
            GameSystem.Ene_cr(j,h);
            Get_OBJ_Param(nw_nm);
            }
			
        public static void Ene_c2( int j,int x,int y ) {
            // Same write, call and reload pattern as Hchk_OBJ.
            Set_OBJ_Param(nw_nm);
            GameSystem.Ene_c2(j, x, y);
            Get_OBJ_Param(nw_nm);
            }
			
        public static int Set_Eblt(int s) {
            // Same write, call and reload pattern, returning GameSystem's result.
            Set_OBJ_Param(nw_nm);
            int a = GameSystem.Set_Eblt(s);
            Get_OBJ_Param(nw_nm);
            return (a);
            }
        public static void Shock_wave( int i,int s,int c ) {
            // Writes the working copy to slot nw_nm before the call but does not reload, so the
            // o_* fields keep the values they had.
            Set_OBJ_Param(nw_nm);
            GameSystem.Shock_wave(i,s,c);
            }

        public static void Shock_wave2( int i,int s,int c ) {
            // Same as Shock_wave: write to nw_nm, call, no reload.
            Set_OBJ_Param( (short)nw_nm );
            GameSystem.Shock_wave2(i,s,c);
            }
			
        public static void Spark_fire( int i,int s,int v,int vw ) {
            // Same as Shock_wave: write to nw_nm, call, no reload.
            Set_OBJ_Param( (short)nw_nm );
            GameSystem.Spark_fire(i,s,v,vw);
            }
			
		public static void Kiriage( int i ) {
			// Same write, call and reload pattern as Hchk_OBJ.
			Set_OBJ_Param(nw_nm);
			GameSystem.Kiriage(i);
			Get_OBJ_Param(nw_nm);
			}
			
        public static int Get_OBJ( short f,short a ) {
            // On success the slot's current contents are loaded into get_*. On 65535 nothing is
            // loaded and get_* keep the previous slot's values, so callers test the result before
            // filling fields in.
            get_nm = GameSystem.Get_OBJ(f,a);
            if (get_nm != (65535)) Get_G_OBJ_Param( (short)get_nm );
            return (get_nm);
            }

        public static int Get_OBJ2( short f,short a ) {
            // Same as Get_OBJ but slots come from GameSystem.Get_OBJ2.
            get_nm = GameSystem.Get_OBJ2(f,a);
            if (get_nm != (65535)) Get_G_OBJ_Param( (short)get_nm );
            return (get_nm);
            }

        public static int Get_OBJ3( short f,short a ) {
            // Same as Get_OBJ but slots come from GameSystem.Get_OBJ3.
            get_nm = GameSystem.Get_OBJ3(f,a);
            if (get_nm != (65535)) Get_G_OBJ_Param( (short)get_nm );
            return (get_nm);
            }

        static void OBJ_Parm_Reset( int i ) {
            GameSystem.OBJ_Parm_Reset(i);
            }

        static void Clear_OBJ() {
            GameSystem.Clear_OBJ();
            }
			
		public static void Init_This_Class(){
			// sys_data and SYS_timer are only copies; values read during updates are as of the
			// last call here.
			SYS_timer=GameSystem.SYS_timer;
			for(int a=0;a<32;a++)
				sys_data[a]=GameSystem.sys_data[a];
		}
			
		public static void Get_OBJ_Param(int i)
		{
			// my_nm, nw_nm and the ship position are refreshed first, so every load also updates
			// what the type-32 orbit and the wrappers use.
			my_nm = GameSystem.my_nm;
			nw_nm = GameSystem.nw_nm;
			
			m_ship_x=GameSystem.Read_OBJ_x(my_nm);
			m_ship_y=GameSystem.Read_OBJ_y(my_nm);
			
            // Copies every field of slot i, so the o_* fields never mix two slots after this
            // returns.
            o_f = GameSystem.Read_OBJ_f(i);
            o_hm = GameSystem.Read_OBJ_hm(i);
            o_h = GameSystem.Read_OBJ_h(i);
            for (int a = 0 ; a < 4 ; a++ ) o_dh[a] = GameSystem.Read_OBJ_dh(i,a);
            for (int a = 0 ; a < 8 ; a++ ) o_st[a] = GameSystem.Read_OBJ_st(i,a);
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
            for (int a = 0 ; a < 16 ; a++ ) o_pr[a] = GameSystem.Read_OBJ_pr(i , a);
            for (int a = 0 ; a < 8 ; a++ ) o_pr_ex[a] = GameSystem.Read_OBJ_pr_ex(i,a);
            }

        public static void Set_OBJ_Param( int i ) {
            // Writes every o_* field, including unchanged ones, over slot i.
            GameSystem.Write_OBJ_f( i , o_f );
            GameSystem.Write_OBJ_hm( i , o_hm );
            GameSystem.Write_OBJ_h( i , o_h );
            for (int a = 0 ; a < 4 ; a++ ) GameSystem.Write_OBJ_dh( i , a , o_dh[a] );
            for (int a = 0 ; a < 8 ; a++ ) GameSystem.Write_OBJ_st( i , a, o_st[a] );
            GameSystem.Write_OBJ_a( i , 0 , o_a[0] );
            GameSystem.Write_OBJ_ad( i , o_ad );
            GameSystem.Write_OBJ_mn( i , o_mn );
            GameSystem.Write_OBJ_mid( i , o_mid );
            GameSystem.Write_OBJ_id( i , o_id );
            GameSystem.Write_OBJ_x( i , o_x );
            GameSystem.Write_OBJ_y( i , o_y );
            GameSystem.Write_OBJ_z( i , o_z );
            GameSystem.Write_OBJ_hn( i , o_hn );
            GameSystem.Write_OBJ_gn( i , o_gn );
            for (int a = 0 ; a < 16 ; a++ ) GameSystem.Write_OBJ_pr( i , a , o_pr[a] );
            for (int a = 0 ; a < 8 ; a++ ) GameSystem.Write_OBJ_pr_ex( i , a , o_pr_ex[a] );
            }

        public static void Get_G_OBJ_Param( int i ) {
            // Fills get_* from slot i; Get_OBJ* call this right after a slot is handed out.
            get_f = GameSystem.Read_OBJ_f(i);
            get_hm = GameSystem.Read_OBJ_hm(i);
            get_h = GameSystem.Read_OBJ_h(i);
            for (int a = 0 ; a < 4 ; a++ ) get_dh[a] = GameSystem.Read_OBJ_dh(i,a);
            for (int a = 0 ; a < 8 ; a++ ) get_st[a] = GameSystem.Read_OBJ_st(i,a);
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
            for (int a = 0 ; a < 16 ; a++ ) get_pr[a] = GameSystem.Read_OBJ_pr(i , a);
            for (int a = 0 ; a < 8 ; a++ ) get_pr_ex[a] = GameSystem.Read_OBJ_pr_ex(i,a);
            }

        public static void Set_G_OBJ_Param( int i ) {
            // Before writing, dh[0] is rebuilt from health: get_h / 4 goes into both the upper and
            // lower 16 bits, so get_h = 5 gives (1 << 16) + 1 = 65537 and get_h = 3 gives 0. Any
            // dh[0] a caller set is overwritten.
            get_dh[0] = (get_h >> 2 << 16) + (get_h >> 2);
            GameSystem.Write_OBJ_f( i , get_f );
            GameSystem.Write_OBJ_hm( i , get_hm );
            GameSystem.Write_OBJ_h( i , get_h );
            for (int a = 0 ; a < 4 ; a++ ) GameSystem.Write_OBJ_dh( i , a , get_dh[a] );
            for (int a = 0 ; a < 8 ; a++ ) GameSystem.Write_OBJ_st( i , a , get_st[a] );
            GameSystem.Write_OBJ_a( i , 0 , get_a[0] );
            GameSystem.Write_OBJ_ad( i , get_ad );
            GameSystem.Write_OBJ_mn( i , get_mn );
            GameSystem.Write_OBJ_mid( i , get_mid );
            GameSystem.Write_OBJ_id( i , get_id );
            GameSystem.Write_OBJ_x( i , get_x );
            GameSystem.Write_OBJ_y( i , get_y );
            GameSystem.Write_OBJ_z( i , get_z );
            GameSystem.Write_OBJ_hn( i , get_hn );
            GameSystem.Write_OBJ_gn( i , get_gn );
            for (int a = 0 ; a < 16 ; a++ ) GameSystem.Write_OBJ_pr( i , a , get_pr[a] );
            for (int a = 0 ; a < 8 ; a++ ) GameSystem.Write_OBJ_pr_ex( i , a , get_pr_ex[a] );
            }

        public static bool SPR_GET_CV( int i, int p, int pr0, int z ) {
			// Draws sprite set p, pose pr0, at the working copy's screen position: x = 360 + o_x /
			// 500 and y = 240 + o_y / 500, so o_x = 150000 lands at 660. Bit 0x10000 of i switches
			// the first argument to 0x8000; nothing else of i is passed on.
			int a=0;
			SPR_GET_RET = true;
			if( (i & 0x10000) !=0 ) { i &= 0xffff ; a=0x8000 ; }
            
            // Returns, and stores in SPR_GET_RET, whether SpriteSystem accepted the request,
            // meaning it gave anything but -1.
            if ( SpriteSystem.spr_get_p( a,0,p, 360 + o_x / 500, 240 + o_y / 500, z, pr0 ) == -1 ) SPR_GET_RET = false;

            return SPR_GET_RET;
            }

        public static bool SPR_GET_CV( int i, int p, int pr0, int x, int y, int z ) {
			// Same as the form above but at world position (x, y) instead of the working copy's.
			int a=0;
			SPR_GET_RET = true;
			if( (i & 0x10000) !=0 ) { i &= 0xffff ; a=0x8000 ; }
            if ( SpriteSystem.spr_get_p( a,0,p, 360 + x / 500, 240 + y / 500, z, pr0 ) == -1 ) SPR_GET_RET = false;

            return SPR_GET_RET;
            }

        public static bool SPR_GET_CV( int i, int p, int z ) {
            // Form without a pose argument, using spr_get instead of spr_get_p, at the working
            // copy's position.
            int a=0;
			SPR_GET_RET = true;
			if( (i & 0x10000) !=0 ) { i &= 0xffff ; a=0x8000 ; }
            if ( SpriteSystem.spr_get( a,0,p, 360 + o_x / 500, 240 + o_y / 500, z ) == -1 ) SPR_GET_RET = false;

            return SPR_GET_RET;
            }

        public static bool SPR_GET_CV( int i, int p, int x, int y, int z ) {
            // Form without a pose argument at world position (x, y).
            int a=0;
			SPR_GET_RET = true;
			if( (i & 0x10000) !=0 ) { i &= 0xffff ; a=0x8000 ; }
            if ( SpriteSystem.spr_get( a,0,p, 360 + x / 500, 240 + y / 500, z ) == -1 ) SPR_GET_RET = false;

            return SPR_GET_RET;
            }

// [0 - 127] (1 = 2.8125 deg)
        public static int Eb_s(int x, int y, int x2, int y2) {
            // Atan2 takes dx and the upward distance y - y2: a target straight up gives 0,
            // straight right 32, and straight left -32, which & 127 turns into 96. The step is
            // truncated, so a target up and right at 45 degrees gives 16.
            return (int)( 360*( System.Math.Atan2( (x2-x) , (y-y2) ) / (float)(Math.PI * 2.0) ) / (360.0/128.0) ) & 127;
            }
		/// <summary>
		/// Returns 0..i-1 from the shared generator AppMain.rand; rand(3) is 0, 1 or 2.
		/// </summary>
		private static int rand( int i ) { return AppMain.rand.Next(i) ;}
		/// <summary>
		/// Random.Next gives 0..2147483646, so subtracting 0x3fffffff centers the result on 0, from
		/// -1073741823 to 1073741823.
		/// </summary>
		private static int rand_nextInt() {  return AppMain.rand.Next() - 0x3fffffff;}
				
		/// <summary>
		/// Returns its argument unchanged and touches no state.
		/// </summary>
		private static int startTimer( int i ) { return i; }
    }
}
