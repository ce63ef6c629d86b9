/*
 * Runs the shared logic of an object built from joined pieces. Get_Joint_OBJ must run first: it
 * makes the current object a parent, creates its pieces from stage_tbl.Joint_init_pt and records
 * each piece's object number and id in O_mem. The Chk_A_Joint_OBJ counters, Kill_Joint_OBJ and
 * SELF_EXP_PRC all read those O_mem entries to count, clear or collapse pieces. M_B_Re_OBJ_KILL,
 * used by parent and pieces, advances timers, runs a tumbling death motion and calls M_B_Re_OBJ to
 * draw sprites or line segments. All of this works through the shared current-object fields (o_x,
 * o_h, o_f, o_pr, o_pr_ex, o_dh, o_st), and through the get_ fields that Set_G_OBJ_Param commits
 * to a new object.
 */
namespace M_B_Re {
    using static GameSystem;
    using static SpriteSystem;

    public partial class GameElement {

        /// <summary>
        /// The GameSystem. qualifier is required here. Inside GameElement an unqualified Hchk_OBJ
        /// binds to this method and would recurse, because members imported by using static are
        /// only found when the class's own lookup fails. Ene_cr, Ene_c2, Set_Eblt and Kiriage
        /// follow the same pattern: Set_OBJ_Param(nw_nm) before the call and Get_OBJ_Param(nw_nm)
        /// after it.
        /// </summary>
        public static bool Hchk_OBJ(int x, int y, int l) {
            Set_OBJ_Param(nw_nm);
            bool ret = GameSystem.Hchk_OBJ(x, y, l);
            Get_OBJ_Param(nw_nm);
            return ret;
        }

        public static void Ene_cr(int j, int h) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Ene_cr(j, h);
            Get_OBJ_Param(nw_nm);
        }

        public static void Ene_c2(int j, int x, int y) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Ene_c2(j, x, y);
            Get_OBJ_Param(nw_nm);
        }

        public static int Set_Eblt(int s) {
            Set_OBJ_Param(nw_nm); 
            int ret = GameSystem.Set_Eblt(s);
            Get_OBJ_Param(nw_nm);
            return ret;
        }

        /// <summary>
        /// Unlike the wrappers above, Shock_wave, Shock_wave2, Shock_wave3 and Spark_fire only call
        /// Set_OBJ_Param; no Get_OBJ_Param follows the GameSystem call.
        /// </summary>
        public static void Shock_wave(int i, int s, int c) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Shock_wave(i, s, c);
        }
        public static void Shock_wave2(int i, int s, int c) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Shock_wave2(i, s, c);
        }
        public static void Shock_wave3(int i, int s, int c) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Shock_wave3(i, s, c);
        }
        public static void Spark_fire(int i, int s, int v, int vw) {
            Set_OBJ_Param(nw_nm);
            GameSystem.Spark_fire(i, s, v, vw);
        }
        public static void Kiriage(int i) { Set_OBJ_Param(nw_nm); GameSystem.Kiriage(i); Get_OBJ_Param(nw_nm);}

        public static void Put_ITEM(int tp, int lv) { GameSystem.Put_ITEM(tp, lv); }

        //CommonFunction
        public static bool M_B_Re_OBJ_KILL(int i) {
            // Returns true while o_h is above zero, so the caller goes on with normal handling,
            // and false while the object tumbles after death, which this method also draws.
            // o_pr_ex[6] holds the word packed by Kick_ATTACK_Joint_OBJ and is cleared first, so a
            // packed command lasts only until the next call here.
            o_pr_ex[6] = 0;
            // o_st[1] is a countdown. Only once it reaches zero does the o_dh[1] charge below
            // advance, and M_B_Re_OBJ shows a parent marker that grows as the countdown runs out.
            if (o_st[1] > 0) o_st[1]--;
		    else if ((o_pr_ex[7] & 1) != 0) {
                // The 1 bit of o_pr_ex[7] is set by Get_Joint_OBJ, so only parents fill o_dh[1].
                // The charge climbs toward a cap of twice the low half of o_dh[2], scaled by (1000
                // - o_st[0]*100)/1000. With a low half of 100 and o_st[0] of 3, the cap is
                // 200*700/1000 = 140.
                int ATTACK_RATE = o_st[0] * 100;
                int ATTACK_TMP = 10;
                int joint_num = Chk_A_Joint_OBJ_G(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff);
                // Fewer live pieces carrying the 2 bit in table column 6 give a smaller modulus.
                // With 10 the charge advances on 9 ticks in 10, with 5 on 4 in 5, and with none
                // left on every other tick. An o_st[0] of 10 or more would make the cap zero or
                // negative, so that case is skipped.
                if (joint_num == 0) ATTACK_TMP = 2;
                else if (joint_num <= 2) ATTACK_TMP = 5;
                if (o_st[0] < 10 && SYS_timer % ATTACK_TMP != 0) {
                    // If one more step would reach or pass the cap, o_dh[1] is set to the cap
                    // itself. This also pulls the charge down when the cap has fallen below it.
                    if (o_dh[1] + 1 < ((o_dh[2] & 0xffff) << 1) * (1000 - ATTACK_RATE) / 1000) o_dh[1]++;
                    else o_dh[1] = ((o_dh[2] & 0xffff) << 1) * (1000 - ATTACK_RATE) / 1000;
                }
            }
            // The 8 flag of o_f gates a one-time start of the tumble: the seeds are set and the
            // flag is cleared with &= -9, so later calls skip this block. o_pr[9] counts the
            // remaining steps, o_pr[10] starts negative, and o_pr[11] picks the spin direction.
            if (o_h <= 0 && (o_f & 8) != 0) {
            o_pr[9] = 13 + rand(9);
            o_pr[10] = -2 - rand(5);
            o_pr[11] = rand(2);
            // A piece, which lacks the 131072 flag, takes its drawing scale o_pr[8] from the high
            // 16 bits of o_pr_ex[5] of object o_mn. o_mn is the owner number that Kill_Joint_OBJ
            // compares with the parent. >> binds tighter than &, so the shift happens before the
            // mask.
            if ((o_f & 131072) == 0) o_pr[8] = Read_OBJ_pr_ex(o_mn, 5) >> 16 & 0xffff;
            o_h = 0;
            o_f &= -9;
            Shock_wave3(i, 25, 0xffffff);
            AppMain.snd_set(3);
            }
            if (o_h <= 0) { 
                if ((o_f & 131072) != 0) Log_E("BANG2" + o_pr[9]);
                // Each step moves along the table entry 64 index steps ahead of the angle, scaled
                // by the shrinking o_pr[9]/7, plus an x drift of -350*o_pr[10]. With o_pr[10] at
                // -4 the first step adds 1400 to o_x, the next 1050, and once o_pr[10] passes zero
                // the drift reverses. + binds tighter than &, so the index is (o_pr_ex[0]+64)&127.
                o_x += sin[o_pr_ex[0] + 64 & 127] * o_pr[9] / 7 - 350 * o_pr[10];
                o_y -= sin[o_pr_ex[0] + 64 + 32 & 127] * o_pr[9] / 7;
                // The angle turns 2 per step in the direction chosen by o_pr[11]. The draw below
                // uses this angle, so the shape rotates as it falls.
                if (o_pr[11] == 0) o_pr_ex[0] += 2; else o_pr_ex[0] -= 2;
                o_pr[9]--;
                o_pr[10]++;
                // The 65536 flag is set after as many calls as o_pr[9] started at.
                if (o_pr[9] == 0) {
                    if ((o_f & 131072) != 0) Log_E("BANG");
                    o_f |= 65536;
                }
                // The size is o_pr[8]*o_pr_ex[2]/6000, where o_pr_ex[2] comes from column 7 of the
                // piece's Joint_init_pt row.
                M_B_Re_OBJ(i, o_pr[8] * o_pr_ex[2] / 6000);
                return false;
            } else return true;
        }
        
        /// <summary>
        /// Draws the current object at size sz in the style given by the high 16 bits of
        /// o_pr_ex[1]. Style 0 uses sprite frames; styles 1, 2 and 4 draw line segments; 3 and
        /// other values draw no shape. The low bits of o_pr_ex[1] choose frames or colour: the 1
        /// bit, the 2 bit and a five-bit field read as value &gt;&gt; 2 &amp; 31. For a piece these
        /// bits come from table column 6.
        /// </summary>
        public static void M_B_Re_OBJ(int i, int sz) {
            int len, dx, dy, dx2, dy2;
            int clr;
            switch (o_pr_ex[1] >> 16) {
                case 0:
                    // SPR_GET_RET starts false here and decides whether spr_sz[spe] is written
                    // after each SPR_GET_CV.
                    SPR_GET_RET = false;
                    if (o_h > 0) {
                        // While alive, frame 88 is drawn when the 1 bit is set, otherwise 89 when
                        // the field is nonzero. A nonzero field then adds one of frames 92 to 96,
                        // placed (field-1)%5 past 92, so a field of 7 gives 93.
                        if ((o_pr_ex[1] & 1) != 0) SPR_GET_CV(i, 5, 88, 6);
                        if (((o_pr_ex[1] >> 2) & 31) != 0) {
                            if ((o_pr_ex[1] & 1) == 0) SPR_GET_CV(i, 5, 89, 6);
                        }
                        if (SPR_GET_RET) {
                            spr_sz[spe] = sz;
                        }
                        if (((o_pr_ex[1] >> 2) & 31) != 0) {
                            SPR_GET_CV(i, 5, 92 + ((((o_pr_ex[1] >> 2) & 31) - 1) % 5), 6);
                            if (SPR_GET_RET) {
                                spr_sz[spe] = sz;
                            }
                        }
                    }
                    // The body cycles through 11 frames at half the angle's rate,
                    // ((o_pr_ex[0]/2)+6)%11; an angle of 96 gives 54%11 = 10. Frames start at 33
                    // when the 2 bit is set, at 11 when only the 1 bit or the field is set, and at
                    // 0 otherwise.
                    if (((o_pr_ex[1] >> 2) & 31) != 0 || (o_pr_ex[1] & 1) != 0 || (o_pr_ex[1] & 2) != 0) {
                        if ((o_pr_ex[1] & 2) != 0) SPR_GET_CV(i, 5, 33 + (((o_pr_ex[0] / 2) + 6) % 11), 6);
                        else SPR_GET_CV(i, 5, 11 + (((o_pr_ex[0] / 2) + 6) % 11), 6);
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    } else {
                        if ((o_pr_ex[1] & 2) != 0) SPR_GET_CV(i, 5, 22 + (((o_pr_ex[0] / 2) + 6) % 11), 6);
                        else SPR_GET_CV(i, 5, (((o_pr_ex[0] / 2) + 6) % 11), 6);
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    }
                    if (SPR_GET_RET) {
                        spr_sz[spe] = sz;
                    }
                    break;
                case 1:
                    // len keeps two more digits than in styles 2 and 4, with the /100 applied
                    // after multiplying. So sz 4000 gives an offset of sin*240/100 here, but only
                    // sin*2 there, because 4000*6/10000 truncates to 2. Points map to the screen
                    // as position/500 added to 360,240.
                    len = sz * 6 / 100;
                    dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len / 100);
                    dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len / 100);
                    dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len / 100);
                    dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len / 100);
                    // A -1 from spr_get clears SPR_GET_RET, so the flags below are applied only
                    // when a sprite was obtained.
                    SPR_GET_RET = true;
                    if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, 65408) == -1) SPR_GET_RET = false;
                    if (o_h <= 0 || o_hn != 0) {
                        if (SPR_GET_RET) {
                            spr_f[spe] |= 0x18;
                            spr_pr[spe, 4] = 128;
                        }
                    }
                    // The second segment moves each endpoint by half the length, 32 index steps
                    // ahead of that endpoint's own angle. The third segment below does the same 32
                    // steps behind.
                    dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len / 100);
                    dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len / 100);
                    dx += (sin[(o_pr_ex[0] + 64 + 32) & 127] * len / 200);
                    dy -= (sin[(o_pr_ex[0] + 64 + 32 + 32) & 127] * len / 200);
                    dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len / 100);
                    dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len / 100);
                    dx2 += (sin[(o_pr_ex[0] + 32) & 127] * len / 200);
                    dy2 -= (sin[(o_pr_ex[0] + 32 + 32) & 127] * len / 200);
                    SPR_GET_RET = true;
                    if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, 65408) == -1) SPR_GET_RET = false;
                    if (o_h <= 0 || o_hn != 0) {
                        if (SPR_GET_RET) {
                            spr_f[spe] |= 0x18;
                            spr_pr[spe, 4] = 128;
                        }
                    }
                    dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len / 100);
                    dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len / 100);
                    dx += (sin[(o_pr_ex[0] + 64 - 32) & 127] * len / 200);
                    dy -= (sin[(o_pr_ex[0] + 64 + 32 - 32) & 127] * len / 200);
                    dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len / 100);
                    dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len / 100);
                    dx2 += (sin[(o_pr_ex[0] - 32) & 127] * len / 200);
                    dy2 -= (sin[(o_pr_ex[0] + 32 - 32) & 127] * len / 200);
                    SPR_GET_RET = true;
                    if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, 65408) == -1) SPR_GET_RET = false;
                    if (o_h <= 0 || o_hn != 0) {
                        if (SPR_GET_RET) {
                            spr_f[spe] |= 0x18;
                            spr_pr[spe, 4] = 128;
                        }
                    }
                    break;
                case 2:
                    // The colour is 0xff0000 when the 1 bit, the 2 bit or the field of o_pr_ex[1]
                    // is set, else 0xff00; style 4 uses the same rule.
                    if (((o_pr_ex[1] >> 2) & 31) != 0 || (o_pr_ex[1] & 1) != 0 || (o_pr_ex[1] & 2) != 0) clr = 0xff0000;
                    else clr = 0xff00;
                    // A base segment is drawn first, then two segments that meet at a point Q. Q
                    // is the base's second endpoint scaled by f1/2 and pushed sideways by len/f2.
                    len = sz * 6 / 10000;
                    dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                    dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                    dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                    dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                    SPR_GET_RET = true;
                    if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                    if (o_h <= 0 || o_hn != 0) {
                        if (SPR_GET_RET) {
                            spr_f[spe] |= 0x18;
                            spr_pr[spe, 4] = 128;
                        }
                    }
                    // f1 comes from bits 1 to 3 of o_pr_ex[3]: values 0, 1, 2 and 3 scale Q's
                    // distance by 3/2, 1, 1/2 and 0, and larger values put Q on the opposite side.
                    // f2 is 2 when bits 5 to 7 hold 1, else 3, so the push is len/2 or len/3.
                    int f1 = 3 - ((o_pr_ex[3] >> 1) & 7);
                    int f2 = 3;
                    if (((o_pr_ex[3] >> 5) & 7) == 1) f2 = 2;
                    // When the 1 bit of o_pr_ex[3] is set, Q is pushed 32 index steps ahead of the
                    // base's second angle; otherwise it is pushed 32 steps behind. Both branches
                    // join Q to both base endpoints.
                    if ((o_pr_ex[3] & 1) != 0) {
                        dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                        dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len * f1 / 2);
                        dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len * f1 / 2);
                        dx2 += (sin[(o_pr_ex[0] + 32) & 127] * len / f2);
                        dy2 -= (sin[(o_pr_ex[0] + 32 + 32) & 127] * len / f2);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                        dx = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    } else {
                        dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                        dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len * f1 / 2);
                        dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len * f1 / 2);
                        dx2 += (sin[(o_pr_ex[0] - 32) & 127] * len / f2);
                        dy2 -= (sin[(o_pr_ex[0] + 32 - 32) & 127] * len / f2);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                        dx = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    }
                    break;
                // Works like style 2, but without f1 scaling and with a fixed push of len/4. Only
                // one extra segment is drawn, from the first base endpoint to Q.
                case 4:
                    if (((o_pr_ex[1] >> 2) & 31) != 0 || (o_pr_ex[1] & 1) != 0 || (o_pr_ex[1] & 2) != 0) clr = 0xff0000;
                    else clr = 0xff00;
                    len = sz * 6 / 10000;
                    dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                    dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                    dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                    dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                    SPR_GET_RET = true;
                    if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                    if (o_h <= 0 || o_hn != 0) {
                        if (SPR_GET_RET) {
                            spr_f[spe] |= 0x18;
                            spr_pr[spe, 4] = 128;
                        }
                    }
                    if ((o_pr_ex[3] & 1) != 0) {
                        dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                        dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                        dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                        dx2 += (sin[(o_pr_ex[0] + 32) & 127] * len / 4);
                        dy2 -= (sin[(o_pr_ex[0] + 32 + 32) & 127] * len / 4);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    } else {
                        dx = o_x + (sin[(o_pr_ex[0] + 64) & 127] * len);
                        dy = o_y - (sin[(o_pr_ex[0] + 64 + 32) & 127] * len);
                        dx2 = o_x + (sin[(o_pr_ex[0]) & 127] * len);
                        dy2 = o_y - (sin[(o_pr_ex[0] + 32) & 127] * len);
                        dx2 += (sin[(o_pr_ex[0] - 32) & 127] * len / 4);
                        dy2 -= (sin[(o_pr_ex[0] + 32 - 32) & 127] * len / 4);
                        SPR_GET_RET = true;
                        if (spr_get(0, 5, 0, 360 + dx / 500, 240 + dy / 500, 4, 360 + dx2 / 500, 240 + dy2 / 500, 0, clr) == -1) SPR_GET_RET = false;
                        if (o_h <= 0 || o_hn != 0) {
                            if (SPR_GET_RET) {
                                spr_f[spe] |= 0x18;
                                spr_pr[spe, 4] = 128;
                            }
                        }
                    }
                    break;
                // Style 3 draws no shape, though the parent marker below can still be drawn.
                case 3:
                    break;
            }
            // A parent, which has the 131072 flag, gets a marker at its position. While o_dh[1] is
            // nonzero the marker is a fixed 25 by 25. Otherwise its size is (50 - o_st[1])/2,
            // growing as the countdown falls (40 gives 5, 0 gives 25), and its colour adds
            // o_st[1]*5 shifted into bits 16 and up. The rotation argument steps 3 per SYS_timer
            // tick, wrapped to 0..127.
            if ((o_f & 131072) != 0) {
                if (o_dh[1] != 0) spr_get(0, 10, 3, 360 + o_x / 500, 240 + o_y / 500, 9, 25, 25, 0xffff00, (SYS_timer * 3) & 127);
                else if (o_st[1] < 50) spr_get(0, 10, 3, 360 + o_x / 500, 240 + o_y / 500, 9, (50 - o_st[1]) / 2, (50 - o_st[1]) / 2, 0xc000 + ((o_st[1] * 5) << 16), (SYS_timer * 3) & 127);
                spr_sz[spe] = sz;
            }
        }
        
        /// <summary>
        /// Makes the current object a parent and creates its pieces. It returns false, logs and
        /// sets the 65536 flag only when Get_O_Mem(i) fails; otherwise it returns true, even if
        /// some pieces could not be placed. For each slot number ac from column 0, O_mem keeps the
        /// piece's object number at ac*2 and its id at ac*2+1. Every counter below treats a piece
        /// as present only while that id still matches.
        /// </summary>
        public static bool Get_Joint_OBJ (int i, int p_nm , int joint_nm) {
            if (!Get_O_Mem(i)) { Log_E("GJ_ERROR"); o_f |= 65536; return false; }
            Get_OBJ_MEM(i);
            o_f |= 131072;
            o_pr_ex[0] = 96;
            // The value 7 sets the 1 bit, the 2 bit and a field of 1, which style 0 of M_B_Re_OBJ
            // reads. o_pr_ex[4] holds the piece count that the counters mask with 0xffff. The 1
            // bit of o_pr_ex[7] enables the charge in M_B_Re_OBJ_KILL.
            o_pr_ex[1] = 7;
            o_pr_ex[2] = 0;
            o_pr_ex[3] = 0;
            o_pr_ex[4] = joint_nm;
            o_pr_ex[5] = 393222000;
            o_pr_ex[6] = 0;
            o_pr_ex[7] |= 1;
            for (int j = 0; j < joint_nm; j++) {
                int ac = stage_tbl.Joint_init_pt[p_nm][j][0];
                // If no object slot is free (65535), the piece is not created and its O_mem entry
                // is cleared as a killed piece's is.
                if (Get_OBJ3 (8, 500) != 65535) {
                    // A piece's HP is column 4 per mille of the parent's o_h, then cut when the 1
                    // bit of stage_type[stage,0] is clear. With o_h 2000 and column 4 of 250, the
                    // base of 500 becomes 400 when sys_data[1] is 0 and 416 when it is 1.
                    get_h = o_h * stage_tbl.Joint_init_pt[p_nm][j][4] / 1000;
                    if (sys_data[1] == 0 && (stage_tbl.stage_type[stage,0] & 1) == 0) get_h = get_h * 8 / 10;
                    if (sys_data[1] == 1 && (stage_tbl.stage_type[stage,0] & 1) == 0) get_h = get_h * 10 / 12;
                    get_ad = stage_tbl.Joint_init_pt[p_nm][j][5];
                    // A column 5 of 0 makes the piece inherit the parent's o_ad.
                    if (get_ad == 0) get_ad = o_ad;
                    get_pr_ex[0] = 0;
                    // Column 6 becomes the piece's o_pr_ex[1], so its bits both style the piece's
                    // drawing and select it for the counters. The 2 bit selects it for
                    // Chk_A_Joint_OBJ_G, the 256 bit for Chk_A_Joint_OBJ_B, and the field for
                    // Chk_A_Joint_OBJ_A.
                    get_pr_ex[1] = stage_tbl.Joint_init_pt[p_nm][j][6];
                    get_pr_ex[2] = stage_tbl.Joint_init_pt[p_nm][j][7];
                    get_pr_ex[3] = stage_tbl.Joint_init_pt[p_nm][j][8];
                    get_pr_ex[4] = stage_tbl.Joint_init_pt[p_nm][j][9];
                    get_pr_ex[5] = stage_tbl.Joint_init_pt[p_nm][j][3];
                    // get_pr[10] keeps the slot number, and get_pr[12] keeps column 2, the line
                    // that Chk_A_Joint_OBJ_A matches against ID_LINE. Set_G_OBJ_Param commits the
                    // get_ fields to object get_nm before its number and id are recorded.
                    get_pr[10] = ac;
                    get_pr[11] = stage_tbl.Joint_init_pt[p_nm][j][1];
                    get_pr[12] = stage_tbl.Joint_init_pt[p_nm][j][2];
                    Set_G_OBJ_Param(get_nm);
                    O_mem[ac * 2 + 0] = get_nm;
                    O_mem[ac * 2 + 1] = Read_OBJ_id (get_nm);
                }
                else O_mem[ac * 2 + 0] = O_mem[ac * 2 + 1] = 0;
            }
            return true;
        }

        /// <summary>
        /// Reads ATK_LEVEL as last set by Chk_ATK_LEVEL. At level 2 or 3 it aims o_pr[4] at the
        /// ship and spawns shots at o_pr[4]-2, o_pr[4] and o_pr[4]+2, each wrapped to 0..127
        /// because + binds tighter than &amp;; an aim of 1 gives 127, 1 and 3. A shot whose
        /// Get_OBJ3 returns 65535 is skipped. Lower levels fire Set_Eblt(2).
        /// </summary>
        public static void DUMMY_ATK_Prc(int i) {
            switch (ATK_LEVEL) {
                case 2:
                case 3:
                    o_pr[4] = Eb_s (o_x, o_y, m_ship_x, m_ship_y);
                    AppMain.snd_set(6);
                    for (int j = 0; j < 3; j++) {
                    if (Get_OBJ3(0, 5) != 65535) {
                        get_pr[4] = 4;
                        get_pr[12] = ATK_LEVEL;
                        get_x = o_x;
                        get_y = o_y;
                        get_pr[0] = o_pr[4] + (-1 + j) * 2 & 127;
                        Set_G_OBJ_Param(get_nm);
                    }
                    }
                    break;
                default:
                    Set_Eblt (2);
                    break;
            }
        }

        public static bool Kick_ATTACK_Joint_OBJ (int ID_LINE, int ATK_TP, int atk, int level, int opt) {
            if (ATK_TP == 0) return false;
            if (Chk_A_Joint_OBJ_A(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff, ID_LINE, ATK_TP) == 0) {
                if (Chk_A_Joint_OBJ_A(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff, 15, ATK_TP) == 0) return false;
                ID_LINE = 15;
            }
            o_pr_ex[6] = (opt & 0xff) << 24 | (ID_LINE & 15) << 16 | (ATK_TP & 15) << 20 | (atk & 0xff) | (level & 7) << 8;
            return true;
        }

        /// <summary>
        /// Counts the pieces still present: the object in the slot has the 1 flag set, its id
        /// equals the one recorded by Get_Joint_OBJ, and its HP is nonzero. A slot zeroed by
        /// Kill_Joint_OBJ or by a failed Get_OBJ3 reads object 0, so the result then depends on
        /// object 0's state. The _B, _G and _A variants apply the same test after skipping rows.
        /// </summary>
        public static int Chk_A_Joint_OBJ (int i, int p_nm , int joint_nm) {
            int j;
            int sc = 0;
            for (j = 0; j < joint_nm; j++) {
                int ac = stage_tbl.Joint_init_pt [p_nm][j][0];
                if ((Read_OBJ_f (O_mem[ac * 2]) & 1) != 0 && Read_OBJ_id(O_mem[ac * 2]) == O_mem[ac * 2 + 1] && Read_OBJ_h (O_mem[ac * 2]) != 0) {
                    sc++;
                }
            }
            return sc;
        }

        public static int Chk_A_Joint_OBJ_B (int i, int p_nm , int joint_nm) {
            int j;
            int sc = 0;
            j = 0;
            while (j < joint_nm) {
                int ac = stage_tbl.Joint_init_pt[p_nm][j][0];
                // Only rows whose column 6 has the 256 bit are counted. SELF_EXP_PRC can collapse
                // the parent when none of these remain.
                if ((stage_tbl.Joint_init_pt[p_nm][j][6] & 256) == 0) {
                    j++;
                    continue;
                }
                if ((Read_OBJ_f (O_mem[ac * 2]) & 1) != 0 && Read_OBJ_id(O_mem[ac * 2]) == O_mem[ac * 2 + 1] && Read_OBJ_h (O_mem[ac * 2]) != 0) {
                    sc++;
                }
                j++;
            }
            return sc;
        }

        public static int Chk_A_Joint_OBJ_G (int i, int p_nm , int joint_nm) {
            int j;
            int sc = 0;
            j = 0;
            while (j < joint_nm) {
                int ac = stage_tbl.Joint_init_pt[p_nm][j][0];
                // Only rows whose column 6 has the 2 bit are counted. Chk_ATK_LEVEL and the charge
                // rate in M_B_Re_OBJ_KILL both use this count.
                if ((stage_tbl.Joint_init_pt[p_nm][j][6] & 2) == 0) {
                    j++;
                    continue;
                }
                if ((Read_OBJ_f (O_mem[ac * 2]) & 1) != 0 && Read_OBJ_id(O_mem[ac * 2]) == O_mem[ac * 2 + 1] && Read_OBJ_h (O_mem[ac * 2]) != 0) {
                    sc++;
                }
                j++;
            }
            return sc;
        }

        public static int Chk_A_Joint_OBJ_A (int i, int p_nm , int joint_nm, int ID_LINE, int ATK) {
            int j;
            int sc = 0;
            j = 0;
            while (j < joint_nm) {
                int ac = stage_tbl.Joint_init_pt[p_nm][j][0];
                // A row counts when its column 2 equals ID_LINE, or ID_LINE is 15, and its column
                // 6 field (value >> 2 & 31) equals ATK.
                if (ID_LINE != stage_tbl.Joint_init_pt[p_nm][j][2] && ID_LINE != 15) {
                    j++;
                    continue;
                }
                if ((stage_tbl.Joint_init_pt[p_nm][j][6] >> 2 & 31) != ATK) {
                    j++;
                    continue;
                }
                if ((Read_OBJ_f (O_mem[ac * 2]) & 1) != 0 && Read_OBJ_id(O_mem[ac * 2]) == O_mem[ac * 2 + 1] && Read_OBJ_h (O_mem[ac * 2]) != 0) {
                    sc++;
                }
                j++;
            }
            return sc;
        }

        /// <summary>
        /// Sets ATK_LEVEL by comparing the count of live 2-bit pieces with Joint_set_p[JOP_NM][1],
        /// using thresholds of 80, 60 and 30 percent rounded down. With a table value of 10 the
        /// thresholds are 8, 6 and 3, so 7 live pieces give level 2 and 2 give level 0. A table
        /// value of 0 makes every threshold 0, so the level is always 3.
        /// </summary>
        public static void Chk_ATK_LEVEL () {
            ATK_LEVEL = 0;
            int j = Chk_A_Joint_OBJ_G(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff);
            if (j >= stage_tbl.Joint_set_p[JOP_NM][1] * 8 / 10) ATK_LEVEL = 3;
            else if (j >= stage_tbl.Joint_set_p[JOP_NM][1] * 6 / 10) ATK_LEVEL = 2;
            else if (j >= stage_tbl.Joint_set_p[JOP_NM][1] * 3 / 10) ATK_LEVEL = 1;
        }

        public static void SELF_EXP_PRC(int i) {
            int j;
            // When o_h <= 0 it plays the sound, draws three bursts and drops items. It then clears
            // the 8 and 65536 flags (-65545 is their complement) and seeds the tumble fields that
            // M_B_Re_OBJ_KILL consumes.
            if (o_h <= 0) {
                AppMain.snd_set(14);
                for (j = 0; j < 3; j++) spr_get(0, 6, 0, 360 + o_x / 500, 240 + o_y / 500, 7, rand(128), 60, 0, 0xffff00);
                int ch = 0;
                if ((o_f & 131072) != 0) {
                    // A parent drops 4 - ATK_LEVEL plain items: one at level 3, four at level 0.
                    // So the more 2-bit pieces are still alive, the fewer items drop.
                    if (stage_tbl.Joint_set_p[JOP_NM][1] != 0) {
                        Chk_ATK_LEVEL();
                        for (j = 0; j < 4 - ATK_LEVEL; j++) Put_ITEM(0, 0);
                    }
                }
                // The last item's level adds 2 for the 262144 flag and 4 for the 4 flag, so both
                // together give 6.
                if ((o_f & 262144) != 0) ch += 2;
                if ((o_f & 4) != 0) ch += 4;
                Put_ITEM(0, ch);
                o_f &= -65545;
                o_pr[9] = 13 + rand(9);
                o_pr[10] = -2 - rand(5);
                o_pr[11] = rand(2);
            }
            // A live parent collapses when the pieces still present fall to at most count /
            // Joint_set_p[JOP_NM][3]. It also collapses when no 256-bit piece remains and
            // Joint_set_p[JOP_NM][2] is nonzero. With 12 pieces and a divisor of 4, three or fewer
            // trigger it. The divisor's zero test comes first and && stops there, so a 0 entry
            // turns the check off without dividing. Setting o_h to 0 here leaves the drop block
            // above for the next call.
            if (stage_tbl.Joint_set_p[JOP_NM][3] != 0 && o_h > 0 && (Chk_A_Joint_OBJ(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff) <= (o_pr_ex[4] & 0xffff) / stage_tbl.Joint_set_p[JOP_NM][3] || Chk_A_Joint_OBJ_B(nw_nm, JOP_NM, o_pr_ex[4] & 0xffff) == 0 && stage_tbl.Joint_set_p[JOP_NM][2] != 0)) {
                o_h = 0;
                score += BASE_SCORE / 2;
                AppMain.snd_set(16);
                o_f |= 1048576;
                for (j = 0; j < 2; j++) spr_get(0, 6, 0, 360 + o_x / 500, 240 + o_y / 500, 7, rand(128), 60, 0, 0xff0000);
            }
        }

        /// <summary>
        /// Clears a piece object's flags only while its mn still equals i; an object whose mn
        /// differs is left running. The O_mem pair is zeroed in every case.
        /// </summary>
        public static void Kill_Joint_OBJ (int i, int p_nm , int joint_nm) {
            for (int k = 0; k < joint_nm; k++) {
                int ac = stage_tbl.Joint_init_pt[p_nm][k][0];
                if (Read_OBJ_f (O_mem[ac * 2]) != 0 && Read_OBJ_mn (O_mem[ac * 2]) == i) Write_OBJ_f (O_mem[ac * 2], 0);
                O_mem[ac * 2 + 0] = 0;
                O_mem[ac * 2 + 1] = 0;
            }
        }
        
        /// <summary>
        /// Copies triples of (slot, a, b) from Joint_vector[s_nm][p_nm] into two O_mem regions at
        /// 64 + slot*2 and 128 + slot*2, and both regions get the same pair. The piece region holds
        /// two entries per slot starting at 0, so slots up to 31 keep the three regions apart.
        /// </summary>
        public static void Set_Joint_Vector (int i, int s_nm , int p_nm, int joint_nm) {
            for (int j = 0; j < joint_nm; j++) {
                int ac = stage_tbl.Joint_vector [s_nm][p_nm][(j * 3) + 0];
                O_mem[64 + ac * 2 + 0] = stage_tbl.Joint_vector [s_nm][p_nm][(j * 3) + 1];
                O_mem[128 + ac * 2 + 0] = stage_tbl.Joint_vector [s_nm][p_nm][(j * 3) + 1];
                O_mem[64 + ac * 2 + 1] = stage_tbl.Joint_vector [s_nm][p_nm][(j * 3) + 2];
                O_mem[128 + ac * 2 + 1] = stage_tbl.Joint_vector [s_nm][p_nm][(j * 3) + 2];
            }
        }
        
        /// <summary>
        /// The low 16 bits of o_dh[0] cache (o_h + o_dh[1]) &gt;&gt; 2, since + binds tighter than
        /// &gt;&gt;; o_h 400 with o_dh[1] 40 gives 110. When the cache already matches it returns
        /// false. Otherwise it replaces only the low half, keeping the high half through the -65536
        /// mask, sets o_pr[15] to 10 and returns true.
        /// </summary>
        public static bool Status_HP_Fit () {
            int tmp = o_dh[0] & 0xffff;
            if (tmp == o_h + o_dh[1] >> 2) return false;
            o_dh[0] &= -65536;
            o_dh[0] |= o_h + o_dh[1] >> 2;
            o_pr[15] = 10;
            return true;
        }

        /// <summary>
        /// Draws a 48-pixel bar at the object's screen position offset by fx2 and fy2; h_max must
        /// be nonzero. nh fills from the left edge at 360 + fx/500 + fx2 - 24, and a positive nf
        /// follows it in a second colour. With nh 30, nf 15 and h_max 60 the widths are 24 and 12,
        /// and the nf part is centred 30 pixels in.
        /// </summary>
        public static void Status_Bar(int fx, int fy, int fx2, int fy2, int nh, int nf, int h, int h_max) {
            int gg;
            if (nf <= 0) {
                gg = nh * 48 / h_max;
                spr_get(24, 2, 3, 360 + (fx / 500) + fx2 - 24 + (gg / 2), 240 + (fy / 500) + fy2, 8, gg, 8, 0x30ff80, 0);
                spr_pr[spe, 4] = 144;
                spr_pr[spe, 5] = 255;
            } else {
                gg = (nh + nf) * 48 / h_max;
                int gg2 = nf * 48 / h_max;
                spr_get(24, 2, 3, 360 + fx / 500 + fx2 - 24 + (gg - gg2 / 2), 240 + fy / 500 + fy2, 8, gg2, 8, 0xffe040, 0);
                spr_pr[spe, 4] = 144;
                spr_pr[spe, 5] = 255;
                gg = nh * 48 / h_max;
                spr_get(24, 2, 3, 360 + fx / 500 + fx2 - 24 + (gg / 2), 240 + fy / 500 + fy2, 8, gg, 8, 0x30ff80, 0);
                spr_pr[spe, 4] = 144;
                spr_pr[spe, 5] = 255;
            }
            // A 50 by 10 frame and a line under the bar come next. Then a leader line runs from
            // the object to the bar's nearer end: when fx2 is negative the bar lies left of the
            // object and the leader ends at its right end, otherwise at its left end.
            spr_get(8, 2, 3, 360 + fx / 500 + fx2, 240 + fy / 500 + fy2, 8, 50, 10, 28720, 0);
            spr_pr[spe, 4] = 128;
            spr_pr[spe, 5] = 255;
            spr_get(8, 5, 0, 360 + fx / 500 + fx2 - 25, 240 + fy / 500 + fy2 + 5, 4, 360 + fx / 500 + fx2 + 25, 240 + fy / 500 + fy2 + 5, 0, 65408);
            spr_pr[spe, 4] = 96;
            spr_pr[spe, 5] = 255;
            if (fx2 < 0) spr_get(8, 5, 0, 360 + fx / 500, 240 + fy / 500, 4, 360 + fx / 500 + fx2 + 25, 240 + fy / 500 + fy2 + 5, 0, 65408);
            else spr_get(8, 5, 0, 360 + fx / 500, 240 + fy / 500, 4, 360 + fx / 500 + fx2 - 25, 240 + fy / 500 + fy2 + 5, 0, 65408);
            spr_pr[spe, 4] = 96;
            spr_pr[spe, 5] = 255;
        }
    }
}
