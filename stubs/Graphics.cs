// Stand-in for the PlayStation Mobile runtime: Sce.PlayStation.Core.Graphics. No renderer is
// rebuilt: drawing calls are accepted and draw nothing; SwapBuffers keeps the display's 60 Hz pace.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public enum VertexFormat { Float2, Float3, Float4 }
	public enum EnableMode { Blend }
	public enum BlendFuncMode { Add, ReverseSubtract }
	public enum BlendFuncFactor { One, SrcAlpha, OneMinusSrcAlpha }
	public enum DrawMode { Lines, Triangles, TriangleStrip }

	public class ImageRect
	{
		public int Width = 960;
		public int Height = 544;
	}

	public class GraphicsContext
	{
		public ImageRect Screen = new ImageRect();
		private static Stopwatch clock = Stopwatch.StartNew();
		private long frame;

		public void SetViewport(int x, int y, int w, int h) { }
		public void SetClearColor(float r, float g, float b, float a) { }
		public void Clear() { }
		public void SetShaderProgram(ShaderProgram program) { }
		public void SetTexture(int index, Texture2D texture) { }
		public void SetVertexBuffer(int index, VertexBuffer buffer) { }
		public void Enable(EnableMode mode, bool status) { }
		public void SetBlendFuncRgb(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { }
		public void SetBlendFuncAlpha(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { }
		public void SetLineWidth(float width) { }
		public void DrawArrays(DrawMode mode, int first, int count) { }

		// Waits for the next 1/60 s, as the display's refresh does.
		public void SwapBuffers()
		{
			long now = clock.ElapsedTicks * 60 / Stopwatch.Frequency;
			if (frame < now) frame = now;
			frame++;
			long wait = (frame * Stopwatch.Frequency / 60 - clock.ElapsedTicks) * 1000 / Stopwatch.Frequency;
			if (wait > 0) Thread.Sleep((int)wait);
		}
	}

	public class ShaderProgram
	{
		// A compiled .cgx is built from its vertex and fragment sources beside it.
		public ShaderProgram(string path)
		{
			// This only checks that the .vcg and .fcg files exist; the .cgx itself is never opened
			// and nothing is compiled, whereas the runtime loads the compiled .cgx.
			string b = path.Substring(0, path.Length - Path.GetExtension(path).Length);
			Host.File(b + ".vcg");
			Host.File(b + ".fcg");
		}

		public void SetAttributeBinding(int index, string name) { }
	}

	public class Texture2D : IDisposable
	{
		public int Width;
		public int Height;

		// Width and Height come from the PNG's IHDR header.
		public Texture2D(string path, bool mipmap)
		{
			byte[] h = new byte[24];
			using (FileStream f = System.IO.File.OpenRead(Host.File(path))) f.ReadExactly(h, 0, 24);
			// Only the signature and size are read. No pixels are decoded and mipmap is ignored,
			// whereas the runtime loads the whole image.
			if (h[1] != 'P' || h[2] != 'N' || h[3] != 'G') throw new InvalidDataException("not a png: " + path);
			Width = h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19];
			Height = h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23];
		}

		public void Dispose() { }
	}

	public class VertexBuffer : IDisposable
	{
		private int count;

		public VertexBuffer(int count, params VertexFormat[] formats) { this.count = count; }

		public void SetVertices(int stream, float[] vertices) { }

		public void SetVertices(int stream, float[] vertices, int offset, int from, int count)
		{
			if (from + count > this.count) throw new ArgumentOutOfRangeException(nameof(count));
		}

		public void Dispose() { }
	}
}
