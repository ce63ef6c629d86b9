// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Audio. Nothing is heard: each
// Play and Stop prints one line naming the file, so a run can be followed.
using System;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public class Sound
	{
		private string name;

		public Sound(string path) { Host.File(path); name = Path.GetFileName(path); }

		public SoundPlayer CreatePlayer() { return new SoundPlayer(name); }
	}

	public class SoundPlayer
	{
		private string name;

		public SoundPlayer(string name) { this.name = name; }

		public void Play() { Console.WriteLine("se play " + name); }
	}

	public class Bgm : IDisposable
	{
		private string name;

		public Bgm(string path) { Host.File(path); name = Path.GetFileName(path); }

		public BgmPlayer CreatePlayer() { return new BgmPlayer(name); }

		public void Dispose() { }
	}

	public class BgmPlayer : IDisposable
	{
		private string name;
		public bool Loop;

		public BgmPlayer(string name) { this.name = name; }

		public void Play() { Console.WriteLine("bgm play " + name + (Loop ? " loop" : "")); }

		public void Stop() { Console.WriteLine("bgm stop " + name); }

		public void Dispose() { }
	}
}
