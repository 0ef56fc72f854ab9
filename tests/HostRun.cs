using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host program as a player would, in its own process, on a script of commands.
public static class HostRun
{
	public static string Run(string script, string save = null, string facebook = null)
	{
		string dir = AppContext.BaseDirectory;
		string scriptFile = Path.GetTempFileName();
		File.WriteAllText(scriptFile, script);
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir };
		info.ArgumentList.Add(Path.Combine(dir, "CandyMazeHost.dll"));
		info.ArgumentList.Add("--save");
		info.ArgumentList.Add(save ?? Path.GetTempFileName());
		if (facebook != null)
		{
			info.ArgumentList.Add("--facebook");
			info.ArgumentList.Add(facebook);
		}
		info.ArgumentList.Add(scriptFile);
		using (Process process = Process.Start(info))
		{
			var error = process.StandardError.ReadToEndAsync();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output + error.Result;
		}
	}
}
