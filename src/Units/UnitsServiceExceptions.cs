/*
 * Two serializable exception types for the units service, one for a failed request and one for a
 * failed initialization. Each can carry an optional status code.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Units
{
	[Serializable]
	public class UnitsServiceRequestFailedException : Exception
	{
		/// <summary>
		/// Set only by the three-argument constructor. Every other constructor, including the
		/// serialization one, leaves it null.
		/// </summary>
		public int? StatusCode { get; private set; }

		public UnitsServiceRequestFailedException()
		{
		}

		public UnitsServiceRequestFailedException(string message) : base(message)
		{
		}

		/// <summary>
		/// statusCode defaults to null, so callers that have no code can pass only the message and
		/// the inner exception.
		/// </summary>
		public UnitsServiceRequestFailedException(string message, Exception inner, int? statusCode = null)
			: base(message, inner)
		{
			this.StatusCode = statusCode;
		}

		protected UnitsServiceRequestFailedException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public class UnitsServiceInitilizationException : Exception
	{
		/// <summary>
		/// Null unless the three-argument constructor was given a code.
		/// </summary>
		public int? StatusCode { get; private set; }

		public UnitsServiceInitilizationException()
		{
		}

		public UnitsServiceInitilizationException(string message) : base(message)
		{
		}

		public UnitsServiceInitilizationException(string message, Exception inner, int? statusCode = null)
			: base(message, inner)
		{
			this.StatusCode = statusCode;
		}

		protected UnitsServiceInitilizationException(
			SerializationInfo info,
			StreamingContext context) : base(info, context)
		{
		}
	}
}
