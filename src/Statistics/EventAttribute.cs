/*
 * Class attribute that names an analytics event or turns it off. Events stay enabled unless
 * IsEnabled is set to false.
 */
using System;

namespace Launcher.Statistics
{
	[AttributeUsage(AttributeTargets.Class)]
	public class EventAttribute : Attribute
	{
		public EventAttribute()
		{
			IsEnabled = true;
		}

		public EventAttribute(string eventName) : this()
		{
			EventName = eventName;
		}

		public string EventName { get; set; }
		public bool IsEnabled { get; set; }
	}
}
