/*
 * Test event whose four properties exercise the translator's string, int, DateTime and enum
 * branches, each sent under its Parameter name.
 */
using System;
using System.Windows;

namespace Launcher.Statistics.Events
{
	internal class LauncherTestEvent : AnalyticsEventBase
	{
		[Parameter("testParam")]
		public string StringParameter { get; set; }

		[Parameter("testIntParam")]
		public int IntegerParameter { get; set; }

		[Parameter("allMods")]
		public DateTime DateTimeParameter { get; set; }

		[Parameter("allModsCount")]
		public Visibility EnumParameter { get; set; }
	}
}
