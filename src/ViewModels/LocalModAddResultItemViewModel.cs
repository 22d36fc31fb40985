/*
 * Plain data holder for one mod entry in a local mod add result: its name, full path and two lines
 * of corruption text.
 */
namespace Launcher.ViewModels
{
	public class LocalModAddResultItemViewModel
	{
		public string ModName { get; set; }
		public string FullPath { get; set; }
		public string CorruptionMessage { get; set; }
		public string CorruptionMessageSub { get; set; }
	}
}
