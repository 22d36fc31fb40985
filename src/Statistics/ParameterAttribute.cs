/*
 * Property attribute giving the name an event property is sent under; the translator uses the
 * property name when it is absent.
 */
using System;

namespace Launcher.Statistics
{
	[AttributeUsage(AttributeTargets.Property)]
	public class ParameterAttribute : Attribute
	{
		public ParameterAttribute(string parameterName)
		{
			ParameterName = parameterName;
		}

		public ParameterAttribute(string parameterName, bool isRequired)
		{
			ParameterName = parameterName;
			IsRequired = isRequired;
		}

		public string ParameterName { get; set; }
		public bool IsRequired { get; set; }
	}
}
