/*
 * Server state markers as empty classes implementing IServerState; only the unknown state carries
 * data, the exception that led to it.
 */
using System;
using Utils;

namespace Launcher.ViewModels.Servers
{
	/// <summary>
	/// ExeMismatchState is the only state here that also implements IUnableToConnectState.
	/// </summary>
	public class ExeMismatchState : IServerState, IUnableToConnectState { }
	public class FilePatchingMismatchState : IServerState { }
	public class PartialDataAdditionalDataState : IServerState { }
	public class PartialDataMatchState : IServerState { }
	public class PartialDataMismatchState : IServerState { }
	public class SameDataMismatchState : IServerState { }
	public class SameDataState : IServerState { }

	public class UnknownServerState : IServerState
	{
		public Exception Exception { get; private set; }

		/// <summary>
		/// The exception is stored as given, with no null check.
		/// </summary>
		public UnknownServerState(Exception exception)
		{
			Exception = exception;
		}
	}
}
