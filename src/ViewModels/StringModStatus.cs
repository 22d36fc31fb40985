/*
 * A progress-bar status whose text is fixed at construction while its progress stays settable.
 */
namespace Launcher.ViewModels
{
	public class StringModStatus : IProgressBarStatus
	{
		public string Text { get; private set; }

		public StringModStatus(string text)
		{
			Text = text;
		}

		public double Progress { get; set; }
	}
}
