using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using M_B_Re;
using Sce.PlayStation.Core.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the device does: Initialize, then Update and Render with buttons held on the
// stand-in gamepad. The game is static state, so a new start clears what a new process would not have.
static class Game
{
	public static StringWriter Out;

	public static void Start(bool keepSave = false)
	{
		if (!keepSave) File.Delete(Path.Combine(AppContext.BaseDirectory, "PersistentMemory.dat"));
		Array.Clear(GameSystem.sys_data);
		Array.Clear(GameSystem.hi_sc);
		AppMain.title_mode = AppMain.title_ct = AppMain.cont_f = AppMain.SYS_pause = 0;
		AppMain.g_trig = AppMain.g_trig_s = 0;
		Out = new StringWriter();
		Console.SetOut(Out);
		GamePad.Hold("");
		AppMain.Initialize();
	}

	// Holds the buttons of one stand-in input line for n accepted updates.
	public static void Hold(string line, int n = 2)
	{
		GamePad.Hold(line);
		int end = AppMain.Frame_ct + n;
		while (AppMain.Frame_ct < end) { AppMain.Update(); AppMain.Render(); }
	}

	// A press: released for an update, held for two, released for one.
	public static void Press(string line) { Hold("", 1); Hold(line); Hold("", 1); }

	public static void Until(Func<bool> done, int max, string line = "")
	{
		GamePad.Hold(line);
		int end = AppMain.Frame_ct + max;
		while (!done()) {
			Assert.True(AppMain.Frame_ct < end, "timed out");
			AppMain.Update(); AppMain.Render();
		}
	}

	public static void ToTitle() { Until(() => AppMain.menu_cm == 2 && AppMain.title_mode == 0, 200); }

	// The texts queued for drawing by the last update, a line each: Spr_str and Spr_str_C queue a
	// sprite of type 4 a character, Spr_str_N one of type 12 with the whole string.
	public static string Shown()
	{
		var t = new StringBuilder();
		int y = -1;
		for (int i = 0; i <= SpriteSystem.spe; i++) {
			if (SpriteSystem.spr_a[i] == 12) { t.Append('\n').Append(SpriteSystem.spr_str[i]); y = -1; }
			else if (SpriteSystem.spr_a[i] != 4) y = -1;
			else {
				if (SpriteSystem.spr_y[i] != y) t.Append('\n');
				y = SpriteSystem.spr_y[i];
				t.Append((char)SpriteSystem.spr_pr[i, 0]);
			}
		}
		return t.ToString();
	}

	public static T Field<T>(string name) { return (T)typeof(AppMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	// The rows of the open menu and the selected one.
	public static string[] Rows() { var s = Field<string[,]>("DLOG_STR"); return Enumerable.Range(0, Field<int[]>("DLOG_NO")[0]).Select(d => s[0, d]).ToArray(); }
	public static int Sel() { return Field<int[]>("DLOG_SEL")[0]; }
}
