/*
 * Extension methods sort a RunError into two groups: Ok and OkElevated count as success, and every
 * other value counts as failure.
 */
using System.Linq;

namespace Launcher
{
	public static class RunErrorExtensions
	{
		private static readonly RunError[] OkRunErrors = new[] {RunError.Ok, RunError.OkElevated};
		public static bool IsSuccess(this RunError error)
		{
			return OkRunErrors.Contains(error);
		}

		public static bool IsFailure(this RunError error)
		{
			return !IsSuccess(error);
		}
	}
}
