/*
 * Runs the whole game on the PlayStation Mobile runtime: Main calls Initialize once, then
 * alternates Update and Render until isRunning is cleared. Update packs the pad state into the
 * g_key bit word and drives a state machine on menu_cm (0 play, 1 stage cleared, 2 title menus, 16
 * demo pages); each screen queues sprites through SpriteSystem and steps GameSystem. SYSTEM_PRE
 * and SYSTEM_AFTER bracket each logical frame, clearing sprites and advancing timers and fades.
 * Render clears the screen, draws the wall texture, lets SpriteSystem emit its sprites, then adds
 * side panels and the fade overlay. The Draw_* helpers map 960x544 virtual coordinates to clip
 * space, either per call or batched in shared vertex arrays, and settings and high scores persist
 * as a byte record in PersistentMemory.
 */
using System;
using System.Diagnostics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
namespace M_B_Re {
/// <summary>
/// Static-only host class: all game-wide state lives in its static fields, so every method here and
/// in the other classes reads and writes the same single copy.
/// </summary>
public class AppMain {
	/// <summary>
	/// Created in Initialize and used by every Draw_* helper; nothing can be drawn before
	/// Initialize runs.
	/// </summary>
	private static GraphicsContext graphics;
 /// <summary>
 /// Started once in Initialize; its ticks both pace Update through Stm and feed Debug_Stm.
 /// </summary>
 private static Stopwatch stopwatch;
//-------------------------
	private static long Stm;
	/// <summary>
	/// Set from the stopwatch just before Update and again before Render; in this file it is only
	/// written, never compared.
	/// </summary>
	private static long Debug_Stm;
	private static int Render_nm_MAX;
	private static int Render_TEX_nm_MAX;
 private static int Render_nm_MIN = 65536;
 private static int Render_TEX_nm_MIN = 65536;
 /// <summary>
 /// Render_nm counts draw calls, Render_TEX_nm texture binds and Render_P_nm queued primitives;
 /// Render resets all three at the start of each frame and the Draw_* helpers increment them.
 /// </summary>
 public static int Render_nm;
 public static int Render_TEX_nm;
	public static int Render_P_nm;
//-------------------------
	private static ShaderProgram program;
	/// <summary>
	/// program draws textured quads (position plus UV); program_box draws vertex-coloured
	/// rectangles and lines (position plus RGBA).
	/// </summary>
	private static ShaderProgram program_box;
//-------
	private static int screenW;
	private static int screenH;
	/// <summary>
	/// Incremented once per Update call, including the 22 Hz menu steps; it drives odd/even frame
	/// checks in play mode, background scroll offsets and the once-per-frame guard in snd_set.
	/// </summary>
	public static int Frame_ct;
 /// <summary>
 /// Virtual-to-physical scale factors, e.g. 1.0 on a 960x544 screen; computed in Initialize.
 /// </summary>
 private static float VIRTUAL_W_SC;
 private static float VIRTUAL_H_SC;
	private static VertexBuffer vertexBuffer;
	/// <summary>
	/// Main's loop condition; cleared from the title screen when Debug bit 0x1 is set and R is
	/// pressed.
	/// </summary>
	private static bool isRunning;
//------------
	public static int Debug = 0;
	private static string GAME_Ver = "1.0.1";
 public static Font usefont;
//-------------
 public static int SYS_timer;
 /// <summary>
 /// SYS_timer counts SYSTEM_AFTER passes and is reset by some menu screens to animate them;
 /// SYS_Timr_G counts play frames, and 0 means the stage must be reset and loaded on the next play
 /// frame.
 /// </summary>
 public static int SYS_Timr_G;
 /// <summary>
 /// Top-level state: 0 play, 1 stage cleared, 2 title menus, 16 demo/logo pages; menu_cm_r holds
 /// where a demo page returns to.
 /// </summary>
 public static int menu_cm;
 /// <summary>
 /// Stage and stage_vr used when starting from the top; stage_vr 32 is also the high-score column
 /// the title shows as MAIN MODE.
 /// </summary>
 public static int first_stg = 0;
 public static int first_stg_vr = 32;
 /// <summary>
 /// Sub-state inside the title (menu_cm 2); title_ct counts frames within a sub-state, 0 meaning
 /// its dialog must be built on this pass.
 /// </summary>
 public static int title_mode;
 public static int title_mode_b;
 /// <summary>
 /// Set to 1 once a game has been started, which makes the main menu offer CONTINUE; cleared after
 /// a final clear.
 /// </summary>
 public static int cont_f;
 public static int title_ct;
 /// <summary>
 /// Nonzero once the title images and music are loaded, so returning to title_mode 0 does not
 /// reload them; reset when a game starts.
 /// </summary>
 public static int title_ld;
 /// <summary>
 /// demo_mode steps 0 fade-in, 1 show, 2 fade-out; demo_ct counts frames in each step; demo_tp
 /// chooses which page is shown.
 /// </summary>
 public static int demo_mode;
 public static int demo_ct;
 public static int demo_tp;
 /// <summary>
 /// stage_clr_f is set when a stage is cleared and cleared when starting fresh; stage_first is 1
 /// only for a new game (title_mode 8), 0 for continue.
 /// </summary>
 public static int stage_clr_f;
 public static int stage_first;
//-------------
	public static Texture2D[] texture = new Texture2D[128];
	/// <summary>
	/// Per-texture parameters filled by load_image: [0],[1] the sx, sy values passed in, [2] the
	/// slot index, [3],[4] zero, [5],[6] width and height; Res_LOAD overrides some entries
	/// afterwards.
	/// </summary>
	public static int[,] texture_pr = new int[128,16];
	public static Random rand = new Random();
//----------------
 public static int fade_n = 0;
 public static int fade_c = 0;
 public static int fade_f = 0;
 /// <summary>
 /// Blend mode for the Draw_* helpers: 0 normal alpha, 1 normal colour with additive alpha, 2
 /// reverse subtract, 3 additive colour; Draw_Rect and line drawing turn blending off for 0.
 /// </summary>
 public static int ALPHA_MODE = 0;
//------------
 public static int menu_cm_r = 0;
 /// <summary>
 /// Set to 20 after every save_data call in this file.
 /// </summary>
 public static int save_pa = 0;
 public static int temp_sel_st = 0;
 /// <summary>
 /// 1 while play is paused; Update then skips SYSTEM_PRE, Run_OBJ and SYSTEM_AFTER so the frame's
 /// sprites stay as they were.
 /// </summary>
 public static int SYS_pause = 0;
//--------------
 public static int g_key;
 /// <summary>
 /// Stick deflection in thousandths, e.g. 0.45 gives 450; these keep their last value once the
 /// stick returns inside the 0.1 dead zone.
 /// </summary>
 public static int g_key_ax;
 public static int g_key_ay;
 /// <summary>
 /// g_trig latches g_key bits the menus have already acted on, so a held button fires once;
 /// g_trig_s does the same for Start, Select, L and R inside Update.
 /// </summary>
 public static int g_trig;
 public static int g_trig_s;
 /// <summary>
 /// Accumulate d-pad steps while held and are zeroed in SYSTEM_AFTER.
 /// </summary>
 public static int g_key_st_x;
 public static int g_key_st_y;
 public static float AnalogLeftX;
 public static float AnalogLeftY;
	/// <summary>
	/// Logical screen size every draw helper maps to clip space.
	/// </summary>
	private static int VIRTUAL_W = 960;
	private static int VIRTUAL_H = 544;
//--------------
 public static int[] stg_nm = new int[]{
	0, 4, 5, 1, 2, 3, 7, 9, 10
 };
//-------------
	private static string[] temp_str;
//--------------
	private static int DATA_V_H = 480;
	/// <summary>
	/// Scales the 480-high layout to the 544-high virtual screen, 544/480 ≈ 1.133; Render
	/// temporarily sets it to 1 to draw the wall and fade in raw virtual pixels.
	/// </summary>
	private static float DATA_V_SC = VIRTUAL_H / (float)DATA_V_H;
//-----------test
	private static int[] DLOG_TYPE = new int[4];
	/// <summary>
	/// State for up to four on-screen dialogs indexed by slot: TYPE 0 is a selectable list, 1 a
	/// caption box; NO item count, SEL cursor row, CHK checked row or -1, FUNC action code per row,
	/// X/Y centre, SX width, SY height (0 means sized from NO), STR row text.
	/// </summary>
	private static int[] DLOG_NO = new int[4];
	private static int[] DLOG_SEL = new int[4];
	private static int[] DLOG_CHK = new int[4];
	private static int[,] DLOG_FUNC = new int[4,8];
	private static int[] DLOG_X = new int[4];
	private static int[] DLOG_Y = new int[4];
	private static int[] DLOG_SX = new int[4];
	private static int[] DLOG_SY = new int[4];
	private static string[,] DLOG_STR = new string[4,8];
//-------------
	private static Texture2D TEX_temp = null;
	/// <summary>
	/// Textured-quad batch: 18 position floats and 12 UV floats per quad, so 4608 and 3072 hold
	/// exactly 256 quads, the flush limit in Draw_Image_G.
	/// </summary>
	public static float[] G_I_vertexs = new float[4608];
	public static float[] G_I_vertexs_UV = new float[3072];
	public static int G_I_vertexs_nm = 0;
	/// <summary>
	/// Blend mode the current quad batch was started with; a different ALPHA_MODE forces a flush
	/// first.
	/// </summary>
	public static int ALPHA_MODE_ILB;
	/// <summary>
	/// Line batch: 3 position and 4 colour floats per vertex, so 2304 and 3072 hold exactly 768
	/// vertices, the flush limit in Draw_Line_G.
	/// </summary>
	public static float[] G_vertexs = new float[2304];
	public static float[] G_vertexs_C = new float[3072];
	public static int G_vertexs_nm = 0;
	public static int ALPHA_MODE_PLB;
//----------
	public static int[] scr_g_var = new int[16];
//---------
	public static Sound[] sound = new Sound[16];
	/// <summary>
	/// Players parallel to sound; Sound_play_t holds the Frame_ct each effect last started so
	/// snd_set plays it at most once per frame.
	/// </summary>
	public static SoundPlayer[] soundPlayer = new SoundPlayer[16];
	public static int[] Sound_play_t = new int[16];
	public static int s_f2;
 /// <summary>
 /// Current music stream and its player, replaced together by bgm_set.
 /// </summary>
 public static Bgm bgm;
 public static BgmPlayer bgmPlayer;
//------------
	public static int Rs_size = 65536;
	public static int Rs_pointer;
	public static byte[] Record_store = new byte[Rs_size];

//--------------
	public static void Log_E(string a){
		if ((Debug & 0x4) == 0){
		}
	}

//--------------------------
	public static void Main (string[] args)
	{
		// Initialize must finish before the loop, as Update and Render use the graphics context,
		// stopwatch and loaded resources.
		Initialize ();

		while (isRunning) {
			// Lets the runtime deliver system events before each frame.
			SystemEvents.CheckEvents ();
			Debug_Stm=stopwatch.ElapsedTicks;
			// Update may return at once in menus (22 Hz pacing), but Render still runs every pass,
			// so the screen keeps being presented at the loop's rate.
			Update ();
			Debug_Stm=stopwatch.ElapsedTicks;
			Render ();
		}
	}

	/// <summary>
	/// Builds graphics and shaders, loads resources and saved data, and leaves the machine in the
	/// demo state showing the logo page, which returns to the title afterwards.
	/// </summary>
	public static void Initialize ()
	{
		// Set up the graphics system
		graphics = new GraphicsContext ();
		isRunning = true;
		stopwatch=new Stopwatch();
		stopwatch.Start();
		// Stm is the time of the last logical step; Update compares against it to pace menus.
		Stm=stopwatch.ElapsedTicks;

		screenW = graphics.Screen.Width;
		screenH = graphics.Screen.Height;
  VIRTUAL_W_SC=(float)VIRTUAL_W/(float)screenW;
  VIRTUAL_H_SC=(float)VIRTUAL_H/(float)screenH;

		program = new ShaderProgram ("/Application/shaders/Image.cgx");
		// Attribute indices 0 and 1 match the vertex-buffer streams set in the Draw_* helpers:
		// position then UV for images, position then colour for boxes.
		program.SetAttributeBinding (0, "a_Position");
		program.SetAttributeBinding (1, "a_UV");
		program_box = new ShaderProgram ("/Application/shaders/Box.cgx");
		program_box.SetAttributeBinding (0, "a_Position");
		program_box.SetAttributeBinding (1, "a_Color");


		graphics.SetViewport (0, 0, screenW, screenH);

// Starts a fade-out counter so the screen starts covered; the logo page's FADE_IN later reverses
// it.
FADE_OUT();
//---------------
 load_image(0,"wall.png",0,0);
	Res_LOAD();
 // menu_cm_r = 2 and menu_cm = 16 with demo_tp 0 mean: show the logo page first, then return to
 // the title.
 menu_cm = 2;
 menu_cm_r = menu_cm;
 menu_cm = 16;
 demo_tp = 0;
 title_ld = 0;
	// Default settings, later overwritten by load_data when a save exists: ship 0, level NORMAL,
	// graphic level 1, manual control.
	GameSystem.sys_data[6] = 0;
 GameSystem.sys_data[1] = 1;
 GameSystem.sys_data[3] = 1;//minimam is1
 GameSystem.sys_data[16] = 0;
 	// Must follow the defaults so saved values win, and precede the stage setup below.
 	load_data();
 GameSystem.stage = first_stg;
 GameSystem.stage_vr = first_stg_vr;
}

	/// <summary>
	/// One logical game step: reads the pad, builds g_key, then runs the current menu_cm state;
	/// most states queue sprites for Render and end with SYSTEM_AFTER.
	/// </summary>
	public static void Update ()
	{
 int i, j;
 int sx, sy;
 string[] str = new string[32];
		// Pad 0 is the only controller read.
		GamePadData gamePadData = GamePad.GetData (0);

	// Outside play, steps are limited to one per 1/22 s; play (menu_cm 0) runs every call and
	// halves its rate through the odd/even checks in SYSTEM_PRE and SYSTEM_AFTER.
	if ( menu_cm != 0 ){
		if ( stopwatch.ElapsedTicks < Stm+Stopwatch.Frequency/22 ) return;
 } 
// Reached only when a step will run, so Stm marks the start of the step actually taken.
Stm=stopwatch.ElapsedTicks;

		AnalogLeftX=gamePadData.AnalogLeftX;
		AnalogLeftY=gamePadData.AnalogLeftY;


	// g_key is rebuilt from scratch every step; only g_trig and g_trig_s carry state between
	// steps.
	g_key=0;

		if ((gamePadData.Buttons & GamePadButtons.Left) != 0) {
			g_key |= 0x4;
			g_key_st_x--;
		}
 
		if ((gamePadData.Buttons & GamePadButtons.Right) != 0) {
			g_key |= 0x8;
			g_key_st_x++;
		}

		if ((gamePadData.Buttons & GamePadButtons.Up) != 0) {
			g_key |= 0x1;
			g_key_st_y--;
		}

		if ((gamePadData.Buttons & GamePadButtons.Down) != 0) {
			g_key |= 0x2;
			g_key_st_y++;
		}
	// The left stick also sets the d-pad bits plus 0x10000 once past 0.1, so menus and movement
	// respond to either; e.g. AnalogLeftX 0.3 sets 0x8|0x10000 and g_key_ax 300.
	if ( gamePadData.AnalogLeftX >= 0.1 ){
 g_key|=0x8|0x10000;
 g_key_ax=(int)(1000f*gamePadData.AnalogLeftX);
 }
 if ( gamePadData.AnalogLeftX <= -0.1 ){
 g_key|=0x4|0x10000;
 g_key_ax=(int)(-1000f*gamePadData.AnalogLeftX);
 }
	if ( gamePadData.AnalogLeftY >= 0.1 ){
 g_key|=0x2|0x10000;
 g_key_ay=(int)(1000f*gamePadData.AnalogLeftY);
 }
 if ( gamePadData.AnalogLeftY <= -0.1 ){
 g_key|=0x1|0x10000;
 g_key_ay=(int)(-1000f*gamePadData.AnalogLeftY);
 }

		// Individual face-button bits; the two group bits below merge them.
		if ((gamePadData.Buttons & GamePadButtons.Square) != 0) g_key |= 0x20;
		if ((gamePadData.Buttons & GamePadButtons.Circle) != 0) g_key |= 0x10;
		if ((gamePadData.Buttons & GamePadButtons.Cross) != 0) g_key |= 0x400;
		if ((gamePadData.Buttons & GamePadButtons.Triangle) != 0) g_key |= 0x800;

		// 0x20000 is the confirm group (Triangle, Square or L); the title menus act on it.
		if (((gamePadData.Buttons & GamePadButtons.Triangle)!= 0 ) || 
		((gamePadData.Buttons & GamePadButtons.Square) != 0) || 
		((gamePadData.Buttons & GamePadButtons.L) != 0))
		g_key |= 0x20000;

		// 0x40000 is the back group (Circle, Cross or R); the title menus use it to return to the
		// previous screen.
		if (((gamePadData.Buttons & GamePadButtons.Circle) != 0) || 
		((gamePadData.Buttons & GamePadButtons.Cross) != 0) || 
		((gamePadData.Buttons & GamePadButtons.R) != 0))
		g_key |= 0x40000;

		// Start gives 0x80 only on the step it goes down (latched in g_trig_s until release) and
		// 0x100000 every step it is held.
		if ((gamePadData.Buttons & GamePadButtons.Start) != 0 ){
			if ( ( g_trig_s & 0x80 ) == 0 ) {
				g_key |= 0x80;
				g_trig_s |= 0x80;
			}
			g_key |= 0x100000;
		}
		else g_trig_s &= ~0x80;

		// Same edge/held scheme for Select: 0x200 edge, 0x200000 held.
		if ((gamePadData.Buttons & GamePadButtons.Select) != 0 ){
			if ( ( g_trig_s & 0x200 ) == 0 ) {
				g_key |= 0x200;
				g_trig_s |= 0x200;
			}
			g_key |= 0x200000;
		}
		else g_trig_s &= ~0x200;

		// L: 0x1000 edge (pause toggle in play), 0x4000 held.
		if ((gamePadData.Buttons & GamePadButtons.L) != 0 ){
			if ( ( g_trig_s & 0x1000 ) == 0 ) {
				g_key |= 0x1000;
				g_trig_s |= 0x1000;
			}
			g_key |= 0x4000;
		}
		else g_trig_s &= ~0x1000;

		// R: 0x2000 edge (exit from pause, quit from title in debug), 0x8000 held.
		if ((gamePadData.Buttons & GamePadButtons.R) != 0 ){
			if ( ( g_trig_s & 0x2000 ) == 0 ) {
				g_key |= 0x2000;
				g_trig_s |= 0x2000;
			}
			g_key |= 0x8000;
		}
		else g_trig_s &= ~0x2000;

	switch ( menu_cm ) {
	// Play state: one game frame per step unless paused.
	case 0://game
		// SYS_Timr_G 0 marks a stage start, set by title_mode 8/9 and by menu_cm 1; the order
		// matters: reset game state, load stage art, clear objects and memory, then create object
		// 0.
		if ( SYS_Timr_G == 0 ){
			GameSystem.GAME_RESET( GameSystem.stage );
			Load_STAGE( GameSystem.stage );
			GameSystem.Clear_OBJ();
			GameSystem.Clear_O_Mem();
			GameSystem.Get_OBJ( 0, 0 );
			SYSTEM_AFTER(2);
			SYS_timer = 0;
		}

	// The L edge bit is cleared once used so the unpause check just below does not see it in the
	// same step and undo the pause at once.
	if ( SYS_pause == 0 && (g_key & 0x1000 ) != 0 ){
			g_key &= ~0x1000;
			snd_set(0);
			SYS_pause = 1;
	if ( ( Debug & 0x2 ) == 0 ){
			SpriteSystem.Spr_str_C( 360, 192, 9, "‐ PAUSE ‐",2,4,128);
			SpriteSystem.Spr_str_C( 361, 193, 9, "‐ PAUSE ‐",2,4,128);
			SpriteSystem.Spr_str_C( 360, 256,9, "[R] EXIT",0,3,128);
	}
		}

		if ( SYS_pause == 1 ){
			if ( ( g_key & 0x1000 ) != 0 ) {
				g_key &= ~0x1000;
				snd_set(0);
				SYS_pause = 0;
			}
			if ( ( g_key & 0x2000 ) != 0 ) {
				g_key &= ~0x2000;
				snd_set(0);
		// Exiting a stage whose type has bit 0x40 set clears GameSystem.clear_f before returning
		// to the title.
		if ( (stage_tbl.stage_type[GameSystem.stage,0]&0x40) != 0 )GameSystem.clear_f = 0;
				SYS_pause = 0;
				GameSystem.lock_f = 1;
				// Switching menu_cm to 2 here triggers the cleanup block further down in this same
				// step.
				menu_cm = 2;
				FADE_OUT();
			}
		// With Debug bit 0x2, Start while paused sets over_f to 2, ends the scene and music and
		// resumes; Select raises a value of the player object by one.
		if ( (Debug & 0x2) != 0){
			if ( ( g_key & 0x80 ) != 0 ) {
				g_key &= ~0x80;
				GameSystem.over_f = 2;
				GameSystem.End_scene();	//0928
				bgm_stop();
				s_f2=0;
				GameSystem.UNLOCK_PHASE();	//0928
				SYS_pause = 0;
			}
			if ( ( g_key & 0x200 ) != 0) {
				snd_set(3);
					if ( GameSystem.Read_OBJ_f( GameSystem.my_nm )!= 0)
					GameSystem.Write_OBJ_pr_ex( GameSystem.my_nm,3,GameSystem.Read_OBJ_pr_ex( GameSystem.my_nm,3)+1);
 }
		}
		}
	
		// While paused, sprites are neither cleared nor rebuilt, so the last frame's sprites keep
		// being drawn.
		if ( SYS_pause == 0 ){
 SYSTEM_PRE(0);
 GameSystem.Run_OBJ();
 SYSTEM_AFTER(0);
 }

		// Leaving play: clears sprites, runs SYSTEM_AFTER(-1), which returns false at once since
		// menu_cm is now 2, stops music, resets the title to mode 0 and saves settings and scores.
		if ( menu_cm == 2 ){
  SpriteSystem.spr_clr();
  SYSTEM_AFTER(-1);
	bgm_stop();
	s_f2=0;
  title_ct=0;
  title_mode=0;

  save_data();
  save_pa=20;
 }

 // Counts every play step, paused or not, so it stays nonzero after the first frame of a stage.
 SYS_Timr_G++;
 break;
	// Title and menu state; each sub-state builds its dialogs when title_ct is 0, then reads input
	// each step, and the shared background and HUD are drawn after the inner switch.
	case 2://title
 SYSTEM_PRE(0);
 // Navigation: 0 press a button → 1 main menu → 2 level → 4 start stage → 8 start game; 1 → 9
 // continue; 1 → 14 options → 15 graphics, 16 control, 13 credits; 3, 5 and 6 are ship and stage
 // pickers.
 switch ( title_mode ){
 case 0:
  			// title_ct becomes 1 at once so this setup runs only on the first step of the
  			// sub-state.
  			if ( title_ct == 0 ){
	    			title_ct=1;
	// Assets and looping music are loaded only the first time since the last game start.
	if ( title_ld==0 ){
	bgm_set("bgm2");
	bgm_play(0);
  load_image(80,"t_image0.png",0,0);
  load_image(81,"title_logo.png",0,0);
  load_image(88,"b72.png",0,0);
  title_ld++;
	}
    FADE_IN();
   }
	SpriteSystem.Spr_str_C( 360, 368,9, "Press > or ~ Button",1,4,255);
	SpriteSystem.Spr_str_N( 476, 448,9, "Version:"+ GAME_Ver,0,5,224);
	// Debug bit 0x1 lets the R edge end the program from this screen.
	if ( ( Debug & 0x1 ) != 0 && ( g_key & 0x2000 ) != 0 ) {
				g_key &= ~0x2000;
   isRunning = false;
			}
	// Confirm edge detection: releasing the group clears the latch; pressing it with the latch
	// clear fires once and sets the latch, so holding the button never repeats.
	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
  if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   title_mode=1; title_ct=0;
   }
   break;
// Main menu: slot 1 is the caption box, slot 0 the list; with cont_f set a CONTINUE row is added
// and preselected.
case 1:
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="MAIN MENU";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=328;
	DLOG_SX[0]=296;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	if ( cont_f == 0 ){
	DLOG_NO[0]=2;
	DLOG_SEL[0]=0;
	DLOG_STR[0,0]="GAME START";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="OPTION";
	DLOG_FUNC[0,1]=3;
	}else {
	DLOG_NO[0]=3;
	DLOG_SEL[0]=1;
	DLOG_STR[0,0]="GAME START";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="CONTINUE";
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]="OPTION";
	DLOG_FUNC[0,2]=3;
	}
   }
	// Cursor movement must come before drawing so the highlight reflects this step's input.
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	// Back is checked first; only when it did not fire this step is confirm tested.
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=0; title_ct=1;
  } else {
  	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
   if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   // FUNC maps the chosen row to an action code, so the CONTINUE row (code 1) leads to mode 9
   // whichever position it has.
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
      	GameSystem.sys_data[6]=0;
	title_mode=2; title_ct=0;
	break;
   case 1:
   	title_mode=9; title_ct=0;
   	break;
   case 2:
   	title_mode=12; title_ct=0;
   	break;
   case 3:
   	title_mode=14; title_ct=0;
   	break;
   }
   }
  }
   break;
// Option menu; its - RETURN - row and the back button both go to mode 1.
case 14:
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="OPTION MENU";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=328;
	DLOG_SX[0]=296;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	DLOG_NO[0]=4;
	DLOG_SEL[0]=0;
	DLOG_STR[0,0]="G-LEVEL SET UP";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="CONTROL SET UP";
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]="CREDIT";
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]="- RETURN -";
	DLOG_FUNC[0,3]=3;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=1; title_ct=0;
  } else {
  	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
   if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
   	title_mode=15; title_ct=0;
	break;
   case 1:
   	title_mode=16; title_ct=0;
   	break;
   case 2:
   	title_mode=13; title_ct=0;
   	break;
   case 3:
   	title_mode=1; title_ct=0;
   	break;
   }
   }
  }
   break;
// Graphic level: sys_data[3] holds 1 or 2, shown as rows 0 and 1; the check mark follows the saved
// value and moves when a row is confirmed.
case 15://GR LEVEL SET UP
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="GRAPHIC LEVEL SET UP";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=328;
	DLOG_SX[0]=296;
	DLOG_SY[0]=0;
	DLOG_NO[0]=3;
	// sys_data[3] starts at 1, so the initial row is 1-1 = 0 (NORMAL).
	DLOG_CHK[0]=DLOG_SEL[0]=GameSystem.sys_data[3]-1;
	DLOG_STR[0,0]="NORMAL";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="HIGH";
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]="- RETURN -";
	DLOG_FUNC[0,2]=7;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=14; title_ct=0;
   // Leaving the screen by either route saves the settings.
   save_data();
   save_pa=20;
  } else {
  	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
   if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
   	GameSystem.sys_data[3]=1;
   	DLOG_CHK[0]=DLOG_SEL[0];
	break;
   case 1:
   	GameSystem.sys_data[3]=2;
   	DLOG_CHK[0]=DLOG_SEL[0];
	break;
   case 7:
   	title_mode=14; title_ct=0;
  	save_data();
   	save_pa=20;
	break;
   }
   }
  }
   break;
// Control type: sys_data[16] is 0 or 1 and maps directly to the row index; same check-mark and
// save scheme as the graphics screen.
case 16://OP TYPE SET UP
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="OPERATION TYPE SET UP";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=328;
	DLOG_SX[0]=296;
	DLOG_SY[0]=0;
	DLOG_NO[0]=3;
	DLOG_CHK[0]=DLOG_SEL[0]=GameSystem.sys_data[16];
	DLOG_STR[0,0]="Manual";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="Auto (Android)";
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]="- RETURN -";
	DLOG_FUNC[0,2]=7;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=14; title_ct=0;
   save_data();
   save_pa=20;
  } else {
  	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
   if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
   	GameSystem.sys_data[16]=0;
   	DLOG_CHK[0]=DLOG_SEL[0];
	break;
   case 1:
   	GameSystem.sys_data[16]=1;
   	DLOG_CHK[0]=DLOG_SEL[0];
	break;
   case 7:
   	title_mode=14; title_ct=0;
   	save_data();
   	save_pa=20;
	break;
   }
   }
  }
   break;
// Ship picker, drawn in the 480-high layout coordinates, with a preview and names of the
// highlighted ship.
case 3:
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=120;
	DLOG_Y[1]=228;
	DLOG_SX[1]=224;
	DLOG_SY[1]=18;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="SELECT [YOUR SHIP]";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=120;
	DLOG_Y[0]=156;
	DLOG_SX[0]=140;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	// Maps a stored ship number to its dialog row: ships are listed 0,1,2,4,5 and then 3, so e.g.
	// ship 4 → row 3 and ship 3 → row 5.
	int[] ttt=new int[6]{0,1,2,5,3,4};
	// Ship 3 is only listed once sys_data[10], incremented in menu_cm 1 on reaching stage 3 or 14,
	// is nonzero.
	if (GameSystem.sys_data[10]==0){
	DLOG_NO[0]=5;
	DLOG_SEL[0]=ttt[GameSystem.sys_data[6]];
	DLOG_STR[0,0]=stage_tbl.SHIP_NAME_ss[0];
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]=stage_tbl.SHIP_NAME_ss[1];
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]=stage_tbl.SHIP_NAME_ss[2];
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]=stage_tbl.SHIP_NAME_ss[4];
	DLOG_FUNC[0,3]=4;
	DLOG_STR[0,4]=stage_tbl.SHIP_NAME_ss[5];
	DLOG_FUNC[0,4]=5;
   }else{
	DLOG_NO[0]=6;
	DLOG_SEL[0]=ttt[GameSystem.sys_data[6]];
	DLOG_STR[0,0]=stage_tbl.SHIP_NAME_ss[0];
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]=stage_tbl.SHIP_NAME_ss[1];
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]=stage_tbl.SHIP_NAME_ss[2];
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]=stage_tbl.SHIP_NAME_ss[4];
	DLOG_FUNC[0,3]=4;
	DLOG_STR[0,4]=stage_tbl.SHIP_NAME_ss[5];
	DLOG_FUNC[0,4]=5;
	DLOG_STR[0,5]=stage_tbl.SHIP_NAME_ss[3];
	DLOG_FUNC[0,5]=3;
   }
   SYS_timer=0;
   }

	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	// 22-entry frame table for the preview; the index advances every 4 SYS_timer steps, e.g.
	// SYS_timer 20 → index 5 → value 0.
	int[] ttm=new int[22]{2,2,2,2,1,0,1,2,3,4,3,2,2,2,2,3,4,3,2,1,0,1};
	SpriteSystem.spr_get(8,2,3,120,60,7,180,80,0,0);
	SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
	SpriteSystem.spr_pr[SpriteSystem.spe,5]=0;
	// FUNC holds the ship number, so FUNC%6 picks texture 8..13 for the preview.
	SpriteSystem.spr_get_p(0,0,8+DLOG_FUNC[0,DLOG_SEL[0]]%6,120,62,8,ttm[(SYS_timer/4)%22]*2);
	SpriteSystem.Spr_str_C( 120, 86, 8, stage_tbl.SHIP_NAME[DLOG_FUNC[0,DLOG_SEL[0]]],0,4,255);
	SpriteSystem.Spr_str_C( 120, 26, 8, stage_tbl.SHIP_NAME_s[DLOG_FUNC[0,DLOG_SEL[0]]],0,4,255);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=2; title_ct=0;
  } else {
  if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
  if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   title_mode=4; title_ct=0;
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
      	GameSystem.sys_data[6]=0;
   	break;
   case 1:
   	GameSystem.sys_data[6]=1;
   	break;
   case 2:
   	GameSystem.sys_data[6]=2;
   	break;
   case 3:
   	GameSystem.sys_data[6]=3;
   	break;
   case 4:
   	GameSystem.sys_data[6]=4;
   	break;
   case 5:
   	GameSystem.sys_data[6]=5;
   	break;
   }
   }
  }
   break;
 // Game level: before any clear (sys_data[10] 0) only EASY and NORMAL exist, and a saved HARD or
 // EXTREME is shown on the NORMAL row.
 case 2:
  			if ( title_ct == 0 ){
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="SELECT [GAME LEVEL]";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=328;
	DLOG_SX[0]=280;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	if (GameSystem.sys_data[10]==0){
	DLOG_NO[0]=2;
	// Stored level is used directly as the cursor row.
	DLOG_SEL[0]=GameSystem.sys_data[1];
        if(DLOG_SEL[0]>=2)
        DLOG_SEL[0]=1;
	DLOG_STR[0,0]="EASY";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="NORMAL";
	DLOG_FUNC[0,1]=1;
   }else{
	DLOG_NO[0]=4;
	DLOG_SEL[0]=GameSystem.sys_data[1];
	DLOG_STR[0,0]="EASY";
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]="NORMAL";
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]="HARD";
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]="EXTREME";
	DLOG_FUNC[0,3]=3;
   }
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=1; title_ct=0;
  } else {
  	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
   if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
   	GameSystem.sys_data[1]=0;
   	break;
   case 1:
   	GameSystem.sys_data[1]=1;
   	break;
   case 2:
   	GameSystem.sys_data[1]=2;
   	break;
   case 3:
   	GameSystem.sys_data[1]=3;
   	break;
   }
   title_mode=4; title_ct=0;
   }
  }
   break;
 // Start-stage picker; before any clear it is skipped and the game starts at first_stg, with
 // title_ct left at 0.
 case 4:
  			if ( title_ct == 0 ){
				// break leaves the title_mode switch, not the case chain, so the shared drawing
				// below still runs this step.
				if (GameSystem.sys_data[10]==0){
	   			 title_mode=8;
			   GameSystem.stage = first_stg;
			  break;
		}
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=360;
	DLOG_Y[1]=456;
	DLOG_SX[1]=448;
	DLOG_SY[1]=36;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="SELECT [START STAGE]";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=360;
	DLOG_Y[0]=312;
	DLOG_SX[0]=416;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	DLOG_NO[0]=4;
	DLOG_SEL[0]=0;
	DLOG_STR[0,0]=stage_tbl.stage_name_s[0,0];
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]=stage_tbl.stage_name_s[1,0];
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]=stage_tbl.stage_name_s[2,0];
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]=stage_tbl.stage_name_s[8,0];
	DLOG_FUNC[0,3]=8;
   SYS_timer=0;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=2; title_ct=0;
  } else {
  if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
  if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
      	GameSystem.stage = 0;
   	break;
   case 1:
   	GameSystem.stage = 1;
   	break;
   case 2:
   	GameSystem.stage = 2;
   	break;
   case 8:
   	GameSystem.stage = 8;
   	break;
   }
   title_mode=8; title_ct=0;
   }
  }
   break;
 // Alternate stage list; rows 0-2 map to stages 11-13, and the last row switches to list 6 instead
 // of starting.
 case 5:
  			if ( title_ct == 0 ){
				if (GameSystem.sys_data[10]==0){
	   			 title_mode=8;
			   GameSystem.stage = first_stg;
			  break;
		}
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=120;
	DLOG_Y[1]=228;
	DLOG_SX[1]=224;
	DLOG_SY[1]=18;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="SELECT [START STAGE]";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=120;
	DLOG_Y[0]=156;
	DLOG_SX[0]=208;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	DLOG_NO[0]=4;
	DLOG_SEL[0]=0;
	DLOG_STR[0,0]=stage_tbl.stage_name_s[11,0];
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]=stage_tbl.stage_name_s[12,0];
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]=stage_tbl.stage_name_s[13,0];
	DLOG_FUNC[0,2]=2;
	DLOG_STR[0,3]="-[EXTRA STAGE]-";
	DLOG_FUNC[0,3]=6;
   SYS_timer=0;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=3; title_ct=0;
  } else {
  if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
  if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
      	GameSystem.stage = 11;//EX1
   	break;
   case 1:
   	GameSystem.stage = 12;
   	break;
   case 2:
   	GameSystem.stage = 13;
   	break;
   case 6:
   	 title_mode=6; title_ct=0;
   	break;
   }
  // Only the title_mode assignment is conditional; title_ct is reset to 0 in both outcomes, which
  // also restarts list 6 when that row was chosen.
  if ( DLOG_FUNC[0,DLOG_SEL[0]] !=6 )
   title_mode=8; title_ct=0;
   }
  }
   break;
 // Second alternate list; FUNC codes are not in display order, so the switch maps each code to its
 // stage.
 case 6:
  			if ( title_ct == 0 ){
				if (GameSystem.sys_data[10]==0){
	   			 title_mode=8;
			   GameSystem.stage = first_stg;
			  break;
		}
	    			title_ct=1;
	DLOG_TYPE[1]=1;
	DLOG_X[1]=120;
	DLOG_Y[1]=228;
	DLOG_SX[1]=224;
	DLOG_SY[1]=18;
	DLOG_NO[1]=1;
	DLOG_STR[1,0]="SELECT [START STAGE]";
	DLOG_TYPE[0]=0;
	DLOG_X[0]=120;
	DLOG_Y[0]=156;
	DLOG_SX[0]=208;
	DLOG_SY[0]=0;
	DLOG_CHK[0]=-1;
	DLOG_NO[0]=6;
	DLOG_SEL[0]=0;
	DLOG_STR[0,0]=stage_tbl.stage_name_s[10,0];
	DLOG_FUNC[0,0]=0;
	DLOG_STR[0,1]=stage_tbl.stage_name_s[8,0];
	DLOG_FUNC[0,1]=1;
	DLOG_STR[0,2]=stage_tbl.stage_name_s[14,0];
	DLOG_FUNC[0,2]=4;
	DLOG_STR[0,3]=stage_tbl.stage_name_s[7,0];
	DLOG_FUNC[0,3]=2;
	DLOG_STR[0,4]=stage_tbl.stage_name_s[9,0];
	DLOG_FUNC[0,4]=3;
	DLOG_STR[0,5]="-[NORMAL STAGE]-";
	DLOG_FUNC[0,5]=6;
   SYS_timer=0;
   }
	DLOG_SELECT(0);
	DLOG_RUN(0);
	DLOG_RUN(1);
	if ( ( g_key & 0x40000 ) == 0 && ( g_trig & 0x40000 ) != 0 ) g_trig &= ~0x40000;
  if ( ( g_key & 0x40000 ) != 0 && ( g_trig & 0x40000 ) == 0 ) {
   g_trig |= 0x40000;
   g_key &= ~0x40000;
   snd_set(3);
   title_mode=3; title_ct=0;
  } else {
  if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
  if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   g_trig |= 0x20000;
   snd_set(0);
   switch( DLOG_FUNC[0,DLOG_SEL[0]] ){
   case 0:
      	GameSystem.stage = 10;//NORM1
   	break;
   case 1:
   	GameSystem.stage = 8;
   	break;
   case 2:
   	GameSystem.stage = 7;
   	break;
   case 3:
   	GameSystem.stage = 9;
   	break;
   case 4:
   	GameSystem.stage = 14;
   	break;
   case 6:
   	 title_mode=4; title_ct=0;
   	break;
   }
  if ( DLOG_FUNC[0,DLOG_SEL[0]] !=6 )
   title_mode=8; title_ct=0;
   }
  }
   break;
 // Modes 12 and 13 fade out for 20 steps, then hand over to a demo page (5 and 1) that returns to
 // the title.
 case 12:
  			if ( title_ct == 0 ){
    			FADE_OUT();
   }
   title_ct++;
   // FADE_OUT needs 20 SYSTEM_AFTER steps to reach full strength; at title_ct 21 the screen is
   // fully covered.
   if ( title_ct == 21 ){
	menu_cm_r = 2;
	menu_cm = 16;
 	demo_tp = 5;
	demo_mode = 0;
	demo_ct= 0;
	title_mode=0;
	title_ct=0;
  }
   break;
 case 13:
  			if ( title_ct == 0 ){
    			FADE_OUT();
   }
   title_ct++;
   if ( title_ct == 21 ){
	menu_cm_r = 2;
	menu_cm = 16;
 	demo_tp = 1;
	demo_mode = 0;
	demo_ct= 0;
	title_mode=0;
	title_ct=0;
  }
   break;
 // 8 starts a new game, 9 continues; both save, fade out and stop music first, then enter play on
 // step 21.
 case 8:
 case 9:
  			if ( title_ct == 0 ){
    			save_data();	//0928
    			save_pa=20;	//0928
    			FADE_OUT();
    			bgm_stop();
   }
   title_ct++;

   	// Checked every step of the fade, so stage_first is correct when play begins.
   	if ( title_mode == 8 ){
   		stage_clr_f=0;
   		stage_first=1;
   	}else
   		stage_first=0;

   if ( title_ct == 21 ){
	menu_cm = 0;
	// Stage types with bit 0x40 use score column 32 (33 for stages 11-13) and reset the clear,
	// boss and damage tallies, recording the start stage in f_stg; other stages use their own
	// number as the column.
	if ((stage_tbl.stage_type[GameSystem.stage,0]&0x40) != 0){
	GameSystem.stage_vr = 32;
	if(GameSystem.stage>=11 && GameSystem.stage<=13)
	GameSystem.stage_vr=33;
	GameSystem.clear_f = 0;
	GameSystem.bs_d_flag=0;
	GameSystem.damage_no=0;
	GameSystem.f_stg = GameSystem.stage;
	}else
	GameSystem.stage_vr = GameSystem.stage;
	// sys_data[8] counts games started.
	GameSystem.sys_data[8]+=1;
	cont_f=1;	//0928
	title_mode=0;
	title_ct=0;
title_ld=0;
	// SYS_Timr_G 0 makes the first play frame reset and load the stage.
	SYS_Timr_G=0;
  }
   break;
 }
// Shared title backdrop, drawn whatever the sub-state; each layer is skipped until its texture is
// loaded.
if ( texture[80] != null )
SpriteSystem.spr_get(0,0,80,360,240,0);
if ( texture[81] != null )
SpriteSystem.spr_get(0,0,81,360,152,2);
if ( texture[88] != null ){
	// Two layers of eight tiles scroll left at 14 and 8 pixels per frame and wrap every 240; tiles
	// form a 4x2 grid, e.g. i=5 sits at x 600-j, y 360.
	j=(Frame_ct*14)%240;
	for (i=0;i<8;i++){
	SpriteSystem.spr_get(24,0,88,120+(i/2)*240-j,120+(i%2)*240,1);
	SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
	SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
	}
	j=(Frame_ct*8)%240;
	for (i=0;i<8;i++){
	SpriteSystem.spr_get(24,0,88,120+(i/2)*240-j,120+(i%2)*240,1);
	SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
	SpriteSystem.spr_pr[SpriteSystem.spe,5]=255;
	}
}
	str[0]="";
  // HUD label: only columns 8 and 32 have a mode name; others show only the level.
  switch ( GameSystem.stage_vr ) {
  case 8:
  str[0]="BOSS MODE:";
  break;

  case 32:
  str[0]="MAIN MODE:";
  break;
  }
 if ( GameSystem.sys_data[1] == 0 ) str[0]+=" EASY";
 if ( GameSystem.sys_data[1] == 1 ) str[0]+=" NORMAL";
 if ( GameSystem.sys_data[1] == 2 ) str[0]+=" HARD";
 if ( GameSystem.sys_data[1] == 3 ) str[0]+=" EXTREME";
  SpriteSystem.Spr_str( 16 , 8,1,str[0],0,3,255);
  SpriteSystem.Spr_str( 512, 8,4,"HI-SCORE:",0,3,255);
  // High score for the current ship, level and score column.
  str[0]=GameSystem.hi_sc[GameSystem.sys_data[6],GameSystem.sys_data[1],GameSystem.stage_vr]+"";
  // Right-aligns at x 704 with 12 pixels per character, e.g. a 5-digit score starts at 644.
  SpriteSystem.Spr_str( 704- str[0].Length*12, 8,9,str[0],0,3,255);
 SYSTEM_AFTER(2);
 break;
	// Demo pages (logo, credits, results, reports): fade in, wait, fade out, then chain to the
	// next page or return to menu_cm_r.
	case 16://demo
 // SYSTEM_PRE(1) clears sprites every step here, since menu_cm is nonzero.
 SYSTEM_PRE(1);
	switch(demo_mode){
	case 0:
  		// Background art is chosen once per page: logo, t_image0 for credits, t_image1 for every
  		// other page.
  		if ( demo_ct == 0 ){
			if ( demo_tp == 0 )
  			load_image(80,"logo.png",0,0);
			else if ( demo_tp == 1 )
  			load_image(80,"t_image0.png",0,0);
			else
  			load_image(80,"t_image1.png",0,0);
			FADE_IN();
		}
	demo_ct++;
		// After 20 fade steps, the page's show phase begins.
		if ( demo_ct == 21 ){
	demo_mode=1;demo_ct=0;
  	}
  break;
	case 1:
	demo_ct++;
	// Confirm skips to fade-out on any page; only pages other than 0, 3 and 4 play a sound for it.
	if ( ( g_key & 0x20000 ) == 0 && ( g_trig & 0x20000 ) != 0 ) g_trig &= ~0x20000;
 	if ( ( g_key & 0x20000 ) != 0 && ( g_trig & 0x20000 ) == 0 ) {
   	g_trig |= 0x20000;
	if ( demo_tp != 0 &&demo_tp!=3 &&demo_tp!=4) snd_set(0);
   	demo_mode=2;demo_ct=0;
  	}
	// Pages other than 0, 3 and 4 wait for the button; those three also end by time.
	if ( demo_tp != 0 &&demo_tp!=3 &&demo_tp!=4) 
	break;
		// Page length in 20-step units: page 0 waits 40 steps (about 1.8 s at 22 Hz), pages 3 and
		// 4 wait 60.
		i=5;	//logo sec
		if(demo_tp==0)	i=2;
		if(demo_tp>=5)	i=10;
		if(demo_tp==3||demo_tp==4)	i=3;
		if ( demo_ct >= 20*i )
	{demo_mode=2;demo_ct=0;}
	break;
	case 2:
  		if ( demo_ct == 0 ){
    			FADE_OUT();
   		}
		demo_ct++;
	// At the end of fade-out, pages 5→6, 4→2 and 2→1 chain with a new fade-in; any other page
	// returns to menu_cm_r.
	if ( demo_ct == 21 )
	{
		demo_ct=0;
		if(demo_tp==5){
			demo_tp=6;demo_mode=0;
			FADE_IN();
		}
		else if(demo_tp==4){
			demo_tp=2;demo_mode=0;
			FADE_IN();
		}
		else if(demo_tp==2){
			demo_tp=1;demo_mode=0;
			FADE_IN();
		}else{
		// Returning to title mode 0 restores its backdrop into slot 80, which the result and
		// report pages replaced.
		if(title_mode==0)
		load_image(80,"t_image0.png",0,0);
		menu_cm=menu_cm_r;
		}
	}
	break;
 }
 	// demo_mode 0 with demo_ct 0 only occurs right after a page change; that step draws nothing
 	// and skips SYSTEM_AFTER, so the fade counters wait one step.
 	if ( demo_mode == 0 && demo_ct == 0 ) {
		break;
 }
	// Page contents, drawn each step after the phase logic.
	switch(demo_tp){
	case 0:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	break;

	case 1:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	for ( sx=0;sx<stage_tbl.STAFF_MES.Length;sx++ ){
  		SpriteSystem.Spr_str_C( 360, 64+sx*24, 9, stage_tbl.STAFF_MES[sx],0,0,255);
  		SpriteSystem.Spr_str_C( 361, 64+sx*24+1, 8, stage_tbl.STAFF_MES[sx],0,5,255);
	}
	break;
	case 2:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	 // demo_ct reaches 1 on the first step of fade-in, so the text is assembled once per page and
	 // kept in temp_str.
	 if(demo_ct==1){
	 temp_str=new string[stage_tbl.RESULT_MES.Length];
	for ( sx=0;sx<temp_str.Length;sx++ ){
		temp_str[sx]=stage_tbl.RESULT_MES[sx];
	}

  temp_str[2]+=GameSystem.score;
  // The new-record line (index 3) is blanked unless the stored high score equals this run's score.
  if ( GameSystem.hi_sc[GameSystem.sys_data[6],GameSystem.sys_data[1],GameSystem.stage_vr] != GameSystem.score ) temp_str[3]="";
  temp_str[5]+=GameSystem.Frag;
  temp_str[6]+=GameSystem.damage_no;
  if(GameSystem.f_stg!=0)temp_str[8]="";
  sy=31;
  if((GameSystem.bs_d_flag&sy)!=sy)temp_str[9]="";
	}

	for ( sx=0;sx<temp_str.Length;sx++ ){
  		SpriteSystem.Spr_str_C( 360, 64+sx*24, 9, temp_str[sx],0,4,255);
	}
	break;
	case 3:
	SpriteSystem.spr_get(0,2,3,360,240,0,720,480,0x800,0);
	SpriteSystem.Spr_str_C( 120, 112, 9, stage_tbl.OTHER_MES[0],0,4,255);
	break;
	case 4:
	SpriteSystem.spr_get(0,2,3,360,240,0,720,480,0x800,0);
	SpriteSystem.Spr_str_C( 360, 224, 9, stage_tbl.OTHER_MES[1],0,4,255);
	break;
	case 5:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	 if(demo_ct==1){
	 temp_str=new string[stage_tbl.REPORT_MES.Length];
	for ( sx=0;sx<temp_str.Length;sx++ ){
		temp_str[sx]=stage_tbl.REPORT_MES[sx];
	}
	// Each report line lists the four levels' high scores for one ship and one score column
	// (first_stg_vr, 10 and 8); page 5 covers ships 0 and 1.
	temp_str[3]=temp_str[3]+"E:"+GameSystem.hi_sc[0,0,first_stg_vr]+" N:"+GameSystem.hi_sc[0,1,first_stg_vr]+" H:"+GameSystem.hi_sc[0,2,first_stg_vr]+" X:"+GameSystem.hi_sc[0,3,first_stg_vr];
	temp_str[4]=temp_str[4]+"E:"+GameSystem.hi_sc[0,0,10]+" N:"+GameSystem.hi_sc[0,1,10]+" H:"+GameSystem.hi_sc[0,2,10]+" X:"+GameSystem.hi_sc[0,3,10];
	temp_str[5]=temp_str[5]+"E:"+GameSystem.hi_sc[0,0,8]+" N:"+GameSystem.hi_sc[0,1,8]+" H:"+GameSystem.hi_sc[0,2,8]+" X:"+GameSystem.hi_sc[0,3,8];
	temp_str[9]=temp_str[9]+"E:"+GameSystem.hi_sc[1,0,first_stg_vr]+" N:"+GameSystem.hi_sc[1,1,first_stg_vr]+" H:"+GameSystem.hi_sc[1,2,first_stg_vr]+" X:"+GameSystem.hi_sc[1,3,first_stg_vr];
	temp_str[10]=temp_str[10]+"E:"+GameSystem.hi_sc[1,0,10]+" N:"+GameSystem.hi_sc[1,1,10]+" H:"+GameSystem.hi_sc[1,2,10]+" X:"+GameSystem.hi_sc[1,3,10];
	temp_str[11]=temp_str[11]+"E:"+GameSystem.hi_sc[1,0,8]+" N:"+GameSystem.hi_sc[1,1,8]+" H:"+GameSystem.hi_sc[1,2,8]+" X:"+GameSystem.hi_sc[1,3,8];
	}
	for ( sx=0;sx<temp_str.Length;sx++ ){
  		SpriteSystem.Spr_str_C( 360, 64+sx*24, 9, temp_str[sx],0,4,255);
	}
	break;
	case 6:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	 if(demo_ct==1){
	 temp_str=new string[stage_tbl.REPORT2_MES.Length];
	for ( sx=0;sx<temp_str.Length;sx++ ){
		temp_str[sx]=stage_tbl.REPORT2_MES[sx];
	}
	temp_str[3]=temp_str[3]+"E:"+GameSystem.hi_sc[2,0,first_stg_vr]+" N:"+GameSystem.hi_sc[2,1,first_stg_vr]+" H:"+GameSystem.hi_sc[2,2,first_stg_vr]+" X:"+GameSystem.hi_sc[2,3,first_stg_vr];
	temp_str[4]=temp_str[4]+"E:"+GameSystem.hi_sc[2,0,10]+" N:"+GameSystem.hi_sc[2,1,10]+" H:"+GameSystem.hi_sc[2,2,10]+" X:"+GameSystem.hi_sc[2,3,10];
	temp_str[5]=temp_str[5]+"E:"+GameSystem.hi_sc[2,0,8]+" N:"+GameSystem.hi_sc[2,1,8]+" H:"+GameSystem.hi_sc[2,2,8]+" X:"+GameSystem.hi_sc[2,3,8];
	// Page 6 covers ships 2 and 3; ship 3's lines are blanked until the first clear.
	if(GameSystem.sys_data[10]!=0){
	temp_str[9]=temp_str[9]+"E:"+GameSystem.hi_sc[3,0,first_stg_vr]+" N:"+GameSystem.hi_sc[3,1,first_stg_vr]+" H:"+GameSystem.hi_sc[3,2,first_stg_vr]+" X:"+GameSystem.hi_sc[3,3,first_stg_vr];
	temp_str[10]=temp_str[10]+"E:"+GameSystem.hi_sc[3,0,10]+" N:"+GameSystem.hi_sc[3,1,10]+" H:"+GameSystem.hi_sc[3,2,10]+" X:"+GameSystem.hi_sc[3,3,10];
	temp_str[11]=temp_str[11]+"E:"+GameSystem.hi_sc[3,0,8]+" N:"+GameSystem.hi_sc[3,1,8]+" H:"+GameSystem.hi_sc[3,2,8]+" X:"+GameSystem.hi_sc[3,3,8];
	}else{
	temp_str[8]="";
	temp_str[9]="";
	temp_str[10]="";
	temp_str[11]="";
	}
	}

	for ( sx=0;sx<temp_str.Length;sx++ ){
  		SpriteSystem.Spr_str_C( 360, 64+sx*24, 9, temp_str[sx],0,4,255);
	}
	break;
	case 10:
	SpriteSystem.spr_get(0,0,80,360,240,0);
	 if(demo_ct==1){
	 temp_str=new string[stage_tbl.RESULT_MES.Length];
	for ( sx=0;sx<temp_str.Length;sx++ ){
		temp_str[sx]=stage_tbl.RESULT_MES[sx];
	}

  temp_str[2]+=GameSystem.score;
  if ( GameSystem.hi_sc[GameSystem.sys_data[6],GameSystem.sys_data[1],GameSystem.stage_vr] != GameSystem.score ) temp_str[3]="";
  temp_str[5]+=GameSystem.item;
  temp_str[6]+=GameSystem.damage_no;
  if(GameSystem.f_stg!=0)temp_str[8]="";
  sy=0x1c800;
  if((GameSystem.bs_d_flag&sy)!=sy)temp_str[9]="";
	}

	for ( sx=0;sx<temp_str.Length;sx++ ){
  		SpriteSystem.Spr_str_C( 360, 64+sx*24, 9, temp_str[sx],0,4,255);
	}
	break;
	}
 // Both outcomes leave the case; SYSTEM_AFTER(16) still advances timers and fades.
 if(
 SYSTEM_AFTER(16)==false)
 break;
 break;
	// Stage cleared: advance to the next stage, either back into play or, on reaching stage 3 or
	// 14, to an ending sequence.
	case 1:
 stage_clr_f=1;
 // sx keeps the cleared stage number; it is not read again in this step.
 sx=GameSystem.stage;
 GameSystem.stage++;
 // Reaching 3 follows the normal route and shows result page 2; reaching 14 shows page 10; both
 // demo chains end on the title.
 if(GameSystem.stage==3||GameSystem.stage==14){	//0928
   SpriteSystem.spr_clr();
	bgm_stop();
	s_f2=0;
 if(GameSystem.stage==3){
  menu_cm_r = 2;
	menu_cm = 16;
 	demo_tp = 2;
	demo_mode = 0;
	demo_ct= 0;
	}else{
  menu_cm_r = 2;
	menu_cm = 16;
 	demo_tp = 10;
	demo_mode = 0;
	demo_ct= 0;
	}

  // A final clear bumps the clear count, adds Frag to sys_data[20] and sets sys_data[11] flags:
  // 0x1 started at stage 0, 0x2 every mask bit in bs_d_flag, 0x4 none of them, 0x8 started at 0
  // with no damage.
  GameSystem.sys_data[10]+=1;
  GameSystem.sys_data[20]+=GameSystem.Frag;
  if(GameSystem.f_stg==0)
  GameSystem.sys_data[11]|=0x1;
  // The mask depends on the route: 0x1c800 for the stage-14 ending, 31 otherwise.
  if(GameSystem.stage==14)
  sy=0x1c800;
  else
  sy=31;
  if((GameSystem.bs_d_flag&sy)==sy)
  GameSystem.sys_data[11]|=0x2;
  if((GameSystem.bs_d_flag&sy)==0)
  GameSystem.sys_data[11]|=0x4;
  if(GameSystem.f_stg==0&&GameSystem.damage_no==0)
  GameSystem.sys_data[11]|=0x8;
  save_data();
  save_pa=20;
  // The next new game starts again at first_stg, and CONTINUE disappears from the main menu.
  GameSystem.stage=first_stg;
  cont_f=0;
 }else{
  // Otherwise play resumes; SYS_Timr_G 0 loads the new stage on the next step.
  SYS_Timr_G = 0;
  menu_cm=0;
 } 

 SYSTEM_AFTER(0);
 break;
}
 // Counted after the state machine, so every check in this step saw the same frame number.
 Frame_ct++;
}
//------------------------------------
	private static void SYSTEM_PRE (int f)
	{
  // In play, odd frames call spr_clr_L instead of a full clear, matching SYSTEM_AFTER, which skips
  // odd frames in play; all other states clear every step.
  if ( menu_cm != 0 || menu_cm == 0 && Frame_ct % 2 == 0 ) {
   SpriteSystem.spr_clr();
  } else SpriteSystem.spr_clr_L();
  // Forgets the bound texture so the next batched image rebinds it.
  TEX_temp=null;
	}

	/// <summary>
	/// Ends a logical frame only when called from state no and, in play, on even frames; returns
	/// whether it ran, so stray calls after a state change do nothing.
	/// </summary>
	private static bool SYSTEM_AFTER(int no){
 if ( menu_cm != no ) return false;
 if ( menu_cm == 0 && Frame_ct % 2 != 0 ) return false;
		g_key_st_x=0;
		g_key_st_y=0;
		SYS_timer++;
  // Fades move one of 20 steps per call: fade_f 1 drops to 0 and stops, fade_f 2 rises to 20 and
  // stops.
  if ( fade_f == 1 && fade_n > 0 ) {
   fade_n--;
   if ( fade_n == 0 ) fade_f = 0;
  }
  if ( fade_f == 2 && fade_n < 20 ) {
   fade_n++;
   if ( fade_n == 20 ) fade_f = 0;
  }
  return true;
	}

//---------------------------------
 private static void DLOG_SELECT(int no){
  // Down moves the cursor one row per press, stopping at the last row (NO-1); Up stops at 0; there
  // is no wrap.
  if ( ( g_key & 0x2 ) == 0 && ( g_trig & 0x2 ) != 0 ) g_trig &= ~0x2;
  if ( ( g_key & 0x2 ) != 0 && ( g_trig & 0x2 ) == 0 ) {
   g_trig |= 0x2;
   snd_set(4);
   if ( DLOG_SEL[no] < DLOG_NO[no] - 1 ) DLOG_SEL[no]++;
  }
  if ( ( g_key & 0x1 ) == 0 && ( g_trig & 0x1 ) != 0 ) g_trig &= ~0x1;
  if ( ( g_key & 0x1 ) != 0 && ( g_trig & 0x1 ) == 0 ) {
   g_trig |= 0x1;
   snd_set(4);
   if ( DLOG_SEL[no] > 0 ) DLOG_SEL[no]--;
  }
 }

 /// <summary>
 /// Draws one dialog: its rows, the cursor arrows on the selected row, a white 2-pixel frame and a
 /// translucent dark fill.
 /// </summary>
 private static void DLOG_RUN(int no){
 int w,i,j;
 int x = DLOG_X[no], y = DLOG_Y[no], sx = DLOG_SX[no];
 // Auto height is 34 per row plus 34, e.g. 3 rows → 136; with SY set, that height is used and rows
 // start without the 16-pixel top margin.
 if ( DLOG_SY[no]==0) w=DLOG_NO[no]*34+34;else
 w=DLOG_SY[no];


 for ( int d = 0; d < DLOG_NO[no]; d++ ){
  // Colour index per row: unselected 5, unselected checked 2, selected 4, selected checked 3; a
  // caption box (TYPE 1) uses the selected colours on all rows.
  if ( d != DLOG_SEL[no] && DLOG_TYPE[no] == 0 ) {
   if ( d == DLOG_CHK[no] ) i = 2 ; else i = 5;
  } else {
   if ( d == DLOG_CHK[no] ) i = 3 ; else i = 4;
  }
  if(DLOG_SY[no]==0)
  j=SpriteSystem.Spr_str_C( x, y-w/2+16+d*34+8, 4, DLOG_STR[no,d], 1, i, 255 );
  else
  j=SpriteSystem.Spr_str_C( x, y-w/2+d*34+8, 8, DLOG_STR[no,d], 1, i, 255 );
  // The selected list row gets arrow sprites on both sides, placed outside the text by the value
  // Spr_str_C returned plus 16 pixels, and its text drawn again on top.
  if ( d == DLOG_SEL[no] && DLOG_TYPE[no] == 0 ) {
   SpriteSystem.spr_get(0,0,1,x-j-16,y-w/2+16+d*34+16,4,160,0,32,32);
   SpriteSystem.spr_get(0,0,1,x+j+16,y-w/2+16+d*34+16,4,192,0,32,32);
  	SpriteSystem.Spr_str_C( x, y-w/2+16+d*34+8, 4, DLOG_STR[no,d], 1, i, 255 );
  }
 }
// Frame edges are 2 pixels thick; the last sprite is the fill, given 128 and 0 in its parameter
// slots 4 and 5.
SpriteSystem.spr_get(0,2,3,x-sx/2+1,y,8,2,w,0xffffff,0);
SpriteSystem.spr_get(0,2,3,x+sx/2,y,4,2,w,0xffffff,0);
SpriteSystem.spr_get(0,2,3,x,y-w/2,4,sx,2,0xffffff,0);
SpriteSystem.spr_get(0,2,3,x,y+w/2,4,sx,2,0xffffff,0);
SpriteSystem.spr_get(8,2,3,x,y,3,sx,w,0,0);
SpriteSystem.spr_pr[SpriteSystem.spe,4]=128;
SpriteSystem.spr_pr[SpriteSystem.spe,5]=0;
 }

	/// <summary>
	/// Presents one frame: wall, sprites from SpriteSystem, side panels, then the fade overlay,
	/// each in a fixed order so later layers cover earlier ones.
	/// </summary>
	public static void Render ()
	{
  // Clears to black before any drawing.
  graphics.SetClearColor (0.0f, 0.0f, 0.0f, 0.2f);
  graphics.Clear ();
  Render_nm = 0;
  Render_P_nm = 0;
  Render_TEX_nm = 0;

  // The wall is drawn in raw 960x544 virtual pixels: the 816-wide middle, source x 72..888,
  // centred at 480.
  float s=DATA_V_SC;
  DATA_V_SC=1f;
  if ( texture[0] != null ) Draw_Image( texture[0], 480, 272, 816, 544, 72,0,816,544);
  DATA_V_SC=s;
  // Sprites use the scaled 480-high layout, so DATA_V_SC is restored first.
  SpriteSystem.spr_wrt();
  s=DATA_V_SC;
  DATA_V_SC=1f;
  // The 72-pixel side strips are drawn after the sprites so sprites never cover them.
  if ( texture[0] != null ) {
  Draw_Image( texture[0], 36, 272, 72, 544,0,0,72,544);
  Draw_Image( texture[0], 924, 272, 72, 544,888,0,72,544);
  }
  // Overlay alpha is fade_n*12, e.g. fade_n 10 → 120; at 20 it is drawn fully opaque with blending
  // off.
  if ( fade_n != 0 ) {
   ALPHA_MODE=1;
   uint c = (uint)((fade_n*12 << 24) +fade_c);
if(fade_n>=20){
   ALPHA_MODE=0;
   c = (uint)(0xff000000 +fade_c);
}
   Draw_Rect(480, 272, 816, 544, c, c, c,c);
  }
  DATA_V_SC=s;
  ALPHA_MODE=0;
  // ALPHA_MODE is reset before presenting so the next frame starts in normal blend.
  graphics.SwapBuffers ();
  }
//-------------
 public static void Draw_Text (string str, int x, int y, int f, int argb, int alf)
	{
  // Any alpha other than 255 switches to mode 1; the glyphs themselves are drawn as-is and the
  // mode is set back to 0 on return.
  if ( alf != 255 ) ALPHA_MODE = 1;
 int i;
 float c, d;
 float[] ci = { 1.0f, 1.5f, 1.9f, 0.6f,0.8f };
 float[] cj = { 1.0f, 1.4f, 1.8f, 0.6f,0.8f };
 // f picks a scale pair (advance, glyph size) from five entries, so it must be 0..4.
 c = ci[f];
 d = cj[f];
 // Glyphs come from texture[2] in 15x24 cells, 32 per row; argb selects a 72-pixel band, e.g. 'A'
 // (65) → cell 33 → sx 15, sy 24+72*argb. Spaces and codes outside 33..127 draw nothing but still
 // take their slot.
 for ( i = 0; i < str.Length; i++ )
  if ( str[i] > 32 & str[i] < 128 ) {
   Draw_Image_G(texture[2], x+(int)(i*16*c), y,
    (int)(16*d), (int)(24*d), ((int)str[i]-32)%32*15,
     (((int)str[i]-32)/32)*24+72*argb, 15, 24);
  }
    ALPHA_MODE=0;
}
//--------------
	private static VertexBuffer makeVertexBuffer(Texture2D tex,int x,int y,int w,int h,int sx,int sy, int sw, int sh)
	{
		// Maps a centred rectangle to clip space: e.g. x 480, w 816, scale 1 gives x1 = 72/960*2-1
		// = -0.85 and x2 = 0.85; odd widths lose a pixel to integer halving.
		float x1 = (float)((x-w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y1 = (float)((y-h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;
		float x2 = (float)((x+w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y2 = (float)((y+h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;

		// FLIP Y
  y1=-y1;
  y2=-y2;

  // Two triangles, 6 vertices, for one quad drawn with DrawMode.Triangles.
  float[] vertex_data = {
			x1, y1, 0f,
			x1, y2, 0f,
			x2, y1, 0f,
			x1, y2, 0f,
			x2, y1, 0f,
			x2, y2, 0f,
  };

		// UVs come from the source rectangle in pixels divided by the texture size.
		float tx1 = (float)sx / (float)tex.Width;
		float ty1 = (float)sy / (float)tex.Height;
		float tx2 = (float)(sx+sw) / (float)tex.Width;
		float ty2 = (float)(sy+sh) / (float)tex.Height;

		float[] uv_data = {
			tx1, ty1,
			tx1, ty2,
			tx2, ty1,
			tx1, ty2,
			tx2, ty1,
			tx2, ty2,
		};

		VertexBuffer vertexBuffer = new VertexBuffer (6, VertexFormat.Float3,VertexFormat.Float2);
		vertexBuffer.SetVertices (0, vertex_data);
		vertexBuffer.SetVertices (1, uv_data);

		return vertexBuffer;
	}
//---------------------
 public static void Draw_Image_G(Texture2D tex,int x,int y,int w,int h,int sx,int sy, int sw, int sh){
 	int i;
  // An empty batch adopts the current blend mode.
  if ( G_I_vertexs_nm == 0 ) ALPHA_MODE_ILB = ALPHA_MODE;
  else if ( ALPHA_MODE != ALPHA_MODE_ILB ) {
   // A mode change with a bound texture flushes the old quads under their own mode, then restores
   // the new one; with no texture bound the batch only records the new mode.
   if ( TEX_temp != null ) {
    i = ALPHA_MODE;
    ALPHA_MODE = ALPHA_MODE_ILB;
    Draw_Image_Array();
    G_I_vertexs_nm = 0;
    ALPHA_MODE_ILB = ALPHA_MODE = i;
   }
   else ALPHA_MODE_ILB = ALPHA_MODE;
  }
  else if ( TEX_temp != tex && TEX_temp != null ) {
   Draw_Image_Array();
   G_I_vertexs_nm = 0;
  }

		float x1 = (float)((x-w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y1 = (float)((y-h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;
		float x2 = (float)((x+w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y2 = (float)((y+h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;
		// FLIP Y
  y1=-y1;
  y2=-y2;

  // 18 floats per quad in the same two-triangle order as makeVertexBuffer.
  i = G_I_vertexs_nm*18;
  G_I_vertexs[i++] = x1;
  G_I_vertexs[i++] = y1;
  G_I_vertexs[i++] = 0f;
  G_I_vertexs[i++] = x1;
  G_I_vertexs[i++] = y2;
  G_I_vertexs[i++] = 0f;
  G_I_vertexs[i++] = x2;
  G_I_vertexs[i++] = y1;
  G_I_vertexs[i++] = 0f;
  G_I_vertexs[i++] = x1;
  G_I_vertexs[i++] = y2;
  G_I_vertexs[i++] = 0f;
  G_I_vertexs[i++] = x2;
  G_I_vertexs[i++] = y1;
  G_I_vertexs[i++] = 0f;
  G_I_vertexs[i++] = x2;
  G_I_vertexs[i++] = y2;
  G_I_vertexs[i++] = 0f;

		float tx1 = (float)sx / (float)tex.Width;
		float ty1 = (float)sy / (float)tex.Height;
		float tx2 = (float)(sx+sw) / (float)tex.Width;
		float ty2 = (float)(sy+sh) / (float)tex.Height;
  i = G_I_vertexs_nm*12;
  G_I_vertexs_UV[i++] = tx1;
  G_I_vertexs_UV[i++] = ty1;
  G_I_vertexs_UV[i++] = tx1;
  G_I_vertexs_UV[i++] = ty2;
  G_I_vertexs_UV[i++] = tx2;
  G_I_vertexs_UV[i++] = ty1;
  G_I_vertexs_UV[i++] = tx1;
  G_I_vertexs_UV[i++] = ty2;
  G_I_vertexs_UV[i++] = tx2;
  G_I_vertexs_UV[i++] = ty1;
  G_I_vertexs_UV[i++] = tx2;
  G_I_vertexs_UV[i++] = ty2;

  G_I_vertexs_nm++;
  Render_P_nm++;
  // Binding happens after the flush above, so queued quads are drawn with the texture they were
  // queued with.
  if ( TEX_temp != tex || TEX_temp == null ) {
   graphics.SetTexture (0, tex);
   TEX_temp = tex;
   Render_TEX_nm++;
  }
  // 256 quads fill G_I_vertexs exactly, so the batch is flushed at that point.
  if ( G_I_vertexs_nm >= 256 ) {
   Draw_Image_Array();
   G_I_vertexs_nm = 0;
  }
 }

	/// <summary>
	/// Draws every queued quad in one call using the current ALPHA_MODE and bound texture; the
	/// caller resets G_I_vertexs_nm afterwards.
	/// </summary>
	public static void Draw_Image_Array()
	{
  graphics.SetShaderProgram (program);
  // A buffer is made for each flush and disposed after drawing.
  VertexBuffer vertexBuffer= new VertexBuffer (G_I_vertexs_nm*6, VertexFormat.Float3,VertexFormat.Float2);
		vertexBuffer.SetVertices (0, G_I_vertexs,0,0,G_I_vertexs_nm*6);
		vertexBuffer.SetVertices (1, G_I_vertexs_UV,0,0,G_I_vertexs_nm*6);
  if ( ALPHA_MODE==0 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
  } else if ( ALPHA_MODE==1 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
	} else if ( ALPHA_MODE==2 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.ReverseSubtract, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.ReverseSubtract, BlendFuncFactor.One, BlendFuncFactor.One);
  } else if ( ALPHA_MODE==3 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
  }

  graphics.SetVertexBuffer (0, vertexBuffer);
		graphics.DrawArrays (DrawMode.Triangles, 0, G_I_vertexs_nm*6);
 		Render_nm++;
		vertexBuffer.Dispose();
  }
//--------------
	public static void Draw_Image(Texture2D tex,int x,int y,int w,int h,int sx,int sy, int sw, int sh)
	{
  // Draws one textured quad at once, outside the batch, with its own vertex buffer.
  graphics.SetShaderProgram (program);
  // Rebinds only when the texture differs from the last one recorded in TEX_temp.
  if ( TEX_temp != tex ) {
  graphics.SetTexture (0, tex);
  TEX_temp = tex;
  Render_TEX_nm++;
  }
		vertexBuffer = makeVertexBuffer (tex,x,y, w, h, sx, sy, sw, sh);
  if ( ALPHA_MODE==0 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
  } else if ( ALPHA_MODE==1 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
	} else if ( ALPHA_MODE==2 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.ReverseSubtract, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.ReverseSubtract, BlendFuncFactor.One, BlendFuncFactor.One);
  } else if ( ALPHA_MODE==3 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
  }
  Render_P_nm++;
  graphics.SetVertexBuffer (0, vertexBuffer);
		graphics.DrawArrays (DrawMode.Triangles, 0, 6);
 		Render_nm++;
		vertexBuffer.Dispose();
	}

	/// <summary>
	/// Four positions in TriangleStrip order for a coloured box; the colour stream (Float4) is
	/// filled by the caller.
	/// </summary>
	private static VertexBuffer makeVertexBuffer(int x,int y,int w,int h)
	{
		float x1 = (float)((x-w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y1 = (float)((y-h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;
		float x2 = (float)((x+w/2)*DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y2 = (float)((y+h/2)*DATA_V_SC) / VIRTUAL_H * 2 - 1;

		// FLIP Y
  y1=-y1;
  y2=-y2;

  float[] vertex_data = {
			x1, y1, 0f,
			x1, y2, 0f,
			x2, y1, 0f,
			x2, y2, 0f,
  };

		VertexBuffer vertexBuffer = new VertexBuffer (4,VertexFormat.Float3, VertexFormat.Float4);
		vertexBuffer.SetVertices (0, vertex_data);

		return vertexBuffer;
	}

/// <summary>
/// One colour for all four corners.
/// </summary>
public static void Draw_Rect(int x, int y, int w, int h, uint c){
 Draw_Rect(x, y, w,  h, c, c, c, c);
}

/// <summary>
/// Colours are ARGB words; c0..c3 go to top-left, bottom-left, top-right and bottom-right in that
/// order.
/// </summary>
public static void Draw_Rect(int x, int y, int w, int h, uint c0, uint c1, uint c2, uint c3){
	graphics.SetShaderProgram (program_box);

		vertexBuffer = makeVertexBuffer (x, y,  w,  h);
  if ( ALPHA_MODE==0 ) {
   // Mode 0 turns blending off, so boxes in that mode are fully opaque whatever their alpha.
   graphics.Enable (EnableMode.Blend, false);
  } else if ( ALPHA_MODE==1 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
	} else if ( ALPHA_MODE==2 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.ReverseSubtract, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.ReverseSubtract, BlendFuncFactor.One, BlendFuncFactor.One);
  } else if ( ALPHA_MODE==3 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
  }
  float a, r, g, b;
		float[] color_data = new float[16];
  // Each word unpacks to RGBA floats, e.g. 0x78000000 → alpha 120/255 ≈ 0.47 and black colour.
  a = (uint)(c0>>24)/255f;
		r = (uint)(c0 >> 16 & 0xff)/255f;
		g = (uint)(c0 >> 8 & 0xff)/255f;
		b = (uint)(c0 & 0xff)/255f;
		color_data[0] = r;
  color_data[1] = g;
  color_data[2] = b;
  color_data[3] = a;
  a = (uint)(c1>>24)/255f;
		r = (uint)(c1 >> 16 & 0xff)/255f;
		g = (uint)(c1 >> 8 & 0xff)/255f;
		b = (uint)(c1 & 0xff)/255f;
		color_data[4] = r;
  color_data[5] = g;
  color_data[6] = b;
  color_data[7] = a;
  a = (uint)(c2>>24)/255f;
		r = (uint)(c2 >> 16 & 0xff)/255f;
		g = (uint)(c2 >> 8 & 0xff)/255f;
		b = (uint)(c2 & 0xff)/255f;
		color_data[8] = r;
  color_data[9] = g;
  color_data[10] = b;
  color_data[11] = a;
  a = (uint)(c3>>24)/255f;
		r = (uint)(c3 >> 16 & 0xff)/255f;
		g = (uint)(c3 >> 8 & 0xff)/255f;
		b = (uint)(c3 & 0xff)/255f;
		color_data[12] = r;
  color_data[13] = g;
  color_data[14] = b;
  color_data[15] = a;
  Render_P_nm++;
		vertexBuffer.SetVertices (1, color_data);

  graphics.SetVertexBuffer (0, vertexBuffer);
		graphics.DrawArrays (DrawMode.TriangleStrip, 0, 4);
 		Render_nm++;
		vertexBuffer.Dispose();
 }

//-------------------------
public static void Draw_Line(int x, int y, int x2, int y2,uint c){
 // Same colour at both ends.
 Draw_Line(x, y, x2,  y2, c, c);
}

/// <summary>
/// Draws one 2.5-pixel line immediately; endpoints are points, not centres, so the same clip
/// mapping is used without halving.
/// </summary>
public static void Draw_Line(int x, int y, int x2, int y2,uint c0, uint c1){
	graphics.SetShaderProgram (program_box);

		float x1 = (float)(x* DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y1 = (float)(y* DATA_V_SC) / VIRTUAL_H * 2 - 1;
		float _x2 = (float)(x2* DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float _y2 = (float)(y2* DATA_V_SC) / VIRTUAL_H * 2 - 1;

		// FLIP Y
  y1=-y1;
  _y2=-_y2;

  float[] vertex_data = {
			x1, y1, 0f,
			_x2, _y2, 0f,
  };

// Two vertices; only the first 8 of the 16 colour floats are filled and used.
VertexBuffer vertexBuffer = new VertexBuffer (2, VertexFormat.Float3, VertexFormat.Float4);
		vertexBuffer.SetVertices (0, vertex_data);

  if ( ALPHA_MODE==0 ) {
   graphics.Enable (EnableMode.Blend, false);
  } else if ( ALPHA_MODE==1 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
	} else if ( ALPHA_MODE==2 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.ReverseSubtract, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.ReverseSubtract, BlendFuncFactor.One, BlendFuncFactor.One);
  } else if ( ALPHA_MODE==3 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
  }


  float[] color_data = new float[16];
  float a, r, g, b;
  a = (uint)(c0>>24)/255f;
		r = (uint)(c0 >> 16 & 0xff)/255f;
		g = (uint)(c0 >> 8 & 0xff)/255f;
		b = (uint)(c0 & 0xff)/255f;
  color_data[0] = r;
  color_data[1] = g;
  color_data[2] = b;
  color_data[3] = a;
  a = (uint)(c1>>24)/255f;
		r = (uint)(c1 >> 16 & 0xff)/255f;
		g = (uint)(c1 >> 8 & 0xff)/255f;
		b = (uint)(c1 & 0xff)/255f;
  color_data[4] = r;
  color_data[5] = g;
  color_data[6] = b;
  color_data[7] = a;

  Render_P_nm++;
		vertexBuffer.SetVertices (1, color_data);

  graphics.SetVertexBuffer (0, vertexBuffer);
  // Width is restored to 1 afterwards so other line draws are not thickened.
  graphics.SetLineWidth(2.5f);
		graphics.DrawArrays (DrawMode.Lines, 0, 2);
  graphics.SetLineWidth(1.0f);
 		Render_nm++;
		vertexBuffer.Dispose();
 }
//---------------------
public static void Draw_Line_G(int x, int y, int x2, int y2,uint c){
 // Same colour at both ends.
 Draw_Line_G(x, y, x2,  y2, c, c);
}

/// <summary>
/// Appends one line (two vertices) to the shared line batch; a blend-mode change flushes the queued
/// lines first under their own mode.
/// </summary>
public static void Draw_Line_G(int x, int y, int x2, int y2,uint c0, uint c1){
 float a, r, g, b;
 int i;
  if ( G_vertexs_nm == 0 ) ALPHA_MODE_PLB = ALPHA_MODE;
  else if ( ALPHA_MODE != ALPHA_MODE_PLB ) {
    i = ALPHA_MODE;
    ALPHA_MODE = ALPHA_MODE_PLB;
    Draw_Vertexs();
    G_vertexs_nm = 0;
    ALPHA_MODE_PLB = ALPHA_MODE = i;
  }

		float x1 = (float)(x* DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float y1 = (float)(y* DATA_V_SC) / VIRTUAL_H * 2 - 1;
		float _x2 = (float)(x2* DATA_V_SC) / VIRTUAL_W * 2 - 1;
		float _y2 = (float)(y2* DATA_V_SC) / VIRTUAL_H * 2 - 1;

		// FLIP Y
  y1=-y1;
  _y2=-_y2;
  a = (uint)(c0>>24)/255f;
		r = (uint)(c0 >> 16 & 0xff)/255f;
		g = (uint)(c0 >> 8 & 0xff)/255f;
		b = (uint)(c0 & 0xff)/255f;

  // Positions use 3 floats per vertex and colours 4 (shift by 2), indexed by the same vertex
  // count.
  i=G_vertexs_nm*3;
  G_vertexs[i++]=x1;
  G_vertexs[i++]=y1;
  G_vertexs[i++]=0;
  i=(G_vertexs_nm<<2);
  G_vertexs_C[i++] = r;
  G_vertexs_C[i++] = g;
  G_vertexs_C[i++] = b;
  G_vertexs_C[i++] = a;

  G_vertexs_nm++;
  a = (uint)(c1>>24)/255f;
		r = (uint)(c1 >> 16 & 0xff)/255f;
		g = (uint)(c1 >> 8 & 0xff)/255f;
		b = (uint)(c1 & 0xff)/255f;

  i=G_vertexs_nm*3;
  G_vertexs[i++]=_x2;
  G_vertexs[i++]=_y2;
  G_vertexs[i++]=0;
  i=(G_vertexs_nm<<2);
  G_vertexs_C[i++] = r;
  G_vertexs_C[i++] = g;
  G_vertexs_C[i++] = b;
  G_vertexs_C[i++] = a;

  G_vertexs_nm++;
  Render_P_nm++;
  // 768 vertices fill both arrays exactly, so the batch is flushed there.
  if ( G_vertexs_nm >= 768 ) {
   Draw_Vertexs();
   G_vertexs_nm = 0;
  }
 }

//-------------------------
public static void Draw_Vertexs(){
	// Draws all queued line vertices as separate 2-pixel segments using the current ALPHA_MODE;
	// the caller resets G_vertexs_nm.
	graphics.SetShaderProgram (program_box);

		VertexBuffer vertexBuffer = new VertexBuffer (G_vertexs_nm, VertexFormat.Float3, VertexFormat.Float4);
		vertexBuffer.SetVertices (0, G_vertexs,0,0,G_vertexs_nm);
		vertexBuffer.SetVertices (1, G_vertexs_C,0,0,G_vertexs_nm);
  if ( ALPHA_MODE==0 ) {
   graphics.Enable (EnableMode.Blend, false);
  } else if ( ALPHA_MODE==1 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.OneMinusSrcAlpha);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
	} else if ( ALPHA_MODE==2 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.ReverseSubtract, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.ReverseSubtract, BlendFuncFactor.One, BlendFuncFactor.One);
  } else if ( ALPHA_MODE==3 ) {
   graphics.Enable (EnableMode.Blend, true);
   graphics.SetBlendFuncRgb (BlendFuncMode.Add, BlendFuncFactor.SrcAlpha, BlendFuncFactor.One);
   graphics.SetBlendFuncAlpha (BlendFuncMode.Add,BlendFuncFactor.One,BlendFuncFactor.One);
  }

  graphics.SetVertexBuffer (0, vertexBuffer);
  graphics.SetLineWidth(2);
		graphics.DrawArrays (DrawMode.Lines, 0, G_vertexs_nm);
 graphics.SetLineWidth(1.0f);
 Render_nm++;
		vertexBuffer.Dispose();
 }
//----------------------------
 private static void FADE_OUT() {
  // Overlay rises from clear to black over 20 SYSTEM_AFTER steps.
  fade_n = 0;
  fade_c = 0;
  fade_f = 2;
 }
//----------
 private static void FADE_IN() {
  // Overlay falls from black to clear over 20 SYSTEM_AFTER steps.
  fade_n = 20;
  fade_c = 0;
  fade_f = 1;
 }
//---------------------------------
 public static void bgm_set( string str ) {
  // Replaces the current track and its player, disposing the old pair first; the name is a file
  // stem under sound/ with .mp3 added.
  if ( bgm != null ) bgm.Dispose();
  bgm= new Bgm( "/Application/sound/"+ str + ".mp3" );
  if ( bgmPlayer != null ) bgmPlayer.Dispose();
  bgmPlayer=bgm.CreatePlayer();
 }
//----------------
 public static void bgm_play( int i ) {
 	// 0 loops, any other value plays once; does nothing before bgm_set.
 	if ( bgmPlayer == null ) return;
 	if ( i == 0 ) bgmPlayer.Loop = true; else bgmPlayer.Loop = false;
 	bgmPlayer.Play();
 }
//----------------
 public static void bgm_stop() {
 	if ( bgmPlayer == null ) return;
 	bgmPlayer.Stop();
 }
//------------------------
 public static void snd_set( int i ) {
  // Indices past the array are ignored, and a second request in the same frame is dropped;
  // Res_LOAD creates players for 0 and 3 through 15.
  if ( i >= sound.Length ) return;
  if ( Sound_play_t[i] == Frame_ct ) return;
  soundPlayer[i].Play();
  Sound_play_t[i] = Frame_ct;
 }
//------------------
 public static void load_image(int i,string file,int sx, int sy){
  // Loads png/file into slot i, disposing the old texture, and fills texture_pr; once slot 0 is
  // loaded it also presents a frame and runs SYSTEM_AFTER(0), which only acts on even play frames.
  if ( texture[i] != null ) texture[i].Dispose();
  texture[i]= new Texture2D("/Application/png/"+file,false);
  texture_pr[i,0]=sx;
  texture_pr[i,1]=sy;
  texture_pr[i,2]=i;
  texture_pr[i,3]=0;
  texture_pr[i,4]=0;
  texture_pr[i,5]=texture[i].Width;
  texture_pr[i,6]=texture[i].Height;
  if (  texture[0] != null ){
  Render ();
  SYSTEM_AFTER(0);
  }
 }
//---------------------------------
 public static void save_data(){
 	// Writes format 2: a version word, 32 settings and the 12x6x36 score table, then stores the
 	// whole 65536-byte buffer.
 	int i,j,k;
 	Rs_pointer=0;
 	add_save_dat(2);
 	for ( i=0;i<32;i++ )add_save_dat(GameSystem.sys_data[i]);
 	for ( i=0;i<12;i++ )
 		for ( j=0;j<6;j++ )
 			for ( k=0;k<36;k++ )add_save_dat(GameSystem.hi_sc[i,j,k]);

	write_Record_store ();
 }
//-------
 public static void load_data(){
 	// An empty record keeps a fresh zeroed buffer and leaves the defaults; otherwise the first
 	// word picks the layout: 1 reads 32 settings and a 6x4x16 score block, 2 the full 12x6x36
 	// block.
 	int i,j,k;
 	Rs_pointer=0;
 	if ( read_Record_store() == 0) {
 		Record_store = new byte[Rs_size];
 	}
 	else
  switch(read_save_dat()){
  case 1:
  for ( i=0;i<32;i++ )GameSystem.sys_data[i]=read_save_dat();
 	for ( i=0;i<6;i++ )
 		for ( j=0;j<4;j++ )
 			for ( k=0;k<16;k++ )GameSystem.hi_sc[i,j,k]=read_save_dat();
  break;
  case 2:
  for ( i=0;i<32;i++ )GameSystem.sys_data[i]=read_save_dat();
 	for ( i=0;i<12;i++ )
 		for ( j=0;j<6;j++ )
 			for ( k=0;k<36;k++ )GameSystem.hi_sc[i,j,k]=read_save_dat();
  break;
  }
 }
//--------------------------
 public static void add_save_dat(int i){
  // Each value takes 4 bytes in the order high, low-middle, high-middle, low, with the two upper
  // bytes inverted; e.g. 0x01020304 → FE 03 FD 04.
  Record_store[Rs_pointer++]=(byte)(((i>>24)&0xff)^0xff);
  Record_store[Rs_pointer++]=(byte)((i>>8)&0xff);
  Record_store[Rs_pointer++]=(byte)(((i>>16)&0xff)^0xff);
  Record_store[Rs_pointer++]=(byte) (i&0xff);
 }
//--------------------------
 public static int read_save_dat(){
 	// Reverses add_save_dat: FE 03 FD 04 → 0x01000000 + 0x300 + 0x20000 + 0x04 = 0x01020304.
 	return ((((Record_store[Rs_pointer++]&0xff)^0xff)<<24) + ((Record_store[Rs_pointer++]&0xff)<<8)
   	+ (((Record_store[Rs_pointer++]&0xff)^0xff)<<16) + (Record_store[Rs_pointer++]&0xff));
 }
//--------------------------
 public static int read_Record_store(){
  // Replaces the buffer with whatever persistent memory returns; its length is the result, and 0
  // means nothing saved.
  Record_store=Sce.PlayStation.Core.Environment.PersistentMemory.Read();
  return Record_store.Length;
 }
//--------------------------
 public static void write_Record_store(){
  // Stores the whole buffer, not just the bytes up to Rs_pointer.
  Sce.PlayStation.Core.Environment.PersistentMemory.Write(Record_store);
 }
 //----------------
 private static void Res_LOAD(){
	// Fixed slots: 1 system sprites, 2 the font used by Draw_Text, 3 the info sheet.
	load_image(1,"system.png",0,0);
  load_image(2,"font0.png",0,0);
  load_image(3,"info.png",2,3);


load_image(5,"DATA000R.png",13,11);
// Overrides the size stored for slot 5 after loading.
texture_pr[5,5]=312;texture_pr[5,6]=264;
 // Loads only m0.png into slot 8.
 for ( int i=0;i<1;i++ ) {
 load_image(8+i,"m"+i+".png",5,2);
}
     // One (sx, sy) pair per file e0..e22 for slots 16..38; a pair of zeros means that file is not
     // loaded.
     int[] cp= new int[] {
0,0,	1,1,	1,1,	9,16,	14,4,	0,0,
0,0,	6,8,	0,0,	2,9,	0,0,	3,4,
0,0,	0,0,	0,0,	0,0,	2,4,	0,0,
0,0,	3,1,	0,0,	0,0,	0,0
      };
 for ( int i=0;i<23;i++ ) {
 if ( cp[i*2] + cp[i*2+1] != 0 ) load_image(16+i,"e"+i+".png",cp[i*2],cp[i*2+1]);
}
// Slot 19's parameters are replaced after its load, including a width entry of 36*8 = 288.
texture_pr[19,0]=9;
texture_pr[19,1]=16;
texture_pr[19,2]=5;
texture_pr[19,3]=512;
texture_pr[19,4]=0;
texture_pr[19,5]=36*8;
texture_pr[19,6]=512;
 for ( int i=0;i<8;i++ ) {
 load_image(48+i,"n"+i+".png",4,4);
}
load_image(77,"e61.png",4,2);
 // Sound slots 1 and 2 get no player.
 sound[0]= new Sound("/Application/sound/se001.wav");soundPlayer[0]=sound[0].CreatePlayer();
 sound[3]= new Sound("/Application/sound/se003.wav");soundPlayer[3]=sound[3].CreatePlayer();
 sound[4]= new Sound("/Application/sound/se004.wav");soundPlayer[4]=sound[4].CreatePlayer();
 sound[5]= new Sound("/Application/sound/se005.wav");soundPlayer[5]=sound[5].CreatePlayer();
 sound[6]= new Sound("/Application/sound/se006.wav");soundPlayer[6]=sound[6].CreatePlayer();
 sound[7]= new Sound("/Application/sound/se007.wav");soundPlayer[7]=sound[7].CreatePlayer();
 sound[8]= new Sound("/Application/sound/se008.wav");soundPlayer[8]=sound[8].CreatePlayer();
 sound[9]= new Sound("/Application/sound/se009.wav");soundPlayer[9]=sound[9].CreatePlayer();
 sound[10]= new Sound("/Application/sound/se010.wav");soundPlayer[10]=sound[10].CreatePlayer();
 sound[11]= new Sound("/Application/sound/se011.wav");soundPlayer[11]=sound[11].CreatePlayer();
 sound[12]= new Sound("/Application/sound/se012.wav");soundPlayer[12]=sound[12].CreatePlayer();
 sound[13]= new Sound("/Application/sound/se013.wav");soundPlayer[13]=sound[13].CreatePlayer();
 sound[14]= new Sound("/Application/sound/se014.wav");soundPlayer[14]=sound[14].CreatePlayer();
 sound[15]= new Sound("/Application/sound/se015.wav");soundPlayer[15]=sound[15].CreatePlayer();
 }
 //------------------
 private static void Load_STAGE(int i){
 	// Disposes slots 80..95, then loads the stage backdrop into 80 chosen by column 1 of the
 	// stage's type row; other values leave slot 80 empty.
 	for ( int t=80;t<96;t++ ){
 		if ( texture[t] != null ) texture[t].Dispose();
 	}
 switch(stage_tbl.stage_type[i,1]){
 case 0:
 load_image(80,"b74.png",0,0);
 break;
 case 1:
 load_image(80,"b75.png",0,0);
 break;
 case 2:
 load_image(80,"b72.png",0,0);
 break;
 case 3:
 load_image(80,"b73.png",0,0);
 break;
 }
 }
 }
}
