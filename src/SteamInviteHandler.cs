/*
 * Looks for a +connect argument on this process's command line. If it is present, forwards it,
 * together with any +password value, through a LauncherComClient connected to ".". Any exception
 * is logged and swallowed.
 */
using System;
using System.Runtime.CompilerServices;
using log4net;
using Utils;

namespace Launcher
{
	static class SteamInviteHandler
	{
		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		public static void CheckAndHandle()
		{
			try
			{
				var commandLine = Environment.CommandLine;

				string password, code;
				var argParser = new ArmaStyleCommandLineToArgsParser();
				var args = argParser.ParseCommandLine(commandLine);

				if (!GetSteamParam(args, "+connect", out code))
					return;
			
				// A missing password leaves an empty string, which is still sent.
				GetSteamParam(args, "+password", out password);

				using (var client = new LauncherComClient())
				{
					client.Connect(".");
					client.SendInvite(code, password);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		private static bool GetSteamParam(string[] cmd, string paramName, out string value)
		{
			value = "";
			// Array.IndexOf finds the first exact, case-sensitive match.
			int paramIndex = Array.IndexOf(cmd, paramName);
			if (paramIndex < 0)
			{
				return false;
			}

			// A flag given as the last argument yields an empty value but still counts as found.
			if ((paramIndex + 1) < cmd.Length)
			{
				value = cmd[paramIndex + 1].Trim();
			}
			return true;
		}

	}
}
