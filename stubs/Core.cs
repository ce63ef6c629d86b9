// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core, only the members the game calls.
using System;
using System.IO;

namespace Sce.PlayStation.Core
{
	public static class FMath
	{
		public const float PI = (float)Math.PI;
	}

	// Maps the device's /Application/... paths to the Application folder beside the program.
	public static class Host
	{
		public static string File(string path)
		{
			string p = Path.Combine(AppContext.BaseDirectory, path.TrimStart('/'));
			if (!System.IO.File.Exists(p)) throw new FileNotFoundException("missing " + path, path);
			return p;
		}
	}
}

namespace Sce.PlayStation.Core.Imaging
{
	public class Font
	{
	}
}
