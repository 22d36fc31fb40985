/*
 * Converts an analytics event object into a StatItemEventWrap by reflection. The event name comes
 * from EventAttribute or, failing that, from the type name. Each public instance property becomes
 * one typed parameter. The result is null when the class's EventAttribute disables the event.
 */
using System;
using System.Reflection;
using Launcher.Statistics.Events;
using SteamLayerWrap;
using Utils;

namespace Launcher.Statistics
{
	internal class StatisticsTranslator
	{
		public StatItemEventWrap Translate(AnalyticsEventBase eventBase)
		{
			var result = new StatItemEventWrap();

			// add event name
			var eventAttribute = eventBase.GetType().GetCustomAttribute<EventAttribute>();
			// Stays null when there is no attribute.
			string eventName = null;
			if (eventAttribute != null)
			{
				// A disabled event yields null, and the facade then sends and logs nothing.
				if (!eventAttribute.IsEnabled)
					return null;
				eventName = eventAttribute.EventName;
			}

			// With no attribute, or an empty or blank EventName, the name falls back to the type
			// name.
			if (string.IsNullOrWhiteSpace(eventName))
			{
				var typeName = eventBase.GetType().Name.ToTitleCase();
				// Only the first character is lowercased; the rest keeps the casing ToTitleCase
				// produced.
				eventName = char.ToLower(typeName[0]).ToString() + typeName.Substring(1);
			}

			result.Name = eventName;

			// add parameters
			var properties = eventBase.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
			// Inherited public properties are included, and each one is read from the live object.
			foreach (var propertyInfo in properties)
			{
				// determine name of attribute
				ParameterAttribute parameterAttribute = propertyInfo.GetCustomAttribute<ParameterAttribute>();
				// int, bool and string map directly. float and double are both sent as single
				// precision. DateTime uses the "u" pattern, which ends in Z but does not convert
				// to UTC. TimeSpan uses "G", which always includes days and fractional digits. Any
				// type not listed is skipped silently.
				string parameterName = parameterAttribute != null ? parameterAttribute.ParameterName : propertyInfo.Name;

				// add parameter based on its type
				if (propertyInfo.PropertyType == typeof(int))
					result.AddInt32(parameterName, (int)propertyInfo.GetValue(eventBase));
				else if (propertyInfo.PropertyType == typeof(float) || propertyInfo.PropertyType == typeof(double))
					result.AddSingle(parameterName, Convert.ToSingle(propertyInfo.GetValue(eventBase)));
				else if (propertyInfo.PropertyType == typeof(string))
					result.AddString(parameterName, (string)propertyInfo.GetValue(eventBase));
				else if (propertyInfo.PropertyType == typeof(DateTime))
					result.AddString(parameterName, ((DateTime)propertyInfo.GetValue(eventBase)).ToString("u"));
				else if (propertyInfo.PropertyType == typeof(TimeSpan))
					result.AddString(parameterName, ((TimeSpan)propertyInfo.GetValue(eventBase)).ToString("G"));
				else if (propertyInfo.PropertyType == typeof(bool))
					result.AddBoolean(parameterName, (bool)propertyInfo.GetValue(eventBase));
				else if (propertyInfo.PropertyType == typeof(AnalyticsBool))
				{
					// A value other than True or False adds no parameter at all.
					var value = (AnalyticsBool)propertyInfo.GetValue(eventBase);
					switch (value)
					{
						case AnalyticsBool.False: result.AddString(parameterName, "N"); break;
						case AnalyticsBool.True: result.AddString(parameterName, "Y"); break;
					}
				}
				else if (propertyInfo.PropertyType == typeof(TristateAnalyticsBool))
				{
					// These letter-coded types are tested before the general enum branch, so any
					// other enum is sent as its Int32 value.
					var value = (TristateAnalyticsBool)propertyInfo.GetValue(eventBase);
					switch (value)
					{
						case TristateAnalyticsBool.Unknown: result.AddString(parameterName, "X"); break;
						case TristateAnalyticsBool.False: result.AddString(parameterName, "N"); break;
						case TristateAnalyticsBool.True: result.AddString(parameterName, "Y"); break;
					}
				}
				else if (propertyInfo.PropertyType.IsEnum)
					result.AddInt32(parameterName, Convert.ToInt32(propertyInfo.GetValue(eventBase)));
			}

			return result;
		}
	}
}
