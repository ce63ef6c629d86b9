// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Environment.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		private static BlockingCollection<string> lines;
		private static int hold;

		// Standard input is read on its own thread, so the loop never stalls. Each line is held
		// for at least 6 frames (0.1 s) before the next is taken; the end of the input closes the
		// program, as closing the app on the device does.
		public static void CheckEvents()
		{
			if (lines == null) {
				lines = new BlockingCollection<string>();
				new Thread(() => {
					string l;
					while ((l = Console.In.ReadLine()) != null) lines.Add(l);
					lines.CompleteAdding();
				}) { IsBackground = true }.Start();
			}
			if (hold > 0) { hold--; return; }
			if (lines.TryTake(out string line)) { GamePad.Hold(line); hold = 5; }
			else if (lines.IsCompleted) System.Environment.Exit(0);
		}
	}

	// Kept in a file beside the program.
	public static class PersistentMemory
	{
		private static string FilePath = Path.Combine(AppContext.BaseDirectory, "PersistentMemory.dat");

		public static byte[] Read() { return File.Exists(FilePath) ? File.ReadAllBytes(FilePath) : new byte[0]; }

		public static void Write(byte[] data) { File.WriteAllBytes(FilePath, data); }
	}
}
