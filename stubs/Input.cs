// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Input. The held buttons come
// from lines of text (see Hold); when the program runs, SystemEvents.CheckEvents feeds it standard input.
using System;
using System.Globalization;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0, Up = 1 << 1, Right = 1 << 2, Down = 1 << 3,
		Square = 1 << 4, Cross = 1 << 5, Circle = 1 << 6, Triangle = 1 << 7,
		L = 1 << 8, R = 1 << 9, Start = 1 << 11, Select = 1 << 12,
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public float AnalogLeftX;
		public float AnalogLeftY;
	}

	public static class GamePad
	{
		private static GamePadData data;

		public static GamePadData GetData(int index) { return data; }

		// One line: the buttons held from now on, by name (`Triangle Right`), and LX=/LY= for the
		// left stick; an empty line releases everything, and a word that names no button is skipped.
		public static void Hold(string line)
		{
			data = new GamePadData();
			foreach (string w in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				if (w.StartsWith("LX=")) data.AnalogLeftX = float.Parse(w.Substring(3), CultureInfo.InvariantCulture);
				else if (w.StartsWith("LY=")) data.AnalogLeftY = float.Parse(w.Substring(3), CultureInfo.InvariantCulture);
				else if (Enum.TryParse(w, out GamePadButtons b)) data.Buttons |= b;
				else Console.Error.WriteLine("no button named " + w);
			}
		}
	}
}
