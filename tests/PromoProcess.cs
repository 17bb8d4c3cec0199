// The promo server stand-in for the cross-promotion tests, run as a child process.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Tests
{
	/// <summary>The promo server stand-in run as a child process on a free loopback port.</summary>
	public sealed class PromoProcess : IDisposable
	{
		readonly Process process;
		readonly StringBuilder output = new StringBuilder();
		public readonly string Url;

		public PromoProcess()
		{
			int port = GameTest.FreePort();
			Url = "http://127.0.0.1:" + port + "/";
			var info = new ProcessStartInfo("dotnet", "\"" + Dll() + "\" --port " + port);
			info.RedirectStandardOutput = true;
			process = Process.Start(info);
			process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
			Logged("listening");
		}

		/// <summary>Waits up to 5 s for the server to log a line holding text.</summary>
		public bool Logged(string text)
		{
			for (int i = 0; i < 100; i++, Thread.Sleep(50))
				lock (output)
					if (output.ToString().Contains(text))
						return true;
			return false;
		}

		// Its build output beside this assembly's: <a>/bin/Tests/<c>/ or <repo>/tests/bin/<C>/<tfm>/.
		static string Dll()
		{
			var dir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));
			var artifacts = Path.Combine(dir.Parent.Parent.FullName, "PromoServer", dir.Name, "PromoServer.dll");
			return File.Exists(artifacts) ? artifacts
				: Path.Combine(GameTest.Repo, "stubs", "PromoServer", "bin", dir.Parent.Name, dir.Name, "PromoServer.dll");
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}
}
