/*
 * Builds a plain-text crash report and writes it to disk without letting write errors escape.
 * SaveCrashReport first renders the whole text through CreateErrorReport and a UTC-stamped name
 * through GetFileName. It then tries a Logs folder under local application data and, if anything
 * there throws, falls back to the desktop. A failure in both places is swallowed silently. The
 * report has four sections: environment details, the exception text, loaded assemblies, and the
 * assembly resolution log supplied by the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Launcher
{
	internal class SimpleCrashLogger
	{
		/// <summary>
		///     Save a simple crash report to disk.
		/// </summary>
		public static void SaveCrashReport(string pointOfLog, object exceptionObject, string assemblyResolutionLog)
		{
			string errorReport = CreateErrorReport(pointOfLog, exceptionObject, assemblyResolutionLog);
			string fileName = GetFileName();

			// Any exception from building the path, creating the folder or writing the file drops
			// through to the desktop attempt.
			try
			{
				string directoryAppData = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"Arma 3 Launcher",
					"Logs"
				);
				// CreateDirectory does nothing when the folder already exists, so it is safe to
				// call on every save.
				Directory.CreateDirectory(directoryAppData);

				// first attempt
				string fullFilePath = Path.Combine(directoryAppData, fileName);
				File.WriteAllText(fullFilePath, errorReport);
				// Returning here skips the desktop attempt, so each call writes at most one file.
				return;
			}
			catch
			{}

			// second attempt
			try
			{
				// The desktop copy goes straight into the folder, with no subdirectory.
				string fullFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName);
				File.WriteAllText(fullFilePath, errorReport);
			}
			catch
			{}
		}

		/// <summary>
		///     Create the text of the error report.
		/// </summary>
		/// <param name="pointOfLog">The point of log.</param>
		/// <param name="exceptionObject">The exception.</param>
		/// <param name="assemblyResolutionLog">The assembly resolution log.</param>
		private static string CreateErrorReport(string pointOfLog, object exceptionObject, string assemblyResolutionLog)
		{
			var reportBuilder = new StringBuilder();
			reportBuilder.AppendLine("Arma 3 Launcher Exception Log");
			reportBuilder.AppendLine("=============================");
			reportBuilder.AppendLine();
			reportBuilder.AppendLine("Arma 3 Launcher has encountered an unexpected error described below.");
			reportBuilder.AppendLine("Sorry for the inconvenience.");
			reportBuilder.AppendLine("Please report this on Arma 3 Feedback Tracker (http://bugs.example). Thanks to you we may fix the issue faster!");
			reportBuilder.AppendLine();

			#region System information

			reportBuilder.AppendLine("----------------------------");
			reportBuilder.AppendLine("System information");
			reportBuilder.AppendLine("----------------------------");
			// The escaped colons keep the time separators literal whatever the culture is. UTC
			// time comes first, then local time with its hour offset (zz).
			reportBuilder
				.AppendFormat(@"Date:                {0:yyyy-MM-dd HH\:mm\:ss} / {1:yyyy-MM-dd HH\:mm\:ss zz}", DateTime.UtcNow, DateTime.Now)
				.AppendLine();
			reportBuilder.AppendFormat("Current dir:         {0}", Environment.CurrentDirectory).AppendLine();
			reportBuilder.AppendFormat("AppData dir:         {0}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).AppendLine();
			reportBuilder.AppendFormat("Command line:        {0}", Environment.CommandLine).AppendLine();
			reportBuilder.AppendFormat("Version:             {0}", typeof (Program).Assembly.GetName().Version).AppendLine();
			reportBuilder.AppendFormat("CLR version:         {0}", Environment.Version).AppendLine();
			reportBuilder.AppendFormat("OS Version:          {0} ({1})", Environment.OSVersion.Version, Environment.OSVersion).AppendLine();
			reportBuilder.AppendFormat("OS 64 bit:           {0}", Environment.Is64BitOperatingSystem).AppendLine();
			reportBuilder.AppendFormat("Process 64 bit:      {0}", Environment.Is64BitProcess).AppendLine();
			reportBuilder.AppendFormat("Personal dir:        {0}", Environment.GetFolderPath(Environment.SpecialFolder.Personal)).AppendLine();
			reportBuilder.AppendFormat("Culture:             {0}", Thread.CurrentThread.CurrentCulture).AppendLine();
			reportBuilder.AppendFormat("UI Culture:          {0}", Thread.CurrentThread.CurrentUICulture).AppendLine();
			reportBuilder.AppendFormat("Point of log:        {0}", pointOfLog).AppendLine();
			reportBuilder.AppendLine();

			#endregion

			#region Exception

			reportBuilder.AppendLine("----------------------------");
			reportBuilder.AppendLine("Exception");
			reportBuilder.AppendLine("----------------------------");
			// A null exception object is replaced by a placeholder, so ToString is never called on
			// null. Any other object, exception or not, is written through its ToString.
			reportBuilder.AppendLine((exceptionObject ?? "(no exception given)").ToString());
			reportBuilder.AppendLine();

			#endregion

			#region Loaded modules and assemblies

			reportBuilder.AppendLine("----------------------------");
			reportBuilder.AppendLine("Modules and assemblies");
			reportBuilder.AppendLine("----------------------------");
			// Enumerating assemblies is guarded, so a failure here replaces the list with a single
			// line instead of losing the whole report.
			try
			{
				var assemblies = AppDomain.CurrentDomain.GetAssemblies();
				foreach (var assembly in assemblies)
				{
					// Dynamic assemblies have no file on disk, and reading Location on them
					// throws, so a placeholder is written instead.
					var name = assembly.IsDynamic ? "(dynamic assembly)" : assembly.Location;
					reportBuilder.AppendFormat("- {0}; {1}", assembly.GetName(), name).AppendLine();
				}
			}
			catch (Exception)
			{
				reportBuilder.AppendLine("Error occured while retrieving modules and assemblies.");
			}
			reportBuilder.AppendLine();
			reportBuilder.AppendLine("----------------------------");
			reportBuilder.AppendLine("Assembly resolution");
			reportBuilder.AppendLine("----------------------------");
			// The resolution log is appended verbatim, with no trailing newline; a null log
			// appends nothing.
			reportBuilder.Append(assemblyResolutionLog);

			#endregion

			return reportBuilder.ToString();
		}

		/// <summary>
		///     Get the name of the report file.
		/// </summary>
		private static string GetFileName()
		{
			// One UTC instant fills both placeholders, so the name is the date, a literal T, then
			// the time to the second. Two reports in the same second share a name, and the later
			// write replaces the earlier file.
			return string.Format("Arma3Launcher_Exception_{0:yyyyMMdd}T{0:HHmmss}.txt", DateTime.UtcNow);
		}
	}
}
